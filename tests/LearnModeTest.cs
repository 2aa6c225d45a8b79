/*
 * Drives the guitar screen in learn mode and its result screen through the shared GameTest
 * helpers, setting SongVariables before Open so that the scene reads the chosen song and mode as
 * it starts. One test plays a song note by note and checks that a wrong tap leaves the lit fret in
 * place. One feeds correct notes straight to StringScript and records which index FretHandler
 * picks. One presses each result-screen button and checks the scene and song variables it leaves
 * behind.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LearnModeTest : GameTest
{
    [Fact]
    public void WaitsForEachNoteWhileAFretIsLitThenShowsTheLearnResult()
    {
        // Song 3 is the song whose title and author the result screen shows at the end.
        SongVariables.currentSongId = 3;
        SongVariables.learn = true;
        Open("GuitarScene");
        // The first lit fret is checked through Within, so it may appear some time after Open
        // returns.
        Assert.True(Within(2, () => Do("show").Contains("Lit fret: E1 1")));
        // A tap on a fret other than the lit one leaves the same fret lit.
        Assert.Contains("Lit fret: E1 1", Do("tap B 5", "show"));
        // Mary Had a Little Lamb: 64 62 60 62 64 64 64, no string tapped twice within half a second.
        Assert.Contains("Lit fret: E2 23", Do("tap E1 1", "show"));
        // These five taps leave the last note unplayed, so the scene must still be the guitar
        // screen.
        Do("tap E2 23", "tap A 16", "tap D 13", "tap B 6", "tap G 10");
        Assert.Equal("GuitarScene", Scene);
        // The seventh and last note ends the song, which leads to the result screen.
        Do("tap E1 1");
        Assert.True(Within(3, () => Scene == "ResultLearnScene"));
        string result = Do("show");
        Assert.Contains("SongTitle: Mary Had a Little Lamb", result);
        Assert.Contains("Author: Traditional", result);
    }

    [Fact]
    public void ACorrectNotePicksTheNextLitFretAmongTheStringsInView()
    {
        Open("GuitarScene");
        Do("slide Fretboard 0");
        // With the fretboard at 0, two strings' windows hold a 62 (G 8 and B 4).
        HashSet<int> picks = new HashSet<int>();
        for (int hit = 0; hit < 40; hit++)
        {
            // Each simulated correct 62 makes FretHandler pick a new lit fret, and rand records
            // which candidate it chose; forty draws make it very likely that both candidates turn
            // up.
            StringScript.RaiseOnCorrect(62);
            picks.Add(FretHandler.Instance.rand);
        }
        // Only indexes 0 and 1 may occur, one for each string that holds 62.
        Assert.Equal(new[] { 0, 1 }, picks.OrderBy(pick => pick));
    }

    [Fact]
    public void LearnResultButtonsLeadBackToTheMainScreenToPlayModeAndToAnotherSong()
    {
        SongVariables.currentSongId = 3;
        SongVariables.learn = true;
        Open("ResultLearnScene");
        // Back returns to the guitar screen with no song chosen, which is stored as -1.
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(-1, SongVariables.currentSongId);

        SongVariables.currentSongId = 3;
        Open("ResultLearnScene");
        Do("click Repeat");
        Assert.Equal("GuitarScene", Scene);
        Assert.True(SongVariables.learn);
        // Repeat restarts the same song, still in learn mode.
        Assert.True(LearnSongWaits());

        Open("ResultLearnScene");
        // PlayMode keeps song 3 but turns learn mode off.
        Do("click PlayMode");
        Assert.Equal("GuitarScene", Scene);
        Assert.False(SongVariables.learn);
        Assert.Equal(3, SongVariables.currentSongId);

        Open("ResultLearnScene");
        // TryAnother goes to the song list and clears the song.
        Do("click TryAnother");
        Assert.Equal("PlaySongsMenu", Scene);
        Assert.Equal(-1, SongVariables.currentSongId);
    }
}
