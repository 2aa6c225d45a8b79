using UnityEngine;

public class ExitButttonEvent : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// The back key quits the app from any scene that holds this script.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
