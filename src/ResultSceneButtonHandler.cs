/*
 * Handles the result screen buttons. Back clears the shared song id to -1 before returning to
 * GuitarScene, while Repeat keeps it so the same song loads again; both play a click sound first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultSceneButtonHandler : MonoBehaviour
{
    AudioSource clickSoundSource;


    void Start()
    {
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = (Resources.Load("MenuSounds/Button1") as AudioClip);
    }

    public void HandleBackButton()
    {
        SongVariables.currentSongId = -1;
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }

    public void HandleRepeatButton()
    {
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }
}
