/*
 * Wraps a Google Mobile Ads interstitial in one component that stays across scene loads. The
 * static wasRequest flag allows one load request at a time and is cleared when an ad is shown,
 * which lets the next request load another. Separately, it times how long has passed since begin.
 * ShowCommercialBreakInRightTime loads the Comercial scene once INTERSTITIAL_TIME seconds have
 * passed, then restarts the timer.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FullScreenAdSource : MonoBehaviour, IFullScreenAdSource
{
    private FullScreenAdSource()
    {
        // Begin is set when the component is created, so the first break is timed from then.
        begin= DateTime.Now;
    }

    private InterstitialAd interstitial;
    private TimeSpan timerMainScreen;
    private DateTime begin;
    private DateTime end;
    /// <summary>
    /// Seconds between breaks.
    /// </summary>
    private const float INTERSTITIAL_TIME = 200f;
    private static FullScreenAdSource INSTANCE;
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    private static bool wasRequest = false;

    public static FullScreenAdSource Instance()
    {
        if (INSTANCE == null)
        {
            GameObject go = new GameObject();
            INSTANCE = go.AddComponent<FullScreenAdSource>();
            // Kept alive across scene loads so the ad and the timer survive.
            DontDestroyOnLoad(INSTANCE);

        }
        return INSTANCE;
    }

    public void RequestInterstitial()
    {
        if (!wasRequest)
        {
            RequestInterstitial(true);
            wasRequest = true;
        }
    }

    /// <summary>
    /// Each call builds a new InterstitialAd with fresh handlers and replaces the previous one in
    /// the field.
    /// </summary>
    private void RequestInterstitial(bool isRequest)
    {
        string adUnitId = AdsVariables.GetFullAdId();
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        this.interstitial.AdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.AdOpened += HandleInterstitialOpened;
        // Called when the ad is closing.
        this.interstitial.AdClosing += HandleInterstitialClosing;
        // Called when the ad is closed.  
        this.interstitial.AdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        // Load the interstitial with the request.
        this.interstitial.LoadAd(createAdRequest());
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            // Clearing the flag lets the next RequestInterstitial load a new ad.
            wasRequest = false;
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    public Boolean IsInterstitialLoaded()
    {
        return this.interstitial.IsLoaded();
    }

    public void ShowCommercialBreakInRightTime()
    {
        this.end = DateTime.Now;
        timerMainScreen = end - begin;

        // For example, a call 250 s after begin loads the scene and resets begin, while a call at
        // 150 s does nothing.
        if ((timerMainScreen.TotalSeconds) >= INTERSTITIAL_TIME)
        {
            Application.LoadLevel("Comercial");
            begin = DateTime.Now;
        }
    }

    public void ResetTime()
    {
        begin = DateTime.Now;
    }

    #region Interstitial callback handlers
    /// <summary>
    /// The handlers below only log; none of them changes the request or timer state.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion

}
