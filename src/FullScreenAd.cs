/*
 * Static front for the shared ad source, created on the first call. Checking or showing an ad
 * first asks the source to load one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class FullScreenAd : MonoBehaviour {

    private FullScreenAd()
    {
    }

    private static IFullScreenAdSource source;

    private static void Init()
    {
        source = FullScreenAdSource.Instance();
    }

    /// <summary>
    /// Asking also starts a load, since the source requests only once until an ad has been shown.
    /// </summary>
    public static bool IsInterstitialLoaded()
    {
        if(source == null)
        {
            Init();
        }
        source.RequestInterstitial();
        
        return source.IsInterstitialLoaded();
    }

    public static void ShowCommercialBreakInRightTime()
    {
        if (source == null)
        {
            Init();
        }
        source.ShowCommercialBreakInRightTime();
    }

    public static void ShowAd()
    {
        if (source == null)
        {
            Init();
        }
        source.RequestInterstitial();
        // Shows only an ad already loaded; a request just made may not be ready.
        source.ShowInterstitial();
    }

}
