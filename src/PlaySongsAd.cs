/*
 * Shows one full-screen interstitial as soon as one is loaded, and the static flag blocks further
 * ads until EnableAds clears it.
 */
using UnityEngine;

public class PlaySongsAd : MonoBehaviour
{
    static bool wasAddShown = false;

    public static void EnableAds()
    {
        wasAddShown = false;
    }

    void Update()
    {
        if (wasAddShown == false && FullScreenAd.IsInterstitialLoaded())
        {
            FullScreenAd.ShowAd();
            wasAddShown = true;
        }
    }
}
