/*
 * Holds a button, its name label, its image and a locked image.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstrumentButton : MonoBehaviour {
	public Button button;
	public Text nameLabel;
	public Image image;
	public Image locked;
}
