/*
 * Runs a learn-mode lesson: it walks the note rects in groups that share a start time and waits
 * for the player to hit every key in a group before moving to the next. For each group it first
 * clears the hit flags in the correctly-played array. It then raises the should-be-played flags
 * for the group's MIDI notes and spins until each of those notes reads as hit. It lowers the flags
 * again before moving on. Both arrays come from the caller by reference and must be set before
 * Start. Hits arrive through StringScript.OnCorrect, and ForceQuit from another thread ends the
 * wait through a private exception.
 */
using Assets.PianoAsset;
using Assets.PianoAsset.Scripts;
using System.Collections.Generic;
using UnityEngine;

public class LearnModeManager : MonoBehaviour, IForceQuittableThread
{
    #region Private Fields

    /// <summary>
    /// Taken from the singleton in Start; the OnCorrect handler records hits through its
    /// correctlyPlayed array.
    /// </summary>
    PianoTouchScript MainController;

    private List<NoteRect> _noteRects;
    /// <summary>
    /// Indexed by MIDI note number, as are the hit flags below; both are the caller's own arrays,
    /// so writes here are seen by the caller.
    /// </summary>
    private bool[] _shouldBePlayed;
    private bool[] _correctlyPlayed;

    /// <summary>
    /// Written by ForceQuit and polled on each pass of the wait loop in PlayRects.
    /// </summary>
    public bool Quitting { set; get; }

    #endregion

    #region Ctors
    public LearnModeManager(List<NoteRect> noteRects)
    {
        _noteRects = noteRects;
    }

    #endregion

    #region Public Methods
    public void SetShouldBePlayedArray(ref bool[] shouldBePlayed)
    {
        _shouldBePlayed = shouldBePlayed;
    }

    public void SetCorrectlyPlayedArray(ref bool[] correctlyPlayed)
    {
        _correctlyPlayed = correctlyPlayed;
    }

    #endregion

    #region Overriden Methods

    public void Start()
    {
        MainController = PianoTouchScript.Instance;
        StringScript.OnCorrect += OnCorrectHandler;
        this.Quitting = false;
        int moveIndex;
        // The step is the size of the group just played, which fits a list sorted by PlayTime
        // (NoteRect orders by it). For example, start times 0, 0, 5 play two rects together and
        // then the third.
        for (int i = 0; i < _noteRects.Count; i = i + moveIndex)
        {
            moveIndex = 1;
            List<NoteRect> rectsToPlay = new List<NoteRect>();
            rectsToPlay.Add(_noteRects[i]);
            int playTime = _noteRects[i].PlayTime;
            // On the last rect the start equals Count, so no later rect is scanned and the group
            // holds one note.
            for (int j = ((i + 1) < _noteRects.Count) ? i + 1 : _noteRects.Count; j < _noteRects.Count; j++)
            {
                if (_noteRects[j].PlayTime == playTime)
                {
                    rectsToPlay.Add(_noteRects[j]);
                    moveIndex += 1;
                }
            }
            // Cleared before each group so hits made during an earlier group don't count for this
            // one.
            for (int j = 0; j < _correctlyPlayed.Length; j++)
            {
                _correctlyPlayed[j] = false;
            }
            try
            {
                PlayRects(rectsToPlay);
            } catch(ForceQuitExcepion)
            {
                // The interrupted group's should-be-played flags stay raised, since PlayRects
                // threw before lowering them.
                break;
            }
        }
        StringScript.OnCorrect -= OnCorrectHandler;
    }

    private void OnCorrectHandler(int index)
    {
        MainController.correctlyPlayed[index] = true;
    }

    private void PlayRects(List<NoteRect> notesToPlay)
    {
        SetShouldBePlayedFlags(notesToPlay, true);

        // Busy-waits without sleeping; the loop ends only when all notes are hit or Quitting turns
        // true.
        while (!checkCorrectlyPlayed(notesToPlay))
        {
            if(Quitting)
            {
                throw new ForceQuitExcepion();
            }
            //keep going!
        }
        SetShouldBePlayedFlags(notesToPlay, false);

    }

    /// <summary>
    /// Counts one per rect and takes one back for each rect whose note reads as hit, so true means
    /// none is left. A hit note's flag is lowered at once, so the key stops being marked before the
    /// rest of the group is done.
    /// </summary>
    private bool checkCorrectlyPlayed(List<NoteRect> notesToPlay)
    {
        bool result = false;
        int toBePlayedLeft = 0;
        foreach (var rect in notesToPlay)
        {
            toBePlayedLeft++;
            // Read under the lock that hits are written under, so each pass sees them and Quitting.
            if (LockAndLoad(_correctlyPlayed, PianoTouchScript.midiNote[rect.ParentKeyId]))
            {
                toBePlayedLeft--;
                _shouldBePlayed[PianoTouchScript.midiNote[rect.ParentKeyId]] = false;
            }
        }
        if (toBePlayedLeft <= 0)
        {
            result = true;
        }

        return result;
    }

    private void SetShouldBePlayedFlags(List<NoteRect> notesToSet, bool shouldBePlayedFlag)
    {
        foreach (var rect in notesToSet)
        {
            int index = PianoTouchScript.midiNote[rect.ParentKeyId];
            _shouldBePlayed[index] = shouldBePlayedFlag;
        }

    }

    private bool AreNotesCorrectlyPlayed(List<NoteRect> rectsToCheck)
    {
        int correctlyPlayed = rectsToCheck.Count;
        for (int i = 0; i < rectsToCheck.Count; ++i)
        {
            if (LockAndLoad(_correctlyPlayed, rectsToCheck[i].ParentKeyId))
            {
                --correctlyPlayed;
            }
        }
        if (correctlyPlayed == 0)
        {
            Debug.Log("true");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads under PianoTouchScript.Lock, the lock the hits are written under.
    /// </summary>
    private bool LockAndLoad(bool[] array, int index)
    {
        bool result;
        lock (PianoTouchScript.Lock)
        {
            result = array[index];
        }
        return result;
    }

    public void ForceQuit()
    {
        Quitting = true;
    }
    /// <summary>
    /// Also unsubscribes here in case the object is destroyed while a lesson is still running.
    /// </summary>
    void OnDestroy()
    {
        StringScript.OnCorrect -= OnCorrectHandler;
    }
    #endregion

}

namespace Assets.PianoAsset.Scripts
{
    /// <summary>
    /// Thrown only from PlayRects to carry a quit request back to Start's loop.
    /// </summary>
    class ForceQuitExcepion : System.Exception
    {
    }
}
