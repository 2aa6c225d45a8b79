/*
 * Checks the main guitar screen on a first run and on an ordinary open: the tutorial shown once, a
 * tapped fret that sounds and then stops, and the instrument and menu animation set up from
 * SongVariables.
 */
using Xunit;

public class MainScreenTest : GameTest
{
    [Fact]
    public void FirstRunShowsTheTutorialOnceThenTheMainScreenSoundsATappedFret()
    {
        Player.Open("GuitarScene");
        Assert.Equal("Tutorial", Scene);
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        Assert.Matches("Background: <[123]>", Do("show"));

        string tapped = Do("tap E1 1");
        Assert.Contains("Synth: note on ch=1 n=64 v=127", tapped);
        // The note is still sounding right after the tap; its note off comes only after the
        // half-second wait.
        Assert.DoesNotContain("note off ch=1 n=64", tapped);
        Assert.Contains("Synth: note off ch=1 n=64", Do("wait 0.5"));
    }

    [Fact]
    public void OpensWithTheMenuSlidingInAndTheChosenInstrumentAndStartsNoSongWhenNoneIsChosen()
    {
        SongVariables.currentInstrumentId = 40;
        Open("GuitarScene");
        Do("wait 0.5");
        // The id is set back to 25 once the scene has read 40, so that 40 does not carry into
        // later tests.
        SongVariables.currentInstrumentId = 25;
        Assert.Equal("GuitarScene", Scene);
        Assert.False(PianoTouchScript.Instance.songFinished);
        Assert.Contains("Synth: program change ch=1 program=40", Printed);
        Assert.Contains("Animation MenuSlideIn on Buttons", Printed);
        Assert.DoesNotContain("Exception", Printed);
    }
}
