/*
 * Runs play-mode timing on a System.Timers.Timer. Each tick advances the song clock, activates
 * notes whose play time has passed, and rewrites the shared shouldBePlayed array from the notes
 * still waiting. Hits arrive through StringScript.OnCorrect into a private flag array, and a tick
 * spends a hit on an active note's key to mark correctlyPlayed and score the note. Both arrays
 * must be set before Start. The caller polls IsGameFinished, which turns true after the last note
 * ends or after ForceQuit.
 */
using Assets.PianoAsset;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class PlayModeManager : MonoBehaviour, IForceQuittableThread
{
    public const int SCORE_PERFECT = 50;
    public const int SCORE_DIFFERENTIAL = 10;
    public const int TIME_WORST = 15000;
    public const int TIME_DIFFERENTIAL = 3000;
    private float _oneBeatMultiplier;
    private int _animationSpaceSize;
    private int _beatsPerAnimationSpace;
    private int _currentTime;
    private bool _isGameFinished;
    private float _slow = 1.0f;
    private int _numberOfSkipedBeats = 10;
    private int _timerInterval;

    List<NoteRect> _noteRects;
    bool[] _shouldBePlayedArray;
    bool[] _correctrlyPlayed;
    bool[] _checkedCorrectlyPlayed;
    private int _playPosition;
    private int[] _pointProgress;

    public bool Quitting { get; set; }

    /// <summary>
    /// The timer interval is oneBeatMultiplier * 10 ms, so 2.0 gives 20 ms, and the clock starts at
    /// currentTime, 1600 by default.
    /// </summary>
    public PlayModeManager(List<NoteRect> noteRects, float oneBeatMultiplier, int animationSpaceSize, int beatsPerAnimationSpace, int currentTime = 1600)
    {
        _noteRects = noteRects;
        _oneBeatMultiplier = oneBeatMultiplier;
        _animationSpaceSize = animationSpaceSize;
        _beatsPerAnimationSpace = beatsPerAnimationSpace;
        _currentTime = currentTime;
        _timerInterval = (int)(_oneBeatMultiplier * _numberOfSkipedBeats);
    }

    public void Start()
    {
        // The timer stops itself once the game is finished, Quitting included.
        Quitting = false;
        // Needs SetCorrectlyPlayedArray to have run first, since that call allocates this array.
        ChangeAllArrayElementsToVallue(ref _checkedCorrectlyPlayed, false);
        // Unsubscribed once the game is finished.
        StringScript.OnCorrect += CheckIfCorrect;
        Timer positionTimer = new Timer();
        // A tick takes the lock that hits are reported under, so ticks and hits take turns.
        positionTimer.Elapsed += (tick, args) => { lock (PianoTouchScript.Lock) TimerPlayMethod(tick, args); };
        positionTimer.Interval = _timerInterval;
        positionTimer.Enabled = true;
    }

    private void TimerPlayMethod(object source, ElapsedEventArgs e)
    {
        if (Quitting)
        {
            _isGameFinished = true;
        }
        // Each tick adds the interval times the tempo, truncated: 20 ms at tempo 1.5 adds 30, and
        // at 0.73 adds 14.
        _currentTime += (int)(_timerInterval * _slow);
        // Treats the last note in the list as the end of the song, so the list must not be empty.
        if (_noteRects[_noteRects.Count - 1].EndTime < _currentTime)
        {
            _isGameFinished = true;
        }
        // Runs once more on the finishing tick, so a hit reported before the end can still score.
        UpdateNoteState();
        if (_isGameFinished)
        {
            ((Timer)source).Dispose();
            StringScript.OnCorrect -= CheckIfCorrect;
        }
    }

    private void CheckIfCorrect(int index)
    {
        _checkedCorrectlyPlayed[index] = true;
    }

    private void UpdateNoteState()
    {
        bool[] shouldNoteBePlayedHelper = new bool[PianoTouchScript.MAX_MIDI_SOUND];
        ChangeAllArrayElementsToVallue(ref shouldNoteBePlayedHelper, false);
        // A note is handled once its play time has passed and it is still required or not yet
        // played. A scored note has ShouldBePlayed false and IsPlayed true, so it falls through
        // and is deactivated.
        foreach (NoteRect noteRect in _noteRects)
        {
            if (_currentTime > noteRect.PlayTime)
            {
                if (noteRect.ShouldBePlayed || !noteRect.IsPlayed)
                {
                    noteRect.IsActivated = true;
                    noteRect.ShouldBePlayed = true;
                    CheckShouldNoteBePlayed(noteRect, ref shouldNoteBePlayedHelper);
                    continue;
                }
            }
            noteRect.IsActivated = false;
        }

        // Rebuilding the shared array from this tick's helper clears keys whose notes have all
        // been scored.
        for (int i = 0; i < PianoTouchScript.MAX_MIDI_SOUND; i++)
        {
            if (shouldNoteBePlayedHelper[i])
            {
                _shouldBePlayedArray[i] = true;
            }
            else
            {
                _shouldBePlayedArray[i] = false;
            }
        }
    }

    private void ChangeAllArrayElementsToVallue(ref bool[] array, bool value)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = value;
        }
    }

    private void ChangeNotePosition(NoteRect note)
    {
        if (note.Progress >= -1.0f && note.Progress <= 1.0f)
        {
            int msAfterNoteStopped = _currentTime - note.EndTime;
            note.Progress = (msAfterNoteStopped / 4800.0f) - 1.0f;
        }
    }

    private bool CheckShouldNoteBePlayed(NoteRect note, ref bool[] shouldNoteBePlayedHelper)
    {
        if (note.IsActivated)
        {
            // A pending hit on the note's MIDI key is spent on this note, and the score depends on
            // how late it came.
            if (_checkedCorrectlyPlayed[PianoTouchScript.midiNote[note.ParentKeyId]])
            {
                _correctrlyPlayed[PianoTouchScript.midiNote[note.ParentKeyId]] = true;
                note.Score = CalculateScore(note);
                note.IsPlayed = true;
                // The hit is used up on this note; hits on other keys wait for their own notes.
                _checkedCorrectlyPlayed[PianoTouchScript.midiNote[note.ParentKeyId]] = false;
                note.ShouldBePlayed = false;
            }
            else
            {
                // With no hit yet, the key stays lit for this tick.
                shouldNoteBePlayedHelper[PianoTouchScript.midiNote[note.ParentKeyId]] = true;
                note.ShouldBePlayed = true;
            }
            return true;
        }
        shouldNoteBePlayedHelper[PianoTouchScript.midiNote[note.ParentKeyId]] = false;
        return false;
    }

    /// <summary>
    /// Full score within the first 3000 ms, then 10 points less for each further started 3000 ms:
    /// 3000 ms late gives 50, 3001 ms gives 40, 15000 ms gives 10, and later gives 0.
    /// </summary>
    private int CalculateScore(NoteRect note)
    {
        int score = SCORE_PERFECT;
        int msSinceNoteStart = _currentTime - note.PlayTime;
        if (msSinceNoteStart < 0 || msSinceNoteStart > TIME_WORST) return 0;
        while (msSinceNoteStart > TIME_DIFFERENTIAL)
        {
            score -= SCORE_DIFFERENTIAL;
            msSinceNoteStart -= TIME_DIFFERENTIAL;
        }
        return score;
    }

    private void CheckIsNoteCorrectrlyPlayed(NoteRect note, ref bool[] shouldNoteBePlayedHelper)
    {
        if (_checkedCorrectlyPlayed[PianoTouchScript.midiNote[note.ParentKeyId]])
        {
            shouldNoteBePlayedHelper[PianoTouchScript.midiNote[note.ParentKeyId]] = false;
            _checkedCorrectlyPlayed[PianoTouchScript.midiNote[note.ParentKeyId]] = false;
        }
    }

    /// <summary>
    /// Scales how far the clock moves each tick, so larger values make the song run faster.
    /// </summary>
    public void SetTempo(float tempo)
    {
        _slow = tempo;
    }

    public void SetShouldBePlayedArray(ref bool[] shouldBePlayed, int playPosition)
    {
        // Stores the caller's array itself, so writes land in PianoTouchScript's shouldBePlayed.
        _shouldBePlayedArray = shouldBePlayed;
        _playPosition = playPosition;
    }

    public void SetCorrectlyPlayedArray(ref bool[] correctlyPlayed)
    {
        _correctrlyPlayed = correctlyPlayed;
        // A private copy collects hits reported by StringScript; a key's hit is cleared when it
        // scores a note.
        _checkedCorrectlyPlayed = new bool[correctlyPlayed.Length];
    }

    public void SetAnimationPointsProgress(ref int[] progress)
    {
        _pointProgress = progress;
    }

    public bool IsGameFinished()
    {
        return _isGameFinished;
    }

    /// <summary>
    /// Takes effect on the next tick, which finishes the game and disposes the timer.
    /// </summary>
    public void ForceQuit()
    {
        Quitting = true;
    }
}
