using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine.UI;
using System.Timers;
using UnityEngine;

/// <summary>
/// Plays back saved recordings from persistentDataPath/records, running playback on its own thread.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public MusicPlayer()
    {

    }
    /// <summary>
    /// Play looks the buttons up each time because scene objects change.
    /// </summary>
    public static Button play;
    public static Button pause;
    public static Button delete;

    static MusicPlayer player;

    /// <summary>
    /// The shared player, made on first use and kept across scenes so that playback state survives
    /// them.
    /// </summary>
    public static MusicPlayer PLAYER
    {
        get
        {
            if (player == null)
            {
                player = new GameObject().AddComponent<MusicPlayer>();
                DontDestroyOnLoad(player);
            }
            return player;
        }
    }

    private int _songId = -1;
    bool _isPaused;

    bool _isFinished = true;
    String _stringNotes;
    FileInfo file;

    private int _currentTime;
    string filepath;

    /// <summary>
    /// Divides the 50 ms timer interval, so 5 gives a 10 ms tick, the song time each tick adds.
    /// </summary>
    private double _tempoModifier = 5;            //tempo modifier; Default speed 

    int midiVolume = 120;                        // volume given to notes
    float midiSustain = 0.3f;                    // time until midi note is stopped 

    public void Awake()
    {
       filepath = Application.persistentDataPath + "/records/";
       // Sends a MIDI program change on channel 2 to select the current instrument.
       CSharpSynthScript.ShortMessage(193, SongVariables.currentInstrumentId, 0);
    }

    List<Note> notes;     

    /// <summary>
    /// Recordings are named record&lt;songId&gt;.txt; a missing file is skipped.
    /// </summary>
    public void DeleteSong(int songId)
    {
        FileInfo file = new FileInfo(filepath + "record" + songId + ".txt");

        Debug.Log(file.ToString());

        if(file.Exists)
        {
            Debug.Log("delete");
            file.Delete();
        }
    }

    public void Play()
    {           
        Debug.Log(SongVariables.lastRecordingId);
        Play(SongVariables.lastRecordingId);
    }

    //________________________________________________________________________
    public void Play(int songId)
    {
        _songId = songId;

        _isFinished = false ;

        play = GameObject.Find("Play").GetComponent<Button>();
        pause = GameObject.Find("Pause").GetComponent<Button>();
        delete = GameObject.Find("Delete").GetComponent<Button>();

        play.interactable = false;
        pause.interactable = true;
        delete.interactable = false;

        // A paused song resumes by clearing the flag; the running thread's timer just starts
        // advancing time again.
        if (!_isPaused)
        {
            //Separate thread for sound playback
            Thread thread = new Thread(PlayThread);
            thread.Start();            
        }
        else
        {
            //resume playing from paused state
            _isPaused = false;
        }
    }

       
    //___________________________________________________________________
    public void Pause()
    {
        if (_songId == -1)
            return;

        play.interactable = true;
        pause.interactable = false;

        _isPaused = true;
    }
    //___________________________________________________________________
    public void Repeat()
    {
        if (_songId == -1)
            return;
    }

    public bool IsRecordFinished()
    {
        return _isFinished;
    }

    public bool IsRecordingPaused()
    {
        return _isPaused;
    }

    /// <summary>
    /// Runs off the main thread; waits in a busy loop until TimerMethod marks the last note muted.
    /// </summary>
    void PlayThread()
    {
        notes = GetNotesFromString(ReadFile(_songId));

        foreach (var note in notes)
        {
            note.IsPlayed = false;
            note.IsMuted = false;
        }

        //Create timer
        System.Timers.Timer myTimer = new System.Timers.Timer();
        // Ticks that overlap on the pool take turns.
        myTimer.Elapsed += (tick, args) => { lock (myTimer) TimerMethod(tick, args); };
        // At the default modifier 5 the interval is 10 ms, as much as each tick adds to the song
        // time.
        myTimer.Interval = (50 / _tempoModifier);
        myTimer.Enabled = true;

        //Check flags to controle the play state of the recording
        while (!_isFinished)
        {
        }

        //Stop timer and clean the current Time of playing
        myTimer.Enabled = false;
        _currentTime = 0;  
    }
    //___________________________________________________________________

    // reads file from hard drive and converts to string
    string ReadFile(int id = -1)
    {
        string filename;
        if (id != -1 )
        {
            filename = "record" + (id);
        }
        else
        {
            filename = "record" + (SongVariables.lastRecordingId);
        }

        file = new FileInfo(filepath + filename + ".txt");
        
        StreamReader reader = file.OpenText();
        try
        {
            // The first line holds the tempo and is skipped; only the remaining lines are notes.
            String firstLine = reader.ReadLine();                                   // additional line with tempo 
            string[] splitedLine = firstLine.Split('.');

            this._stringNotes = reader.ReadToEnd(); 
        }
        finally
        {
            reader.Close();
        }

        return _stringNotes;
    }

    //___________________________________________________________________
    private  void TimerMethod(System.Object source, ElapsedEventArgs e)
    {
        // While paused, time stops but notes already sounding keep being checked.
        if (!_isPaused)
        {
            _currentTime += 10;
        }
        foreach (var note in notes)
        {
            //is note is next in time to be played and haven't been already played play and set flag
            if ((_currentTime > note.Start) && (_currentTime < note.End))
            {
                if (!note.IsPlayed)
                {
                    // 145 is note-on and 129 note-off on the same channel as the program change.
                    CSharpSynthScript.ShortMessage(145, (byte)note.MidiId,127);
                    note.IsPlayed = true;

                    UnityEngine.Debug.Log("PlayedNote :" + note.MidiId);
                }            
            }
            //if note time is over - mute it and clean flag
            else if (note.IsPlayed)
            {
                CSharpSynthScript.ShortMessage(129, (byte)note.MidiId,0);
                note.IsPlayed = false;
                note.IsMuted = true;               
                UnityEngine.Debug.Log("MutingNote :" + note.MidiId);
            }
        }

        // Finish is judged only by the last parsed note, so notes ending after it may still be
        // sounding; a take with no note is finished at once.
        if (notes.Count == 0 || notes[notes.Count - 1].IsMuted)
        {
            _isFinished = true;
        }
    }

    private IEnumerator NoteOffEnumerator(byte id)
    {
        //midi sustain specifies time after which the sound stop sound
        yield return new WaitForSeconds(midiSustain);
        CSharpSynthScript.ShortMessage(129, id, 0);
    }

    //___________________________________________________________________
    //Method converts string notes to Note objects
    private List<Note> GetNotesFromString(string noteString)
    {
        List<Note> result = new List<Note>();
        Dictionary<int, string> lines = new Dictionary<int, string>();
        string[] splitString = noteString.Split(new string[] {"\r\n","\n"}, StringSplitOptions.None);

        //Put all lines into dictionary to sent them later to result
        int dictIndex = 0;
        for (int i = 0; i < splitString.Length; ++i)
        {
            // Blank lines and single spaces are dropped so line indexes stay contiguous.
            if (!(splitString[i] == string.Empty) 
                && !(splitString[i] == " "))
            {
                lines.Add(dictIndex++, splitString[i]);  
            }
        }

        //Please see NotesNumbers.txt, for more information what MidiId it is 
        for (int i = 0; i < lines.Count; ++i)
        {
           
            string[] splitedLine = lines[i].Split(new char[] { ' ' });
            //Take all important information
            int time = int.Parse(splitedLine[0]);
            string pressAction = splitedLine[1];
            string channelNumber = splitedLine[2];
            // The note field carries a two-character prefix before the number.
            int noteId = int.Parse(splitedLine[3].Substring(2));
            string velocity = splitedLine[4];

            if(pressAction.Equals("On"))
            {
                Note note = new Note(time, noteId);
                // A note the take never closed sounds for the player's sustain.
                note.End = time + (int)(midiSustain * 1000);
                result.Add(note);
    
            }
            else if(pressAction.Equals("Off"))
            {
                // An Off closes the open notes of its id that started earlier.
                for (int j= 0; j < result.Count; j++)
                { 
                    if (!result[j].IsEndTimeSet && result[j].Start < time && result[j].MidiId == noteId)
                    {
                        result[j].End = time;
                        result[j].IsEndTimeSet = true;
                    }
                }
            }            
        }
        return result;
    }
}
