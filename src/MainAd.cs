using UnityEngine;

public class MainAd : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// The call is made every frame while currentSongId is -1, and any pacing is left to
		// FullScreenAd.
		if (SongVariables.currentSongId == -1)
		{
			FullScreenAd.ShowCommercialBreakInRightTime();
		}

	}
}
