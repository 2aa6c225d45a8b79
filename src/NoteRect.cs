/*
 * Plain data for one note: its key index, set once at construction, with start and end times,
 * drawn height, progress, score and state flags. Notes order by PlayTime, so sorting a list puts
 * earlier notes first, and equal start times compare as equal. IsPlayed is the only member read
 * and written under SongVariables.NoteLock, so it can be shared between threads.
 */
using UnityEngine;
using System;

public class NoteRect : IComparable<NoteRect> {

    private float _progress;
    private int _beatsProgress;
    private float _height;
    private int _parentKeyId;
    private Rect _rect;
    private int _playTime;
    private int _endTime;

    private bool _isEndTimeSet;
    private bool _isActivated;
    private bool _shouldBePlayed;
    private int _score;
    private bool isPlayed;
    /// <summary>
    /// Explicit implementation, so it is reached only through IComparable&lt;NoteRect&gt;, as
    /// List&lt;NoteRect&gt;.Sort does; a null argument throws.
    /// </summary>
    int IComparable<NoteRect>.CompareTo(NoteRect compareRect)
    {
        if (this._playTime < compareRect.PlayTime)
        {
            return -1;
        }
        else if (this._playTime == compareRect.PlayTime)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Minus one is the default; NoteRectsUtils passes the result of Array.IndexOf, which is also
    /// minus one for a note not found.
    /// </summary>
    public NoteRect(int parentKeyId = -1)
    {
        this._parentKeyId = parentKeyId;
    }

    public bool IsActivated
    {
        get { return _isActivated; }
        set { _isActivated = value; } 
    }

    public int Score
    {
        get { return _score; }
        set { _score = value; }
    }

    public int PlayTime
    {
        get { return _playTime; }
        set { _playTime = value; }
    }

    public bool ShouldBePlayed
    {
        get { return _shouldBePlayed; }
        set { _shouldBePlayed = value; }
    }

    public int EndTime
    {
        get { return _endTime; }
        set { _endTime = value; }
    }

    public bool IsEndTimeSet
    {
        get { return _isEndTimeSet; }
        set { _isEndTimeSet = value; }
    }

    public float Progress
    {
        get { return _progress; }
        set { _progress = value; }
    }

    public int BeatsProgress
    {
        get { return _beatsProgress; }
        set { _beatsProgress = value; }
    }

    public float Height
    {
        get { return _height; }
        set { _height = value; }
    }

    /// <summary>
    /// Read-only, so a rect never moves to another key after construction.
    /// </summary>
    public int ParentKeyId
    {
        get { return _parentKeyId; }
    }

    public Rect Rect
    {
        get { return _rect; }
        set { _rect = value; }
    }
    /// <summary>
    /// Both the getter and the setter take SongVariables.NoteLock.
    /// </summary>
    public bool IsPlayed
    {
        get {
            lock (SongVariables.NoteLock)
            {
                return isPlayed;
            }
        }
        set
        {
            lock (SongVariables.NoteLock)
            {
                isPlayed = value;
            }
        }
    }
}
