/*
 * Controls playback of saved recordings through the shared MusicPlayer, acting on the recording
 * that CreateScrollRecordings marks as current. Update re-evaluates the Play, Pause and Delete
 * buttons every frame. Delete asks RecordingsInitializer to rebuild the list so it matches the
 * records folder again.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets;

public class YourRecordingButtonHander : MonoBehaviour
{

    private AudioSource clickSoundSource;

    private MusicPlayer player;

    void Awake()
    {
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = (Resources.Load("MenuSounds/Button1") as AudioClip);
        player = MusicPlayer.PLAYER;
    }

    public void HandleBackButton()
    {

        SongVariables.currentSongId = -1;
        // Playback that is still running is paused before the scene changes.
        if (!player.IsRecordFinished())
            player.Pause();
        Application.LoadLevel("GuitarScene");
        clickSoundSource.Play();
    }

    public void HandlePlayButton()
    {
        CreateScrollRecordings creator = GameObject.Find("ScrollView").GetComponent<CreateScrollRecordings>();
        player.Play(creator.CurrentRecordingId);
        clickSoundSource.Play();
    }


    public void HandlePauseButton()
    {
        player.Pause();
        clickSoundSource.Play();
    }

    public void HandleDeleteButton()
    {
        CreateScrollRecordings creator = GameObject.Find("ScrollView").GetComponent<CreateScrollRecordings>();
        player.DeleteSong(creator.CurrentRecordingId);
        RecordingsInitializer initializer = GameObject.Find("RecordingsManager").GetComponent<RecordingsInitializer>();
        // Rebuilding rescans the folder and makes the first remaining recording current.
        initializer.Initialize();
        clickSoundSource.Play();
    }


    void Update()
    {

        if (player.IsRecordFinished())
        {
            // Once playback ends, Play and Delete are enabled and Pause is disabled again.
            GameObject.Find("Play").GetComponent<Button>().interactable = true;
            GameObject.Find("Pause").GetComponent<Button>().interactable = false;
            GameObject.Find("Delete").GetComponent<Button>().interactable = true;
        }
        CreateScrollRecordings creator = GameObject.Find("ScrollView").GetComponent<CreateScrollRecordings>();
        // This check runs after the finished-playback one, so an empty list leaves all three
        // buttons disabled.
        if (creator.IsListEmpty())
        {
            GameObject.Find("Play").GetComponent<Button>().interactable = false;
            GameObject.Find("Pause").GetComponent<Button>().interactable = false;
            GameObject.Find("Delete").GetComponent<Button>().interactable = false;
        }
    }

}
