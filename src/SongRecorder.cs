/*
 * Records tones with timestamps measured from the start of a take and writes them to a numbered
 * text file. StartRecording takes the next id from PlayerPrefs and clears the queue. Update
 * advances the clock only while recording is on and not paused. AddNewTone queues each note event,
 * and StopRecording saves the take and resets the clock.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Assets;

/// <summary>
/// Records played tones and saves them to a text file.
/// </summary>
public class SongRecorder : MonoBehaviour
{
    private string filename;
    private int recordId;
    private FileInfo file;
    private bool isRecordOn;
    private bool isPaused;
    private float seconds;
    private bool isOn;
    private Tone lastTone;
    private string filepath;
    private Queue tones = new Queue();

    // Use this for initialization
    void Start()
    {
        filepath = Application.persistentDataPath + "/records/";
        isRecordOn = isPaused = false;
        seconds = 0f;
        if (!Directory.Exists(filepath))
        {
            Directory.CreateDirectory(filepath);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isRecordOn && !isPaused)
        {
            seconds += Time.deltaTime;
        }
    }

    public void StartRecording()
    {
        isOn = true;
        isRecordOn = true;
        // A pause left from the last take does not stop this one's clock.
        isPaused = false;
        // Ids start at 1000 when none is stored, and the id advances only after a non-empty take
        // is saved.
        recordId = PlayerPrefs.GetInt("recordID", 1000);
        filename = "record" + recordId;
        lastTone = null;
        tones.Clear();
    }

    public void StopRecording()
    {
        isOn = true;
        isRecordOn = false;
        seconds = 0f;
        SaveRecordedMusic();
    }

    public void PauseRecording()
    {
        isPaused = true;
    }

    public void UnpauseRecording()
    {
        isPaused = false;
    }

    public void AddNewTone(int note, bool isOn)
    {
        // The time is in whole milliseconds since the take started, excluding paused time: 1.25 s
        // gives 1250.
        Tone tone = new Tone((int)(seconds * 1000f), isOn, 1, note, 80);
        tones.Enqueue(tone);
        lastTone = new Tone(tone);
    }

    private void SaveRecordedMusic()
    {
        if (tones.Count > 0)
        {
            file = new FileInfo(filepath + filename + ".txt");
            StreamWriter writer = file.CreateText();
            // The header line is the id, a dot and the file name, for example 1000.record1000,
            // followed by one line per queued tone in the order they were added.
            writer.WriteLine(recordId + "." + filename);
            foreach (Tone tone in tones)
            {
                writer.WriteLine(tone.GetToneInTextForm());
            }
            writer.Close();
            SongVariables.lastRecordingId = recordId;
            recordId++;
            // Storing the next id keeps the following take from overwriting this file.
            PlayerPrefs.SetInt("recordID", recordId);
        }
    }

    public bool IsRecordingOn()
    {
        return isRecordOn;
    }

    internal bool IsPaused()
    {
        return isPaused;
    }
}
