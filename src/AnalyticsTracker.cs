/*
 * Picks the analytics prefab that matches the current piano version and logs one screen view for
 * the scene when it starts.
 */
using UnityEngine;

public class AnalyticsTracker : MonoBehaviour {

	public GoogleAnalyticsV3[] prefabs;
	GoogleAnalyticsV3 googleAnalytics;
	
	// Use this for initialization
	void Start () {
		int version = PianoTouchScript.version;
		switch(version){
			case 0: googleAnalytics = prefabs[version];
				break;
			case 1: googleAnalytics = prefabs[version];
				break;
			case 2: googleAnalytics = prefabs[version];
				break;
			// Any version other than 0, 1 or 2 uses prefab 1, but the screen name still carries
			// the unmapped version number.
			default: googleAnalytics = prefabs[1];
				break;
		}
		Debug.Log(googleAnalytics);
		googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(("Piano " + version) + " piano scene"));
	}
}
