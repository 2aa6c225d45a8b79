/*
 * Walks a song from the list through the difficulty screen into play, listen and result. It checks
 * scene changes, SongVariables, the shouldBePlayed board in PianoTouchScript, printed Synth and
 * animation lines, payment and the saved best percentage. Notes are hit by invoking fret buttons
 * by name or through Do taps, timed by waiting on shouldBePlayed at the note's MIDI number.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SongFlowTest : GameTest
{
    [Fact]
    public void SongListShowsACategoryWithStarsAndOpensOwnedSongsOrTheShop()
    {
        Open("PlaySongsMenu");
        string list = Do("click Category2", "show");
        // Category 2 lists only its own songs, and shows a price for the unowned Jingle Bells.
        Assert.Contains("Cash: 200", list);
        Assert.Contains("Name: Jingle Bells - James Lord Pierpont", list);
        Assert.DoesNotContain("Ode to Joy", list);
        Assert.Contains("Price: 150", list);

        list = Do("click Category0", "show");
        // A song never played shows no earned star.
        Assert.Contains("Star1: <star_unearned>", list);
        Assert.DoesNotContain("Jingle Bells", list);
        Do("click Ode to Joy - Ludwig van Beethoven");
        Assert.Equal("DifficultyScene", Scene);
        // Ode to Joy is owned, so it opens the difficulty screen with song id 1.
        Assert.Equal(1, SongVariables.currentSongId);

        Open("PlaySongsMenu");
        Do("click Category3", "click Greensleeves - Traditional");
        Assert.Equal("BuyScene", Scene);
        // Greensleeves is not owned, so the shop is told it sells a song with product id 6.
        Assert.True(BuyMenuButtonHandler.isThatASong);
        Assert.Equal(6, BuyMenuButtonHandler.productId);
    }

    [Fact]
    public void APlayedSongScoresItsHitsAndTheResultPaysAndSavesTheBetterScore()
    {
        Open("PlaySongsMenu");
        // Mode2 with level6 is ordinary play, so neither learn nor listen is set.
        Do("click Twinkle Twinkle Little Star - Traditional", "click Mode2", "click level6");
        Assert.Equal("GuitarScene", Scene);
        Assert.False(SongVariables.learn || SongVariables.listen);
        // The first note, 60, falls due just after the lead-in.
        Assert.True(Within(2, () => PianoTouchScript.Instance.shouldBePlayed[60]));
        // B 2 sounds 60, so one of the seven notes is hit.
        Do("tap B 2");
        Assert.True(Within(5, () => Scene == "ResultScene"));

        string result = Do("show");
        // A prompt hit scores the full 50: one hit of seven notes is 14%.
        int percent = 14;
        // A score of 14% pays 14 / 4 = 3 in integer division and earns one star; the cash becomes
        // 203 and 14 is saved as the best score.
        Assert.Contains("Percentage: 14%", result);
        Assert.Contains("Cash: " + percent / 4, result);
        Assert.Contains("Star1: <star_earned>", result);
        Assert.Contains("Star2: <star_unearned>", result);
        Assert.Equal(200 + percent / 4, PaymentVariables.GetPlayersCash());
        Assert.Equal(percent, SongTextDatabase.Instance().GetSongById(2).Percentage);

        // Repeat replays song 2 at once, and with no hit this run ends at 0%.
        Do("click Repeat");
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(2, SongVariables.currentSongId);
        Assert.True(Within(5, () => Scene == "ResultScene"));
        // No better score: an eighth of the score is paid and the saved best stays.
        Assert.Contains("Percentage: 0%", Do("show"));
        Assert.Equal(percent, SongTextDatabase.Instance().GetSongById(2).Percentage);
        // Back from the result screen goes to the main screen and clears the song.
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(-1, SongVariables.currentSongId);
    }

    [Fact]
    public void TwoDueNotesHitTogetherBothScoreAndAnEndedSongLeavesNothingRunning()
    {
        Open("PlaySongsMenu");
        Do("click Twinkle Twinkle Little Star - Traditional", "click Mode2", "click level3");
        // Twinkle opens 60 60 67: once 67 is due, 60 (B 2) and 67 (E1 4) are hit at the same moment.
        Assert.True(Within(3, () => PianoTouchScript.Instance.shouldBePlayed[60] && PianoTouchScript.Instance.shouldBePlayed[67]));
        // Both buttons are clicked in the same frame, with no wait between them.
        GameObject.Find("B 2").GetComponent<Button>().onClick.Invoke();
        GameObject.Find("E1 4").GetComponent<Button>().onClick.Invoke();
        Assert.True(Within(5, () => Scene == "ResultScene"));
        // Two hits of seven notes give 2 × 50 = 100 of 350 points, which is 28%.
        Assert.Contains("Percentage: 28%", Do("show"));

        // The ended song's clock no longer writes the board.
        bool[] board = PianoTouchScript.Instance.shouldBePlayed;
        // This entry is written after the song has ended, and it stays true only if nothing
        // overwrites the board any more.
        board[0] = true;
        Do("wait 0.2");
        Assert.True(board[0]);
    }

    [Fact]
    public void DifficultyNeedsBothChoicesExceptForLearnAndBackClearsTheSong()
    {
        SongVariables.currentSongId = 1;
        Open("DifficultyScene");
        // A level alone does not start the song; a mode is still needed.
        Do("click level4");
        Assert.Equal("DifficultyScene", Scene);
        // Mode3 with level 4 starts listen mode.
        Do("click Mode3");
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(4, SongVariables.difficulty);
        Assert.True(SongVariables.listen);

        Open("DifficultyScene");
        // Learn mode starts without a level being chosen.
        Do("click Mode1");
        Assert.Equal("GuitarScene", Scene);
        Assert.True(SongVariables.learn);
        Assert.True(LearnSongWaits());

        Open("DifficultyScene");
        // Back from the difficulty screen returns to the list and clears the song.
        Do("click Back");
        Assert.Equal("PlaySongsMenu", Scene);
        Assert.Equal(-1, SongVariables.currentSongId);
    }

    [Fact]
    public void ListenModePlaysEveryNoteOfTheSongOnceInOrderAndStays()
    {
        SongVariables.currentSongId = 2;
        SongVariables.listen = true;
        // At the recorded speed a repeated note's gap lasts half a second, which no slow frame skips.
        Open("GuitarScene");
        // The whole song is allowed eight seconds to finish.
        Assert.True(Within(8, () => PianoTouchScript.Instance.songFinished));
        string screen = Do("wait 0.3", "show");
        Assert.Equal("GuitarScene", Scene);
        // Each of Twinkle's seven notes sounds exactly once, in order, so the repeated 60, 67 and
        // 69 each appear twice.
        Assert.Equal(new[] { "60", "60", "67", "67", "69", "69", "67" },
            Regex.Matches(Printed, "Synth: note on ch=1 n=([0-9]+) v=127").Cast<Match>().Select(m => m.Groups[1].Value));
        // No fret is lit in listen mode.
        Assert.DoesNotContain("Lit fret", screen);
        // Each note sets its string vibrating.
        Assert.Equal(7, Regex.Matches(Printed, "Animation Vibrate on ").Count);
    }
}
