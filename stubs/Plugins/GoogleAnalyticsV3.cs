// Stand-in for the analytics plug-in: logging a screen prints its name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(AppViewHitBuilder builder)
    {
        Debug.Log("Analytics: screen " + builder.screenName);
    }
}

public class AppViewHitBuilder
{
    internal string screenName;

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }
}
