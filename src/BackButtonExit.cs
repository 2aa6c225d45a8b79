/*
 * On Escape, quits when the guitar scene is open and no song is selected; in any other case it
 * clears the song selection and reloads the guitar scene.
 */
using UnityEngine;

public class BackButtonExit : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (SongVariables.currentSongId == -1 && (Application.loadedLevelName.Equals("GuitarScene")))
			{
				Application.Quit();
			}else 
				{
					SongVariables.currentSongId = -1; 
					Application.LoadLevel("GuitarScene");
				}
		}
	}  
}
