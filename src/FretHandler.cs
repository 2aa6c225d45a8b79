/*
 * Picks one fret to highlight among those whose note the game wants played. Start gathers the
 * strings, frets and slider and sorts the frets by their string's note. It then subscribes to
 * StringScript.OnCorrect. After each correct hit, GetNextNumber counts the strings whose range
 * near the slider position holds the hit note and picks a random index below that count. Every
 * frame, Update rebuilds the list of frets with a raised should-be-played flag and highlights the
 * one at that index. FretScript.LateUpdate clears the highlight each frame, so it must be set
 * again each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class FretHandler : MonoBehaviour
{
    #region Private Fields
    List<FretScript> Frets;
    List<FretScript> Matches;

    StringScript[] Strings;
    PianoTouchScript MainController;
    Slider PanelSlider;

    const float DISTANCE = 0.5f;

    public static FretHandler Instance;

    #endregion

    #region Overriden Methods

    void Start()
    {
        // The first instance is kept; later ones don't replace it.
        if (Instance == null)
        {
            Instance = this;
        }

        MainController = FindObjectOfType<PianoTouchScript>();
        PanelSlider = FindObjectOfType<Slider>();

        this.Strings = FindObjectsOfType<StringScript>();

        FretScript[] frets = FindObjectsOfType<FretScript>();
        this.Frets = new List<FretScript>(frets);

        // Ascending by string note; List.Sort is unstable, so frets on strings with equal notes
        // have no fixed order.
        Frets.Sort(compareFrets);

        Matches = new List<FretScript>();

        StringScript.OnCorrect += GetNextNumber;
    }

    private int compareFrets(FretScript a, FretScript b)
    {
        if(a.StringController.note < b.StringController.note)
        {
            return -1;
        }
        if (a.StringController.note == b.StringController.note)
        {
            return 0;
        }
        return 1;
    }

    void GetNextNumber(int i)
    {
        int offset = -1;

        List<StringScript> matches = new List<StringScript>();

        foreach (StringScript ss in Strings)
        {
            // The window is the slider value plus or minus DISTANCE, clamped to the range minus
            // one to one. For example, a value of 0.8 gives 1 at the top and 0.3 at the bottom.
            float scrollPosition = PanelSlider.value + DISTANCE;
            float scrollPositionMax = scrollPosition <= 1 ? scrollPosition : 1;

            scrollPosition = PanelSlider.value - DISTANCE;
            float scrollPositionMin = scrollPosition >= -1 ? scrollPosition : -1;

            // Both bounds are the string's note shifted by the window ends times
            // STRING_SOUNDS_COUNT; the test below excludes both ends.
            int minIndex = ((int)ss.note) + Convert.ToInt32(StringScript.STRING_SOUNDS_COUNT * scrollPositionMin);
            int maxIndex = Mathf.Abs(((int)ss.note) + Convert.ToInt32(StringScript.STRING_SOUNDS_COUNT * scrollPositionMax));

            // Each search starts after the previous hit, so the same value i is found at increasing
            // positions across strings.
            offset = Array.IndexOf(PianoTouchScript.midiNote, i, offset + 1);

            if (offset > minIndex && offset  < maxIndex)
            {
                matches.Add(ss);
            }
        }

        // Random.value is in [0, 1], so rand is one of the matches' indexes (matches.Count only
        // when the value is exactly 1).
        rand = (int)(UnityEngine.Random.value * matches.Count);

    }
    /// <summary>
    /// Starts at 4; Update uses it only while it is below the number of matching frets.
    /// </summary>
    public int rand = 4;

    // Update is called once per frame
    void Update()
    {
        // Rebuilt from scratch each frame from the controller's should-be-played flags.
        Matches.Clear();

        foreach (FretScript fs in Frets)
        {
            if (MainController.shouldBePlayed[PianoTouchScript.midiNote[(int)fs.StringController.note + fs.Offset]])
            {
                Matches.Add(fs);
            }
        }

        if(rand < Matches.Count)
        {
            Matches[rand].IsHighlighted = true;
        }
    }


    void OnDestroy()
    {
        StringScript.OnCorrect -= GetNextNumber;
    }

    #endregion
}
