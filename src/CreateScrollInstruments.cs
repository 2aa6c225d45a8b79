using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// One instrument entry; avalible starts true for every new model.
/// </summary>
[System.Serializable]
public class InstrumentsModel
{
 	public int part;
	public int id;
	public string name;
	public bool avalible = true;
}

public class CreateScrollInstruments : MonoBehaviour
{
	public GameObject instrumentButton;
	public Transform contentPanel;
	/// <summary>
	/// Keys must run from 1 up to Count, since pages are read by consecutive keys starting at 1.
	/// </summary>
	private Dictionary<int, InstrumentsModel> instrumentViewList;
	/// <summary>
	/// Static, so it holds the icon loaded last across every instance.
	/// </summary>
	static Sprite icon;
	private ScrollRect _rect;
	public Sprite[] textures;
	private AudioSource clickSoundSource;

	public void Awake()
	{
		clickSoundSource = gameObject.AddComponent <AudioSource>();
		clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
		GameObject.Find("Cash").GetComponent<Text>().text = PaymentVariables.GetPlayersCash().ToString();
	}  


	public void FillButtonList(Dictionary<int, InstrumentsModel> instruments, ScrollRect rect, int part)
	{ 
		instrumentViewList = instruments;
		_rect = rect;       
		GenerateButtons(part);
	}

	/// <summary>
	/// Part 0 reads keys 1 to partSize, so with 23 instruments it reads keys 1 to 4.
	/// </summary>
	private void GenerateButtons(int part)
	{
		// Pages hold Count/5 entries each, part picks the page, and part 5 runs to the end.
		// Example: 23 instruments give partSize 4; part 2 reads keys 9 to 12, and part 5 reads keys
		// 21 to 23.
		int numberOfParts = 5;
		int partSize = instrumentViewList.Count / numberOfParts;

		GameObject[] instrumentButtons = GameObject.FindGameObjectsWithTag("instrument-button"); 
		foreach(GameObject item in instrumentButtons)
		{
			Destroy(item.gameObject);
		}

		int indexEnd = 0;
		// if last part, add remainds from count /5 to the end
		if (part == numberOfParts) {
			indexEnd = instrumentViewList.Count;
		} else {
			indexEnd = part * partSize + partSize;
		}

		// Even a zero wait puts off building until a later frame, after the Destroy calls above
		// have taken effect.
		StartCoroutine (DelayedGenerateButtons (0.0f, 1 + part * partSize, indexEnd));
	}

	private IEnumerator DelayedGenerateButtons(float time, int indexBegin, int indexEnd) {
		yield return new WaitForSeconds (time);
		// The range is inclusive at both ends, and every key in it must exist in the dictionary.
		for (int i = indexBegin; i <= indexEnd; i++) { 
			GameObject newButton = Instantiate(instrumentButton) as GameObject;
			InstrumentButton button = newButton.GetComponent<InstrumentButton>();
			button.GetComponentInParent<Image>().sprite = textures[PianoTouchScript.version];
			if(PaymentVariables.IsInstrumentEnable(instrumentViewList[i].id)){
				button.locked.enabled = false;
			}    
			button.nameLabel.text = instrumentViewList[i].name;

			// Each icon is loaded from Resources under instrument_icons by the instrument's id,
			// not by its dictionary key.
			icon = Resources.Load<Sprite> ("instrument_icons/" + instrumentViewList[i].id);
			button.image.sprite = icon;

			// The id is passed as a byte, the same type SwitchInstrument and currentInstrumentId
			// use.
			AddListener(button.button, (byte)instrumentViewList[i].id);
			newButton.transform.SetParent(contentPanel, false);

			newButton.tag = "instrument-button";

			// The opening sound plays once, after the last button of the page is built; each page
			// adds another AudioSource to the object.
			if(i == indexEnd)
			{
				AudioSource openingSound = gameObject.AddComponent <AudioSource>();
				openingSound.clip = Resources.Load("MenuSounds/Open") as AudioClip;
				openingSound.Play();
			}
		}
	}

	private void AddListener(Button button, byte id)
	{
		button.onClick.AddListener( () => { 
			SwitchInstrument(id);
		});
	}

	/// <summary>
	/// Owned instruments become current and open the guitar scene; others go to the buy screen with
	/// the product set in static fields.
	/// </summary>
	private void SwitchInstrument(byte instrumentId) {
		 clickSoundSource.Play();
		if(PaymentVariables.IsInstrumentEnable(instrumentId)){
			SongVariables.currentInstrumentId = instrumentId;
				Application.LoadLevel("GuitarScene");
			}
		else{
			BuyMenuButtonHandler.productId = instrumentId;
			BuyMenuButtonHandler.isThatASong = false;
			Application.LoadLevel("BuyScene");
		}  
	}  
}
