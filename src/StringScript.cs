/*
 * Plays notes for one guitar string when touched. Each string's enum value is its starting index
 * into the shared midiNote table of PianoTouchScript, spaced 24 apart. PlayNote sends a synth
 * message for the note, raises the static OnCorrect event when PianoTouchScript expects that note,
 * and records it if recording is on. A coroutine then ends the note half a second later, clears
 * IsBusy and raises OnBusy.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class StringScript : MonoBehaviour
{




    /// <summary>
    /// Enum type to pass note value to PlayNote (starting from given string)
    /// </summary>
    public enum Strings
    {
        E1 = 120,
        B = 96,
        G = 72,
        D = 48,
        A = 24,
        E2 = 0
    }

    public const int STRING_SOUNDS_COUNT = 24;
    public GameObject pts;



    private SongRecorder recorder;
    private int[] midiNote = new int[PianoTouchScript.SOUNDS_COUNT];
    public Strings note = Strings.E1;




    public delegate void SwitchBusyFlag();

    public event SwitchBusyFlag OnBusy;



    public delegate void CheckIfCorrect(int index);
    public static event CheckIfCorrect OnCorrect;

    public bool IsBusy { get; set; }



    // Use this for initialization
    void Start()
    {
        // Start needs pts to hold a PianoTouchScript, whose recorder and midiNote table this
        // string uses.
        recorder = pts.GetComponent<PianoTouchScript>().recorder;
        midiNote = PianoTouchScript.midiNote;
        IsBusy = false;
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays notes starting from note associated with string + offset (+1 => next, 0 => current, -1 => previous)
    /// </summary>
    public void PlayNote(int offset)
    {
        // While busy, touches on this string are ignored until NoteOffEnumerator clears the flag.
        if (!IsBusy)
        {
            IsBusy = true;
            // The index is the string's base plus the offset: B (96) with offset -1 reads
            // midiNote[95].
            CSharpSynthScript.ShortMessage(145, (byte)midiNote[(int)(note) + offset], 127);
            if (pts.GetComponent<PianoTouchScript>().shouldBePlayed[midiNote[(int)(note) + offset]])
            {
                lock (PianoTouchScript.Lock)
                {
                    RaiseOnCorrect(midiNote[(int)(note) + offset]);
                }
            }

            if (recorder.IsRecordingOn())
            {
                recorder.AddNewTone(midiNote[(int)(note) + offset], true);
            }

            StartCoroutine(NoteOffEnumerator(offset));
        }
    }

    public void RaiseOnBusy()
    {
        // Copying the delegate to a local keeps the null check and the call on the same value,
        // even if subscribers change in between.
        SwitchBusyFlag handler = OnBusy;
        if (handler != null)
            handler();
    }


    public static void RaiseOnCorrect(int index)
    {
        CheckIfCorrect handler = OnCorrect;
        if (handler != null)
            handler(index);
    }

    public IEnumerator NoteOffEnumerator(int offset)
    {
        yield return new WaitForSeconds(0.5f);

        CSharpSynthScript.ShortMessage(129, (byte)midiNote[(int)(note) + offset], 0);

        if (recorder.IsRecordingOn())
        {
            recorder.AddNewTone(midiNote[(int)(note) + offset], false);
        }

        IsBusy = false;
        RaiseOnBusy();
    }
}
