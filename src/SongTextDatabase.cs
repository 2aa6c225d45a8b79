/*
 * Stores songs in one text file in persistent storage, seeded from StreamingAssets, and serves it
 * through a lazily created singleton that survives scene loads. Every query and change reads the
 * whole file again, and every change rewrites it completely, so no song data is cached between
 * calls. Records are separated by ';' and hold ten '.'-separated fields in a fixed order shared by
 * the reader and the writer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;


/*
 * Only important method for player are GetAllSongs and GetSongById
 * 
 * */
public class SongTextDatabase : MonoBehaviour, ISongSource
{
    static SongTextDatabase db;
    string fileName = "database";
    /// <summary>
    /// Runs when the component wakes: copies the bundled database into persistent storage when no
    /// copy exists there yet or the bundled file was written more recently, so a newer bundled file
    /// overwrites the stored scores.
    /// </summary>
    void Awake()
    {
        string filepath = Path.Combine(Application.persistentDataPath, fileName + ".txt");
        string streamingFilepath = (Path.Combine(Application.streamingAssetsPath, fileName + ".txt"));
        if ((!(File.Exists(filepath)) || (File.GetLastWriteTimeUtc(streamingFilepath) > File.GetLastWriteTimeUtc(filepath))))
        {
            if (streamingFilepath.Contains("://"))
            {
                WWW www = new WWW(streamingFilepath);
                // Busy-waits until the download finishes; Awake blocks until then.
                while (!www.isDone) { }
                // On a download error nothing is written, so any earlier persistent copy stays in
                // place.
                if (String.IsNullOrEmpty(www.error))
                    File.WriteAllBytes(filepath, www.bytes);
            }

            else if (File.Exists(streamingFilepath))
                File.Copy(streamingFilepath, filepath, true);
            else
                Debug.Log("ERROR: the file DB named " + fileName + " doesn't exist in the StreamingAssets Folder, please copy it there.");
        }
        
    }

    /// <summary>
    /// Returns instance of database
    /// </summary>

    public static SongTextDatabase Instance()
    {
        if (db == null)
        {
            GameObject go = new GameObject();
            db = go.AddComponent<SongTextDatabase>();
            // AddComponent runs Awake at once, so the first Instance call also performs the file
            // copy.
            DontDestroyOnLoad(db);
        }
        return db;
    }


    /// <summary>
    /// Returns instances of all songs in database
    /// </summary>
    public List<SongModel> GetAllSongs()
    {
        List<SongModel> allsongs = LoadAllFromDB();



        List<SongModel> sortedSongs = new List<SongModel>();



        // Category must be 0 to 3 to index this array. Songs are grouped by category, each group
        // is reversed, and the groups are joined in category order: file order A(1), B(0), C(1)
        // gives B, C, A.
        List<SongModel>[] categorySongList = new List<SongModel>[4];
        foreach (SongModel song in allsongs)
        {
            if (categorySongList[song.Category] == null)
                categorySongList[song.Category] = new List<SongModel>();
            categorySongList[song.Category].Add(song);
        }
        foreach (List<SongModel> categorySongs in categorySongList)
        {
            if (categorySongs == null)
                continue;
            categorySongs.Reverse();
            sortedSongs.AddRange(categorySongs);
        }
        return sortedSongs;
    }

    /// <summary>
    /// Gets song by id
    /// </summary>
    public SongModel GetSongById(int id)
    {
        List<SongModel> allsongs = LoadAllFromDB();
        foreach (SongModel song in allsongs)
        {
            if (song.Id == id)
                return song;
        }
        // Null when no record has this id.
        return null;
    }

    public void AddOrReplaceSong(SongModel song)
    {
        List<SongModel> songs = LoadAllFromDB();
        // Looping backward lets RemoveAt drop every duplicate without skipping the element that
        // shifts into the freed index.
        for (int i = songs.Count - 1; i >= 0; i--)
        {
            if (songs[i].Id == song.Id)
                songs.RemoveAt(i);
        }
        // The new record goes at the end of the file, so GetAllSongs lists it first within its
        // category.
        songs.Add(song);
        SaveAllSongs(songs);

    }

    public void RemoveSongById(int id)
    {
        List<SongModel> songs = LoadAllFromDB();
        for (int i = songs.Count - 1; i >= 0; i--)
        {
            if (songs[i].Id == id)
                songs.RemoveAt(i);
        }
        SaveAllSongs(songs);
    }

    private List<SongModel> LoadAllFromDB()
    {
        List<SongModel> songs = new List<SongModel>();

        StreamReader fileReader = new StreamReader(Application.persistentDataPath + "/"
            + fileName + ".txt");
        string txt = fileReader.ReadToEnd();
        fileReader.Close();
        // An empty file yields no record.
        string[] songTexts = txt.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string songText in songTexts)
        {
            // Author, name and notes must not contain '.' or ';', or the fields shift. The newline
            // written after each ';' stays at the start of the next record and is accepted by
            // Int32.Parse as leading white space.
            string[] fields = songText.Split('.');
            SongModel song = new SongModel(
                Int32.Parse(fields[0]), //id
                Int32.Parse(fields[1]), //ownerId
                fields[2],//author
                fields[3]);//name
            // Stars, percentage, category, price and tempo must be integers, or Parse throws and
            // no song loads.
            song.Stars = Int32.Parse(fields[4]);
            song.Percentage = Int32.Parse(fields[5]);
            song.Category = Int32.Parse(fields[6]);
            song.Price = Int32.Parse(fields[7]);
            song.Tempo = Int32.Parse(fields[8]);
            song.Notes = fields[9];
            songs.Add(song);
        }
        return songs;
    }

    public void SaveAllSongs(List<SongModel> songs)
    {
        // Passing false truncates the file, so the whole list replaces the stored songs.
        StreamWriter fileWriter = new StreamWriter(Application.persistentDataPath + "/"
            + fileName + ".txt", false);
        for (int i = 0; i < songs.Count; i++)
        {
            var content = new StringBuilder();
            content.Append(songs[i].Id + ".");
            content.Append(songs[i].OwnerId + ".");
            content.Append(songs[i].Author + ".");
            content.Append(songs[i].Name + ".");
            content.Append(songs[i].Stars + ".");
            content.Append(songs[i].Percentage + ".");
            content.Append(songs[i].Category + ".");
            content.Append(songs[i].Price + ".");
            content.Append(songs[i].Tempo + ".");
            content.Append(songs[i].Notes);

            // Records are joined by ';' plus a newline, with none after the last.
            if (i != songs.Count - 1)
                content.Append(";\n");
            fileWriter.Write(content.ToString());
        }
        fileWriter.Close();
    }
}
