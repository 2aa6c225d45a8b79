using System.Collections.Generic;
using System;
using UnityEngine;
using System.Threading;

/// <summary>
/// Builds note rects from recorded MIDI text and computes sizes, tempo, score and stars.
/// </summary>
public class NoteRectsUtils : MonoBehaviour
{
    private int[] midiNote;
    private int LAST_NOTE;
    public NoteRectsUtils(int[] _midiNote)
    {
        midiNote = _midiNote;
        // The highest playable note: the last string's last fret.
        LAST_NOTE = _midiNote[_midiNote.Length - 1];
    }

    public List<NoteRect> GenerateNotesFromString(String notesString, float oneBeatTime)
    {
        try
        {
            List<NoteRect> notes = new List<NoteRect>();

            string[] splitString = notesString.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            Dictionary<int, String> lines = new Dictionary<int, String>();

            int dictIndex = 0;
            for (int i = 0; i < splitString.Length; ++i)
            {
                // Equals(' ') compares a string to a char and never matches, so lines holding only
                // a space are kept.
                if (splitString[i] != String.Empty &&
                    !splitString[i].Equals(' '))
                {
                    lines.Add(dictIndex++, splitString[i]);
                }
            }

            for (int i = 0; i < lines.Count; i++)
            {
                string[] splitedLine = lines[i].Split(new char[] { ' ' });
                // Lines without exactly five fields are ignored.
                if (splitedLine.Length == 5)
                {
                    //Time is in clocks, Clock = 1/24 of quarter note
                    int time = int.Parse(splitedLine[0]);
                    //Possible values: Off, On 
                    string pressAction = splitedLine[1];
                    // Channel notes like on Piano, bottom notes could be under
                    // 21 which doesn't have weight in this game
                    //so to return correct --Note value in result (array), 
                    // I loose all below note=21 by calculatiing noteData mod LAST_NOTE
                    int noteData = int.Parse(splitedLine[3].Substring(2));
                    // Lowers a note by octaves until it is no higher than LAST_NOTE, e.g. with 86
                    // the highest playable note, 100 becomes 76.
                    for (; noteData > this.LAST_NOTE; noteData -= 12) { }
                    // this is array which holds all playable notes
                    int noteId = Array.IndexOf(midiNote, noteData);
                    // Velocity is the intensity of the note - don't see any reason to bother of this
                    string velocity = splitedLine[4];
                    // A note-on with velocity zero acts as a note-off.
                    if (pressAction.Equals("On") && !velocity.Equals("v=0"))
                    {
                        NoteRect noteRect = new NoteRect(noteId);
                        //PlayTime represent the start time of note
                        noteRect.PlayTime = (int)(time * oneBeatTime);

                        //EndTime represent the end time of note. It will be set in next iteration
                        //Default note duration is 1 beat
                        noteRect.EndTime = noteRect.PlayTime + (int)(220 * oneBeatTime);
                        notes.Add(noteRect);
                    }
                    //Setting EndTime of note
                    else if (pressAction.Equals("Off") || pressAction.Equals("On") && velocity.Equals("v=0"))
                    {
                        for (int j = 0; j < notes.Count; j++)
                        {
                            // Start times are compared in scaled units, so the off time is scaled
                            // the same way; only open notes of the same key end.
                            if (!notes[j].IsEndTimeSet && notes[j].PlayTime < time * oneBeatTime && notes[j].ParentKeyId == noteId)
                            {
                                notes[j].EndTime = (int)(time * oneBeatTime);
                                notes[j].IsEndTimeSet = true;
                            }
                        }
                    }
                }
            }
            return notes;
        }
        catch (Exception)
        {
            Debug.Log("Song generator exception. Probably bad note format in song string input");
            SongVariables.currentSongId = -1;
            Thread.CurrentThread.Abort();
            return null;
        }
    }

    /// <summary>
    /// This method will, dependent on song tempo and animation duration calculate how big height propertie will be given to every note.
    /// So, longer note means bigger note.
    /// 
    /// </summary>
    /// <param name="noteRects"></param>
    /// <param name="animationSpaceSize"></param>
    /// <param name="beatsPerAnimationSpace"></param>
    public void CalculateNoteSize(List<NoteRect> noteRects, int animationSpaceSize, int beatsPerAnimationSpace)
    {
        // With 600 units of space and 4 beats per space each beat is 150 units; a 2-beat note is
        // 300 tall.
        float heightOfBeat = (float)animationSpaceSize / beatsPerAnimationSpace;
        foreach (var note in noteRects)
        {
            int noteTimeLength = note.EndTime - note.PlayTime;
            note.Height = noteTimeLength * heightOfBeat;
        }
    }

    /// <summary>
    /// Depending on chosen difficulty level we calculate new value of tempo
    /// </summary>
    /// <param name="tempo"></param>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    public float CalculateTempo(float tempo, int difficulty)
    {
        switch (difficulty)
        {
            // Difficulties 1 to 5 map to 0.5x, 0.67x, 1x, 2x and 2.5x tempo; any other value gives
            // 3x.
            case 1:
                return tempo / 2;
            case 2:
                return tempo / 1.5f;
            case 3: return tempo;
            case 4:
                return tempo * 2;
            case 5:
                return tempo * 2.5f;
            default:
                return tempo * 3;
        }
    }

    public int CountScore(List<NoteRect> noteRects)
    {
        int score = 0;
        foreach (var note in noteRects)
        {
            score += note.Score;
        }
        // Percent of a maximum of 50 points per note; 10 notes scoring 400 give 80. An empty list
        // divides by zero.
        int result = (int)(((float)score / (noteRects.Count * PlayModeManager.SCORE_PERFECT)) * 100);
        return result;
    }

    /// <summary>
    /// Reads SongVariables.resultScore, so it must be set first; the list is not used. Above 90
    /// gives 3 stars, below 30 gives 1, otherwise 2.
    /// </summary>
    public int CountStars(List<NoteRect> noteRects)
    {
        int resultScore = SongVariables.resultScore;
        int result;

        if (resultScore > 90)
        {
            result = 3;
        }
        else if (resultScore < 30)
        {
            result = 1;
        }
        else
        {
            result = 2;
        }

        return result;
    }
}
