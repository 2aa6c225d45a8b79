using System.Collections.Generic;
using System.Linq;
using Xunit;

public class NoteRulesTest
{
    // The fretboard's table as the main screen fills it: six strings of 24 notes from these bases.
    static readonly int[] midiNote = new[] { 39, 44, 49, 54, 58, 63 }.SelectMany(first => Enumerable.Range(first, 24)).ToArray();
    readonly NoteRectsUtils utils = new NoteRectsUtils(midiNote);

    [Fact]
    public void OnStartsANoteAndOffOrVelocityZeroEndsTheOpenOnesOfItsKey()
    {
        List<NoteRect> notes = utils.GenerateNotesFromString(
            "0 On ch=1 n=50 v=90\n100 On ch=1 n=52 v=90\n300 Off ch=1 n=52 v=0\n400 On ch=1 n=55 v=90\n600 On ch=1 n=55 v=0\n700 On ch=1 n=57 v=90\n800 On ch=1 n=98 v=90\nnot a note", 2f);

        // A note above the highest fret (86, the last entry) is taken down by octaves to 86.
        Assert.Equal(new[] { 50 - 39, 52 - 39, 55 - 39, 57 - 39, midiNote.Length - 1 }, notes.Select(n => n.ParentKeyId));
        Assert.Equal(new[] { 0, 200, 800, 1400, 1600 }, notes.Select(n => n.PlayTime));
        // An Off ends the open notes of its own key; v=0 acts as an Off; a note never ended lasts 220 beats.
        Assert.Equal(new[] { 440, 600, 1200, 1400 + 440, 1600 + 440 }, notes.Select(n => n.EndTime));
    }

    [Fact]
    public void ScoreIsThePercentOfFiftyPointsANoteAndStarsFollowIt()
    {
        List<NoteRect> notes = new[] { 50, 40, 30, 0 }.Select(s => new NoteRect { Score = s }).ToList();
        Assert.Equal(60, utils.CountScore(notes));

        int[] stars = new[] { 95, 90, 30, 29 }.Select(score => { SongVariables.resultScore = score; return utils.CountStars(notes); }).ToArray();
        Assert.Equal(new[] { 3, 2, 2, 1 }, stars);
    }

    [Theory]
    [InlineData(1, 1f)]
    [InlineData(2, 4f / 3)]
    [InlineData(3, 2f)]
    [InlineData(4, 4f)]
    [InlineData(5, 5f)]
    [InlineData(6, 6f)]
    public void DifficultyScalesTheTempo(int difficulty, float tempo)
    {
        Assert.Equal(tempo, utils.CalculateTempo(2f, difficulty), 3);
    }
}
