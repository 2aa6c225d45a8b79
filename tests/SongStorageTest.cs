/*
 * Checks the two song stores and the player's first-run holdings. SongTextDatabase keeps every
 * song in a single database.txt, copied from streaming assets into the data folder.
 * SongDatabaseUpdated keeps one file per song under songs and saves changes only to the persistent
 * copy. The last tests read the starting songs, cash and instruments in PaymentVariables and the
 * 128-entry instrument bank.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SongStorageTest : GameTest
{
    [Fact]
    public void TextDatabaseCopiesTheBundledFileAndOrdersSongsByCategory()
    {
        ISongSource db = SongTextDatabase.Instance();
        // Getting the instance leaves an exact copy of the bundled file in the data folder.
        Assert.Equal(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "database.txt")), File.ReadAllText(Path.Combine(data, "database.txt")));

        int[] categories = db.GetAllSongs().Select(s => s.Category).ToArray();
        // Categories never decrease along the list.
        Assert.Equal(categories.OrderBy(c => c), categories);
        // Within a category the file order is reversed: Twinkle (id 2) comes before Ode to Joy (id 1).
        Assert.Equal(new[] { 2, 1 }, db.GetAllSongs().Where(s => s.Category == 0).Select(s => s.Id));
    }

    [Fact]
    public void TextDatabaseSavesAReplacedSongThatAFreshReadReturns()
    {
        ISongSource db = SongTextDatabase.Instance();
        SongModel song = db.GetSongById(3);
        song.Percentage = 75;
        song.Stars = 2;
        // AddOrReplaceSong stores the change, so a fresh read by id returns the new percentage and
        // stars with the notes unchanged.
        db.AddOrReplaceSong(song);

        SongModel read = db.GetSongById(3);
        Assert.Equal(new[] { 75, 2 }, new[] { read.Percentage, read.Stars });
        Assert.Equal(song.Notes, read.Notes);
        // Replacing a song keeps the count at seven, and an unknown id gives null.
        Assert.Equal(7, db.GetAllSongs().Count);
        Assert.Null(db.GetSongById(99));

        // Removing every song leaves an empty store that still reads.
        SongTextDatabase store = SongTextDatabase.Instance();
        // Each song is removed by its id in turn.
        foreach (SongModel each in store.GetAllSongs()) store.RemoveSongById(each.Id);
        Assert.Empty(store.GetAllSongs());
    }

    [Fact]
    public void PerSongFilesAreCopiedAndRead()
    {
        ISongSource db = SongDatabaseUpdated.Instance();
        Assert.True(File.Exists(Path.Combine(data, "songs", "1.txt")));
        Assert.Equal("Ode to Joy", db.GetSongById(1).Name);
        // Only two per-song files are read.
        Assert.Equal(2, db.GetAllSongs().Count);

        // A saved song goes to the persistent copy, which later reads return; the bundled file stays.
        SongModel song = db.GetSongById(1);
        song.Stars = 3;
        db.AddOrReplaceSong(song);
        Assert.Equal(3, db.GetSongById(1).Stars);
        // The persistent file now carries the new stars value 3 after the name, while the bundled
        // file still holds 0.
        Assert.StartsWith("1.1.Ludwig van Beethoven.Ode to Joy.3.", File.ReadAllText(Path.Combine(data, "songs", "1.txt")));
        Assert.StartsWith("1.1.Ludwig van Beethoven.Ode to Joy.0.", File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "songs", "1.txt")));
    }

    [Fact]
    public void FirstRunOwnsTheOwnerOneSongsAndTheFirstFifthOfTheInstruments()
    {
        // A first run owns songs 1, 2, 3 and 7 and holds 200 cash.
        Assert.Equal(new[] { 1, 2, 3, 7 }, PaymentVariables.GetPlayerSongs().OrderBy(id => id));
        Assert.Equal(200, PaymentVariables.GetPlayersCash());
        // Instrument 24 is owned at first and 25 is not.
        Assert.True(PaymentVariables.IsInstrumentEnable(24));
        Assert.False(PaymentVariables.IsInstrumentEnable(25));
        PaymentVariables.SetSongEnable(4);
        // Running the first-run setup again keeps a song enabled since then, so it does not reset
        // the owned songs.
        PaymentVariables.InitPlayerPrefs();
        Assert.True(PaymentVariables.IsSongEnable(4));
    }

    [Fact]
    public void TheBankListsAll128ProgramsKeyedFromOne()
    {
        var instruments = new InstrumentInitializer().getAllInstrumentModels();
        // The keys run from 1 to 128, while each model's id is one lower: key 25 holds id 24.
        Assert.Equal(Enumerable.Range(1, 128), instruments.Keys.OrderBy(k => k));
        Assert.Equal("Acoustic Grand Piano", instruments[1].name);
        Assert.Equal(24, instruments[25].id);
        Assert.Equal("Gunshot", instruments[128].name);
    }
}
