/*
 * Maps the static PianoTouchScript.version, 0 to 2, to banner and interstitial ad unit ids, and
 * returns an empty string for any other version. GetFullAdId picks between two interstitial id
 * sets by the loaded scene name.
 */
using UnityEngine;

public class AdsVariables : MonoBehaviour {
	private const string FULL_AD_ID_VER1 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";
	private const string FULL_AD_ID_VER2 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";
	private const string FULL_AD_ID_VER3 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";

	private const string FULL_AD_SONGS_ID_VER1 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";
	private const string FULL_AD_SONGS_ID_VER2 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";
	private const string FULL_AD_SONGS_ID_VER3 = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";


	
	private const string BANNER_ID_VER1 = "YOUR_BANNER_AD_UNIT_ID_2";
	private const string BANNER_ID_VER2 = "YOUR_BANNER_AD_UNIT_ID_2";
	private const string BANNER_ID_VER3 = "YOUR_BANNER_AD_UNIT_ID_2";
	
	/// <summary>
	/// Version 0 returns the first banner id, 1 the second and 2 the third; a version of 3, for
	/// example, returns string.Empty.
	/// </summary>
	public static string GetBannerId() {
		switch (PianoTouchScript.version) {
						case 0: 
								return BANNER_ID_VER1;
						case 1: 
								return BANNER_ID_VER2;
						case 2: 
								return BANNER_ID_VER3;
						default:
								return string.Empty;
						}
		}

	public static string GetFullAdId() {
		// Only GuitarScene and Comercial use the FULL_AD_ID set; every other scene falls through
		// to the FULL_AD_SONGS_ID set below.
		if (Application.loadedLevelName.Equals ("GuitarScene") || Application.loadedLevelName.Equals("Comercial")) {
			switch (PianoTouchScript.version) {
			case 0: 
				return FULL_AD_ID_VER1;
			case 1: 
				return FULL_AD_ID_VER2;
			case 2: 
				return FULL_AD_ID_VER3;
			default:
				return string.Empty;
			}
		}
		switch (PianoTouchScript.version) {
			case 0: 
				return FULL_AD_SONGS_ID_VER1;
			case 1: 
				return FULL_AD_SONGS_ID_VER2;
			case 2: 
				return FULL_AD_SONGS_ID_VER3;
			default:
				return string.Empty;
			}
	}
	}
