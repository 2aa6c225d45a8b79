/*
 * Builds a smart banner at the top of the screen, using the id that AdsVariables picks for the
 * current version. It attaches handlers that only log each banner event, then loads the banner
 * with a request carrying a keyword, targeting fields and a custom extra. ShowBanner relies on
 * RequestBanner having created bannerView first.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class BannerAd : MonoBehaviour {
	InterstitialAd interstitial;
	BannerView bannerView;
	static bool isBannerSet = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void ShowBanner ()
	{
		bannerView.Show ();
	}
	
	private void RequestBanner ()
	{
		string id = AdsVariables.GetBannerId ();

		// All handlers are attached before LoadAd, so the load result reaches the log whether it
		// succeeds or fails.
		bannerView = new BannerView (id, AdSize.SmartBanner, AdPosition.Top);
		this.bannerView.AdLoaded += this.HandleAdLoaded;
		this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.AdOpened += this.HandleAdOpened;
		this.bannerView.AdClosing += this.HandleAdClosing;
		this.bannerView.AdClosed += this.HandleAdClosed;
		this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		
		bannerView.LoadAd (createAdRequest ());
	}	
	
	private AdRequest createAdRequest ()
	{
		// Each call builds a new request with the same builder settings that
		// GoogleMobileAdsDemoScript uses.
		AdRequest req = new AdRequest.Builder ()
			.AddKeyword ("game")
				.SetGender (Gender.Male)
				.SetBirthday (new DateTime (1985, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
		return req;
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
}
