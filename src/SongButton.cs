/*
 * Holds the inspector-assigned UI parts of one song entry: its button, name label, three star
 * images, and the lock image, price icon and price text.
 */
using UnityEngine;
using Assets;

public class SongButton : MonoBehaviour {
	public UnityEngine.UI.Button button;
	public UnityEngine.UI.Text nameLabel;
    public UnityEngine.UI.Image star1field;
    public UnityEngine.UI.Image star2field;
    public UnityEngine.UI.Image star3field;

    public UnityEngine.UI.Image locked;
    public UnityEngine.UI.Image priceIcon;
    public UnityEngine.UI.Text price;
}
