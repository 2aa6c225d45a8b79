/// <summary>
/// Loads and shows interstitials and times the commercial breaks; FullScreenAdSource is the one kept
/// across scenes.
/// </summary>
public interface IFullScreenAdSource
{
    void RequestInterstitial();
    bool IsInterstitialLoaded();
    void ShowInterstitial();
    void ShowCommercialBreakInRightTime();
    void ResetTime();
}
