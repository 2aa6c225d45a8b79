using System.Collections.Generic;

/// <summary>
/// A store of songs: SongTextDatabase keeps them in one file, SongDatabaseUpdated in one file each.
/// </summary>
public interface ISongSource
{
    List<SongModel> GetAllSongs();
    SongModel GetSongById(int id);
    void AddOrReplaceSong(SongModel song);
}
