/*
 * Routes the tutorial screen's left and right buttons to the TutorialUtils component on the object
 * named TutorialUtil, which changes the shown picture. The back button returns to GuitarScene, and
 * each handler also plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialButtonHandler : MonoBehaviour
{
    private AudioSource clickSoundSource;

    void Awake()
    {
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = (Resources.Load("MenuSounds/Button1") as AudioClip);
    }

    public void HandleLeftButton()
    {
        GameObject.Find("TutorialUtil").GetComponent<TutorialUtils>().ChangePictureLeft();
        clickSoundSource.Play();
    }


    public void HandleRightButton()
    {
        GameObject.Find("TutorialUtil").GetComponent<TutorialUtils>().ChangePictureRight();
        clickSoundSource.Play();
    }

    public void HandleBackButton()
    {
        Application.LoadLevel("GuitarScene");
        clickSoundSource.Play();
    }

}
