/*
 * Drives the result screen buttons after a learn-mode run. Start shows the current song's title
 * and author and prepares a click sound. Each handler plays that sound, adjusts the shared
 * SongVariables, then loads a scene. Back and TryAnother clear the song id to -1, PlayMode turns
 * learn mode off, and Repeat keeps every setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultLearnButtonHandler : MonoBehaviour
{
    AudioSource clickSoundSource;


    void Start()
    {
        SongModel song = SongTextDatabase.Instance().GetSongById(SongVariables.currentSongId);
        GameObject.Find("SongTitle").GetComponent<Text>().text = song.Name;
        GameObject.Find("Author").GetComponent<Text>().text = song.Author;
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = (Resources.Load("MenuSounds/Button1") as AudioClip);
    }

    public void HandleBackButton()
    {
        SongVariables.currentSongId = -1;
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }

    public void HandlePlayModeButton()
    {
        SongVariables.learn = false;
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }

    public void HandleRepeatButton()
    {
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }

    public void HandleTryAnother()
    {
        SongVariables.currentSongId = -1;
        clickSoundSource.Play();
        Application.LoadLevel("PlaySongsMenu");
        Debug.Log("zmiana piosenki");

    }
}
