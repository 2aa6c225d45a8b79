/*
 * Awake runs when Instance adds the component, so the persistent copies are current before any
 * read. GetAllSongs parses each file into one SongModel. The other methods reread the full list
 * and write it back by position.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// A singleton that copies the bundled song text files into persistent storage once, or again when
/// the bundled copy is newer, and reads and writes the persistent copies named by the original list
/// of FileInfo entries.
/// </summary>
public class SongDatabaseUpdated : MonoBehaviour, ISongSource {

	FileInfo[] filesInformations;
	private static SongDatabaseUpdated INSTANCE;

	void Awake(){
		//copy song databases from Assets to Application.persistentDataPath

		// open directory in which songs databases are placed
		DirectoryInfo directory = new DirectoryInfo(Path.Combine(Application.streamingAssetsPath, "songs"));
		filesInformations = directory.GetFiles ("*.txt");

		foreach (FileInfo file in filesInformations) {
			// A copy is refreshed when it is missing or when the bundled file has a later UTC
			// write time.
			string destPath = Path.Combine (Application.persistentDataPath + "/songs/", file.Name);
			string sourcePath = Path.Combine (Application.streamingAssetsPath + "/songs/", file.Name);
			if (!File.Exists (destPath) || File.GetLastWriteTimeUtc(sourcePath) > File.GetLastWriteTimeUtc(destPath)) {
				// A path containing "://" is fetched with WWW and waited on in a busy loop, and a
				// failed download leaves the old copy.
				if(sourcePath.Contains("://")){
					WWW loadFile = new WWW( sourcePath );
					while( !loadFile.isDone );

					if( string.IsNullOrEmpty( loadFile.error ) ){
						File.WriteAllBytes( destPath, loadFile.bytes );	
					}
				}
				else{

					// File.Exists is false for a directory, so this runs each time;
					// CreateDirectory does nothing when the folder already exists.
					if (!File.Exists (Application.persistentDataPath + "/songs/")) { // check that directory songs exist
						Directory.CreateDirectory (Application.persistentDataPath + "/songs/");
					}
					if (File.Exists (sourcePath)) { // check that database exist
						File.Copy (sourcePath, destPath, true);
					} else {
						Debug.Log("ERROR: the file DB named " + file.Name + " doesn't exist in the StreamingAssets Folder, please copy it there.");
					}
				}
			}
		}
	}

	public static SongDatabaseUpdated Instance()
	{
		if (INSTANCE == null)
		{
			GameObject gameObject = new GameObject ();
			INSTANCE = gameObject.AddComponent<SongDatabaseUpdated> ();
			// Keeps the loader and its file list across scene loads.
			DontDestroyOnLoad(INSTANCE);
		}
		return INSTANCE;
	}

	public List<SongModel> GetAllSongs()
	{
		List<SongModel> list = new List<SongModel>();
		foreach( FileInfo file in filesInformations )
		{
			StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath + "/songs/", file.Name)); 
			string value = reader.ReadToEnd();
			reader.Close();
			// Each file holds ten period-separated fields: id, owner id, author, name, stars,
			// percentage, category, price, tempo and notes. A period inside any field shifts or
			// cuts the fields after it.
			string[] fields = value.Split('.');
			SongModel song = new SongModel(int.Parse(fields[0]), int.Parse(fields[1]), fields[2], fields[3]);
			song.Stars = int.Parse (fields [4]);
			song.Percentage = int.Parse (fields [5]);
			song.Category = int.Parse (fields [6]);
			song.Price=int.Parse (fields [7]);
			song.Tempo=int.Parse (fields [8]);
			song.Notes=fields[9];
			list.Add (song);
		}
		return list;
	}

	public void SaveAllSongs(List<SongModel> songs)
	{
		StreamWriter streamWriter;
		for(int i=0;i<songs.Count;i++){
			// Song i is written to the i-th file found in Awake, so the list must keep the order
			// GetAllSongs returned.
			streamWriter = new StreamWriter(Path.Combine(Application.persistentDataPath + "/songs/", filesInformations[i].Name));
			StringBuilder sb = new StringBuilder ();
			sb.Append (songs [i].Id + ".");
			sb.Append (songs [i].OwnerId + ".");
			sb.Append (songs [i].Author + ".");
			sb.Append (songs [i].Name + ".");
			sb.Append (songs [i].Stars + ".");
			sb.Append (songs [i].Percentage + ".");
			sb.Append (songs [i].Category + ".");
			sb.Append (songs [i].Price + ".");
			sb.Append (songs [i].Tempo + ".");
			sb.Append (songs [i].Notes);

			streamWriter.Write(sb.ToString());
			streamWriter.Close();
		}
	}


	public SongModel GetSongById(int id)
	{
		// Reads and parses every file on each call, and returns null when no song has the id.
		List<SongModel> songs = GetAllSongs();
		foreach (SongModel song in songs)
		{
			if (song.Id == id)
			{
				return song;
			}
		}
		return null;
	}

	public void AddOrReplaceSong(SongModel song)
	{
		List<SongModel> songs = GetAllSongs();
		// Only an entry with the same Id is replaced; an unknown Id changes nothing, though every
		// file is still rewritten.
		for (int i = 0; i < songs.Count; i++)
		{
			if (songs[i].Id == song.Id)
			{
                songs[i] = song;
			}
		}
		SaveAllSongs (songs);
	}

    public void RemoveSongById(int id)
    {
    }
}
