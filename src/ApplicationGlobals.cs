using UnityEngine;

public class ApplicationGlobals : MonoBehaviour {
	/// <summary>
	/// PlayerPrefs key holding the chosen background index, or -1 for random.
	/// </summary>
	public const string SELECTED_BACKGROUND = "SelectedBackground";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
