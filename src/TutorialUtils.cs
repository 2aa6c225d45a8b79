/*
 * Shows tutorial sprites loaded from resources one at a time, stepping backward and forward with
 * the Left and Right buttons, and loads the guitar scene after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUtils : MonoBehaviour {
    private Sprite[] _photos;
    private int _currentPhotoNumber;

    void Start() {
        _photos = Resources.LoadAll<Sprite>("tutorial_photos/guitar");
        _currentPhotoNumber = 0;
        GameObject.Find("Picture").GetComponent<Image>().sprite = _photos[_currentPhotoNumber];

        // Left starts disabled because index 0 is the first picture.
        GameObject.Find("Left").GetComponent<Button>().interactable = false;
    }

    public void ChangePictureLeft() {
        GameObject.Find("Right").GetComponent<Button>().interactable = true;

        _currentPhotoNumber--;
        if (_currentPhotoNumber == 0) {
            GameObject.Find("Left").GetComponent<Button>().interactable = false;
        }
        GameObject.Find("Picture").GetComponent<Image>().sprite = _photos[_currentPhotoNumber];
    }

    public void ChangePictureRight() {
        GameObject.Find("Left").GetComponent<Button>().interactable = true;

        _currentPhotoNumber++;
        // With 5 sprites, moving right from index 4 makes the index 5, equal to the length, so the
        // scene changes instead of showing a picture.
        if (_currentPhotoNumber == _photos.Length) {
            Application.LoadLevel("GuitarScene");
        } else {
            GameObject.Find("Picture").GetComponent<Image>().sprite = _photos[_currentPhotoNumber];
        }
    }
}
