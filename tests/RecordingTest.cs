/*
 * Exercises recording on the guitar screen and playback on the Recordings screen, and checks both
 * through files in the records folder under data and through the Synth lines in Printed. A
 * recording file starts with an id.name line, followed by lines holding a millisecond time, On or
 * Off, the channel, the note and the velocity. The tests write such files directly to set up
 * playback. Timing checks use wide ranges because the steps run against real time.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RecordingTest : GameTest
{
    [Fact]
    public void TapsWhileRecordingAreSavedAndTheIdAdvances()
    {
        Open("GuitarScene");
        // Two taps with waits between them produce two note ons and their two note offs.
        Do("toggle Record on", "tap E1 1", "wait 0.3", "tap B 1", "wait 0.5", "toggle Record off");
        // The first take on a fresh install is saved as record1000.
        string[] lines = File.ReadAllLines(Path.Combine(data, "records", "record1000.txt"));
        Assert.Equal("1000.record1000", lines[0]);
        Assert.Matches("^[0-9]+ On ch=1 n=64 v=80$", lines[1]);
        // Events are written in time order: the second tap at 0.3 s comes before the first note
        // ends at 0.5 s, so both Ons come before both Offs.
        Assert.Equal(new[] { "On", "On", "Off", "Off" }, lines.Skip(1).Select(l => l.Split(' ')[1]));
        int[] ms = lines.Skip(1).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
        // The second tap came some 0.4 s after the first, and each note sounded half a second.
        Assert.InRange(ms[1] - ms[0], 350, 700);
        // The first Off should come about 500 ms after the first On.
        Assert.InRange(ms[2] - ms[0], 450, 650);
        // recordID holds the next id to use, while lastRecordingId keeps the id just saved.
        Assert.Equal(1001, PlayerPrefs.GetInt("recordID"));
        Assert.Equal(1000, SongVariables.lastRecordingId);

        // A take with no tap writes no file, so record1001 is still free afterwards.
        Do("toggle Record on", "toggle Record off");
        Assert.False(File.Exists(Path.Combine(data, "records", "record1001.txt")));

        // A take paused and stopped leaves the next take's clock running.
        Do("toggle Record on");
        // The pause goes through the recorder object that PianoTouchScript holds.
        PianoTouchScript.Instance.recorder.PauseRecording();
        Do("toggle Record off", "toggle Record on", "tap E1 1", "wait 0.3", "tap B 1", "toggle Record off");
        ms = File.ReadAllLines(Path.Combine(data, "records", "record1001.txt")).Skip(1).Select(l => int.Parse(l.Split(' ')[0])).ToArray();
        // The gap between the two taps must still read as roughly 0.3 to 0.4 s, neither zero nor
        // swollen by the paused take.
        Assert.InRange(ms[1] - ms[0], 350, 700);
    }

    [Fact]
    public void RecordingsAreListedChosenPlayedPausedResumedAndDeleted()
    {
        Directory.CreateDirectory(Path.Combine(data, "records"));
        // These are hand-written files: record1000 plays note 60 for 300 ms and record1001 plays
        // note 67 for 600 ms.
        File.WriteAllText(Path.Combine(data, "records", "record1000.txt"), "1000.record1000\n0 On ch=1 n=60 v=80\n300 Off ch=1 n=60 v=0\n");
        File.WriteAllText(Path.Combine(data, "records", "record1001.txt"), "1001.record1001\n0 On ch=1 n=67 v=80\n600 Off ch=1 n=67 v=0\n");
        Open("Recordings");
        string list = Do("show");
        Assert.Contains("Name: record1000", list);
        Assert.Contains("Name: record1001", list);

        // Selecting a recording and pressing Play turns the Play button into Pause.
        Do("click record1001", "click Play");
        Assert.Contains("[Pause]", Do("show"));
        Assert.True(Within(2, () => Printed.Contains("Synth: note on ch=1 n=67 v=127")));
        Do("click Pause");
        // While playback is paused, Delete cannot be used, and the pending note off of 67 is held
        // back for a full second.
        string paused = Do("wait 1", "show");
        Assert.DoesNotContain("note off ch=1 n=67", Printed);
        Assert.Contains("[Delete] (not interactable)", paused);
        Do("click Play");
        // Play resumes the paused take, which then sends the note off for 67.
        Assert.True(Within(3, () => Printed.Contains("Synth: note off ch=1 n=67")));
        // Only the selected take sounded; note 60 from record1000 never did.
        Assert.DoesNotContain("n=60", Printed);

        // After the short wait the take has ended, so Delete is usable again.
        Do("wait 0.2", "click Delete");
        Assert.False(File.Exists(Path.Combine(data, "records", "record1001.txt")));
        Do("click record1000", "click Delete");
        string empty = Do("show");
        // With both files deleted, no recording is listed and neither Play nor Delete can be used.
        Assert.DoesNotContain("record", empty);
        Assert.Contains("[Play] (not interactable)", empty);
        Assert.Contains("[Delete] (not interactable)", empty);
    }

    [Fact]
    public void ARecordingSoundsItsNotesAtTheirRecordedTimes()
    {
        Directory.CreateDirectory(Path.Combine(data, "records"));
        // Notes 60 and 64 start together at 0 ms; the Off for 64 at 1000 ms and the On for 67 at
        // 1500 ms give the timings checked below.
        File.WriteAllText(Path.Combine(data, "records", "record1000.txt"), "1000.record1000\n0 On ch=1 n=60 v=80\n0 On ch=1 n=64 v=80\n300 Off ch=1 n=60 v=0\n1000 Off ch=1 n=64 v=0\n1500 On ch=1 n=67 v=80\n1800 Off ch=1 n=67 v=0\n");
        Open("Recordings");
        Do("click record1000", "click Play");
        Assert.True(Within(1, () => Printed.Contains("Synth: note on ch=1 n=60 v=127")));
        // The clock starts at the first note on, so the Off for 64 at 1000 ms should fall within
        // 700 to 1200 ms, and the On for 67 at 1500 ms within 1300 to 1700 ms.
        Stopwatch clock = Stopwatch.StartNew();
        // 64 is held past 60's Off until its own.
        Assert.True(Within(2, () => Printed.Contains("Synth: note off ch=1 n=64")));
        Assert.InRange(clock.ElapsedMilliseconds, 700, 1200);
        Assert.True(Within(3, () => Printed.Contains("Synth: note on ch=1 n=67 v=127")));
        Assert.InRange(clock.ElapsedMilliseconds, 1300, 1700);
        Assert.True(Within(1, () => Printed.Contains("Synth: note off ch=1 n=67")));
    }

    [Fact]
    public void ATakeStoppedRightAfterATapPlaysToItsEndAndATakeWithNoNoteEndsAtOnce()
    {
        Open("GuitarScene");
        // The take is stopped right after the tap, before its note has ended.
        Do("toggle Record on", "tap B 2", "toggle Record off");
        Directory.CreateDirectory(Path.Combine(data, "records"));
        // A take whose only line is an Off has no note to sound.
        File.WriteAllText(Path.Combine(data, "records", "record1001.txt"), "1001.record1001\n0 Off ch=1 n=60 v=0\n");
        Open("Recordings");
        Do("click record1000", "click Play");
        // Playing the short take still reaches its note off for 60.
        Assert.True(Within(2, () => Printed.Contains("Synth: note off ch=1 n=60")));
        // Once the take ends Play is usable again, and a second play gives a second note off.
        Assert.True(Within(1, () => !Do("show").Contains("[Play] (not interactable)")));
        Do("click Play");
        Assert.True(Within(2, () => Regex.Matches(Printed, "Synth: note off ch=1 n=60").Count == 2));

        Assert.True(Within(1, () => !Do("show").Contains("[Play] (not interactable)")));
        // The take with no note ends at once and leaves Play usable.
        Do("click record1001", "click Play");
        Assert.True(Within(1, () => !Do("show").Contains("[Play] (not interactable)")));
    }
}
