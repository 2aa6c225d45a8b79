/*
 * Lets the player choose a mode and a difficulty in either order. When both are chosen, or when
 * mode 1 is chosen, which needs no difficulty, it writes them to SongVariables and loads
 * GuitarScene. The choices sit in static fields, so they outlive the scene. Start clears only the
 * 'is set' flags, which means both must be picked again on each visit. The chosen button's label
 * is made larger and bold after the others are reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultySceneButtonHandler : MonoBehaviour {

    /// <summary>
    /// Defaults used if a scene load reads these before the player changes them; they persist
    /// between visits.
    /// </summary>
    private static int difficulty = 3;
    private static int mode = 2;
    private AudioSource clickSoundSource;
    private static bool isModeSet;
    private static bool isDifficultySet;

    void Start()
    {
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
        isModeSet= false;
        isDifficultySet = false;
    }

    public void handleModeButton(int modeId)
    {
        mode = modeId;
        isModeSet = true;
        // Mode 1 starts at once without waiting for a difficulty.
        if(isDifficultySet || modeId == 1)
        {
            SetSongVariables();
            Application.LoadLevel("GuitarScene");
        }
        clickSoundSource.Play();
        ChengeModeButtonMarks(modeId);
    }

    public void handleDifficulty(int difficultyLevel)
    {
        difficulty = difficultyLevel;
        isDifficultySet = true;
        if (isModeSet)
        {
            SetSongVariables();
            Application.LoadLevel("GuitarScene");
        }
        clickSoundSource.Play();
        ChangeDifficultButtonMarks(difficultyLevel);
    }

    public void handleBackButton()
    {
        // Minus one marks that no song is selected.
        SongVariables.currentSongId = -1;
        clickSoundSource.Play();
        Application.LoadLevel("PlaySongsMenu");
    }

    private void ChengeModeButtonMarks(int modeId)
    {
        FontStyle fontStyle = FontStyle.Bold;
        int fontSize = 40;
        Text myText;

        // All three mode labels are reset first, so only the chosen one stays bold.
        CleanAllModeMarks();

        // Buttons are found by name, Mode1 to Mode3; a missing object makes Find return null and
        // the access throw.
        myText = GameObject.Find("Mode" + modeId).GetComponentInChildren<Text>();
        myText.fontSize = fontSize;
        myText.fontStyle = fontStyle;
    }

    private void CleanAllModeMarks()
    {
        FontStyle fontStyle = FontStyle.Normal;
        int fontSize = 30;
        Text myText;

        for (int i=1; i<=3; ++i)
        {
            myText = GameObject.Find("Mode" + i).GetComponentInChildren<Text>();
            myText.fontSize = fontSize;
            myText.fontStyle = fontStyle;
        }
    }

    private void ChangeDifficultButtonMarks(int difficulty)
    {
        FontStyle fontStyle = FontStyle.Bold;
        int fontSize = 60;
        Text myText;

        CleanAllDifficultMarks();

        // Difficulty buttons are named level1 to level6, matching the loop in
        // CleanAllDifficultMarks.
        myText = GameObject.Find("level" + difficulty).GetComponentInChildren<Text>();
        myText.fontSize = fontSize;
        myText.fontStyle = fontStyle;
    }

    private void CleanAllDifficultMarks()
    {
        FontStyle fontStyle = FontStyle.Normal;
        int fontSize = 40;
        Text myText;

        for (int i = 1; i <= 6; ++i)
        {
            myText = GameObject.Find("level" + i).GetComponentInChildren<Text>();
            myText.fontSize = fontSize;
            myText.fontStyle = fontStyle;
        }
    }

    private void SetSongVariables()
    {
        SongVariables.difficulty = difficulty;

        // Mode 1 is learn, mode 2 sets neither learn nor listen, and any other value means listen.
        switch (mode)
        {
            case 1:
                SongVariables.learn = true;
                SongVariables.listen = false; 
                break;
            case 2:
                SongVariables.learn = false;
                SongVariables.listen = false; 
                break;
            default: 
                SongVariables.learn = false;
                SongVariables.listen = true;
                break;
        }
    }

  
}
