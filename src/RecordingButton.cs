/*
 * Holds the inspector-assigned button and name label of one recording entry in a list.
 */
using UnityEngine;
using Assets;

public class RecordingButton : MonoBehaviour {
	public UnityEngine.UI.Button button;
	public UnityEngine.UI.Text nameLabel;
}
