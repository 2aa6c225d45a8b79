/*
 * Pages the instrument list through parts 0 to 5 with Left and Right buttons. For each new part it
 * re-runs InstrumentInitializer.Initialize and disables whichever button has reached its end. Back
 * returns to GuitarScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstrumentMenuButtonHandler : MonoBehaviour {
	
	AudioSource clickSoundSource;
	InstrumentInitializer initializer;

	/// <summary>
	/// A limit of 5 gives six parts, 0 through 5, and Left starts disabled because paging begins at
	/// part 0.
	/// </summary>
	int numberOfParts = 5;
	int currentPart = 0; 

	public void Start() {
		clickSoundSource = gameObject.AddComponent<AudioSource>();
		clickSoundSource.clip = Resources.Load ("MenuSounds/Button1") as AudioClip;
		initializer = GameObject.Find ("InstrumentController").GetComponent<InstrumentInitializer> ();
		GameObject.Find ("Left").GetComponent<Button> ().interactable = false;
		}
	
	public void HandleBackButton() {
		clickSoundSource.Play();	
		Application.LoadLevel ("GuitarScene");
		}

	public void HandleLeftButton() {
		GameObject.Find ("Right").GetComponent<Button> ().interactable = true;
		if (currentPart > 0) {
			clickSoundSource.Play ();
			currentPart--;
			if(currentPart == 0) {
				GameObject.Find ("Left").GetComponent<Button> ().interactable = false;
			}
			initializer.Initialize (currentPart);
			}
		}
	
	public void HandleRightButton() {
		// Moving right always makes Left usable again, even when the list is already at the last
		// part.
		GameObject.Find ("Left").GetComponent<Button> ().interactable = true;
		if (currentPart < numberOfParts) {
			currentPart++;
			initializer.Initialize (currentPart);
			if(currentPart == numberOfParts) {
				GameObject.Find ("Right").GetComponent<Button> ().interactable = false;
			}
			clickSoundSource.Play ();
			}
		}
	}
