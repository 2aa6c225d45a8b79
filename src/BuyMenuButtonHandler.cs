/*
 * Drives the purchase screen for a song or an instrument. The screen is picked by the static
 * productId and isThatASong, which the song and instrument lists set before they load "BuyScene".
 * Start fills in the price and labels and disables buying when the player's cash is too low.
 * BuyButton subtracts the price, unlocks the product, selects an instrument when one is bought,
 * and moves to the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 

public class BuyMenuButtonHandler : MonoBehaviour {

	/// <summary>
	/// Static so that it survives the scene load from the list screens into this one.
	/// </summary>
	public static int productId;
	public static bool isThatASong;
	private int price;
	private AudioSource clickSoundSource;

	public void Start () {

		clickSoundSource = gameObject.AddComponent <AudioSource>();
        clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
      

		GameObject.Find("Cash").GetComponent<Text>().text = PaymentVariables.GetPlayersCash().ToString();

		if(isThatASong){
			SongModel song = SongTextDatabase.Instance().GetSongById(productId);
			price = song.Price;
           
			GameObject.Find("Price").GetComponent<Text>().text = price.ToString();
			GameObject.Find("SongTitle").GetComponent<Text>().text = song.Name;
			GameObject.Find("Author").GetComponent<Text>().text = song.Author;

		}else{
			// Every instrument has a flat price of 20.
			price = 20;
			Dictionary <int, InstrumentsModel> instrumentsModelsMap = new InstrumentInitializer().getAllInstrumentModels();
			// Instrument models are read at the key one above productId, so productId 3 reads the
			// model stored at key 4.
			InstrumentsModel current = instrumentsModelsMap[productId + 1];

			GameObject.Find("Price").GetComponent<Text>().text = price.ToString();
			GameObject.Find("SongTitle").GetComponent<Text>().text = current.name;
			GameObject.Find("Author").GetComponent<Text>().enabled = false; 
		}

		// A price equal to the cash on hand still allows buying, so 20 cash buys a 20-cost
		// instrument.
		if(price > PaymentVariables.GetPlayersCash())
		 	GameObject.Find("BuyButton").GetComponent<Button>().enabled = false; 
	}

	public void BuyButton() 
	{

        clickSoundSource.Play();

        PaymentVariables.SumtractPlayersCash(price);

		if(isThatASong){
			PaymentVariables.SetSongEnable(productId);
			Application.LoadLevel("PlaySongsMenu");
		}
		else{
			PaymentVariables.SetInstrumentEnable(productId);
			// The bought instrument becomes the current one before the guitar scene loads, so that
			// scene opens with it.
			SongVariables.currentInstrumentId = (byte)productId;
			Application.LoadLevel("GuitarScene");
		}
			
	}

	public void BackButton() 
	{
        clickSoundSource.Play();
        
        if(isThatASong)
			Application.LoadLevel("PlaySongsMenu");
		else
			Application.LoadLevel("InstrumentsScene");
	}
}
