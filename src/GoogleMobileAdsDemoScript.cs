/*
 * Manages one interstitial and one banner for the current scene. Start requests an interstitial,
 * and requests the banner only once per process through the static isBannerSet flag. Update then
 * shows the interstitial in two cases: once as soon as it loads in PlaySongsMenu, or at most every
 * 200 seconds in GuitarScene while SongVariables.currentSongId is -1. After each timed attempt it
 * requests a fresh interstitial. Every ad event handler only prints a log line.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// An attribute whose constructor accepts a type and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) {}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static bool canShow = false;
	GoogleMobileAdsDemoScript instance;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	private int version;
	private bool requested;
	/// <summary>
	/// Seconds of accumulated Time.deltaTime between timed attempts; at 60 frames per second that
	/// is about 12000 frames.
	/// </summary>
	private const float INTERSTITIAL_TIME = 200f;

	// Use this for initialization
	void Start ()
	{
		timer = 0f;
		// The version is copied once, so the ad units chosen in RequestBanner and
		// RequestInterstitial follow the value it had at Start.
		this.version = PianoTouchScript.version;

		if (Application.loadedLevelName.Equals("PlaySongsMenu")) {
			// Update shows the interstitial requested below once it has loaded.
			requested = true;
		}
		RequestInterstitial();
		// isBannerSet is static, so it stays true for later instances of this script and the
		// banner is not requested again.
		if(!isBannerSet){
			RequestBanner();
			isBannerSet = true;
		}
	}

	private static bool isBannerSet;
	private float timer;
	// Update is called once per frame
	void Update ()
	{

		timer += Time.deltaTime;
		// Start runs before the first Update, so interstitial already exists here; clearing
		// requested before showing makes this a one-time show per Start.
		if (requested && interstitial.IsLoaded()) {
			requested = false;
			ShowInterstitial();
		}
		// The timer resets after each attempt whether or not an ad was ready, so attempts are at
		// least 200 seconds apart. Each attempt shows the preloaded interstitial and requests the
		// next one.
		if(SongVariables.currentSongId == -1 && timer >= INTERSTITIAL_TIME && Application.loadedLevelName.Equals("GuitarScene")){
			ShowInterstitial();
			RequestInterstitial();
			timer = 0;
		}
	}

	private void ShowBanner ()
	{
		bannerView.Show ();
	}

	private void RequestBanner ()
	{
		string id = string.Empty;

		// Every version, the default included, gets a non-empty id here, unlike in
		// RequestInterstitial.
		switch (this.version) {
			
		case 1: id = "YOUR_BANNER_AD_UNIT_ID_1"; break;
		case 2: id = "YOUR_BANNER_AD_UNIT_ID_1"; break;
		case 3: id = "YOUR_BANNER_AD_UNIT_ID_1"; break;
			
		default:
			id = "YOUR_BANNER_AD_UNIT_ID_1";
			break;
		}
		
		bannerView = new BannerView (id, AdSize.SmartBanner, AdPosition.Top);
		this.bannerView.AdLoaded += this.HandleAdLoaded;
		this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.AdOpened += this.HandleAdOpened;
		this.bannerView.AdClosing += this.HandleAdClosing;
		this.bannerView.AdClosed += this.HandleAdClosed;
		this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		bannerView.LoadAd (createAdRequest ());
	}

	private void RequestInterstitial ()
	{
		string id = string.Empty;

		// Only versions 1, 2 and 3 get an id; any other version, such as 0, leaves id empty.
		switch (this.version) {
			
		case 1: id = "YOUR_INTERSTITIAL_AD_UNIT_ID_1"; break;
		case 2: id = "YOUR_INTERSTITIAL_AD_UNIT_ID_1"; break;
		case 3: id = "YOUR_INTERSTITIAL_AD_UNIT_ID_1"; break;
			
		default:
			id = string.Empty;
			break;
		}
		
		// Each call destroys the interstitial held before and builds a new one, and the handlers are
		// attached to that new object only.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (id);
		this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
		this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
		this.interstitial.AdOpened += this.HandleInterstitialOpened;
		this.interstitial.AdClosing += this.HandleInterstitialClosing;
		this.interstitial.AdClosed += this.HandleInterstitialClosed;
		this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;

		interstitial.LoadAd (createAdRequest ());
	}

	private AdRequest createAdRequest ()
	{
		// A fresh request is built for every load, with the same settings that BannerAd uses.
		AdRequest req = new AdRequest.Builder ()
			.AddKeyword ("game")
				.SetGender (Gender.Male)
				.SetBirthday (new DateTime (1985, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		return req;
	}

	private void ShowInterstitial ()
	{
		// Showing is skipped with a log line while the ad has not loaded, so a timed attempt can
		// pass without showing an ad.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			print ("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded (object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");
	}

	void HandleAdClosing (object sender, EventArgs args)
	{
		print ("HandleAdClosing event received");
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		print ("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		print ("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		print ("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		print ("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		print ("HandleInterstitialLeftApplication event received");
	}

	#endregion
}
