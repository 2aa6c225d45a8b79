/*
 * Runs the ad-reward screen. The first Continue press shows a loaded interstitial, pays 5 cash and
 * then reveals Exit. Exit resets the ad timer, requests the next interstitial and returns to the
 * guitar scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ComercialSceneUtils : MonoBehaviour {
	Text title;
	bool wasAddShown;
	private Image note;
	private Button exitButton;
	private Button continueButton;

	private AudioSource clickSoundSource;


	// Use this for initialization
	void Start () {

		clickSoundSource = gameObject.AddComponent <AudioSource>();
        clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;

		wasAddShown = false;
		title = GameObject.Find("Title").GetComponent<Text>();
		note = GameObject.Find("Note").GetComponent<Image>();
		// The note and the Exit button start invisible, and Exit also starts unclickable, until
		// Continue is pressed.
		note.GetComponentInChildren<CanvasRenderer>().SetAlpha(0);
		exitButton = GameObject.Find("Exit").GetComponent<Button>();
		exitButton.GetComponentInChildren<CanvasRenderer>().SetAlpha(0);
		exitButton.interactable = false;
		continueButton = GameObject.Find("Continue").GetComponent<Button>();		
	}
	
	public void continueButtonHandler(){
		clickSoundSource.Play();

		// wasAddShown limits the reward to one per scene load. If no ad is loaded, Exit is still
		// revealed but no cash is given.
		if (!wasAddShown && FullScreenAd.IsInterstitialLoaded())
		{
			continueButton.GetComponentInChildren<CanvasRenderer>().SetAlpha(0);
			continueButton.interactable = false;

			FullScreenAd.ShowAd();
			title.text = "Here is your 5";
			note.GetComponentInChildren<CanvasRenderer>().SetAlpha(1);
			PaymentVariables.AddPlayersCash(5);
			wasAddShown = true;
		}
		exitButton.GetComponentInChildren<CanvasRenderer>().SetAlpha(1);
		exitButton.interactable = true;	

	}

	public void exitButtonHandler(){
		clickSoundSource.Play();

		IFullScreenAdSource fullScreenAdSource;
		fullScreenAdSource = FullScreenAdSource.Instance(); 
		// Resets the timer, then requests a new ad, so the next interstitial is ready for a later
		// visit.
		fullScreenAdSource.ResetTime();
		fullScreenAdSource.RequestInterstitial();
		
		Application.LoadLevel("GuitarScene");
	}
}
