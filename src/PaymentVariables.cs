/*
 * Keeps the player's song ownership, cash and instrument unlocks in PlayerPrefs, under keys built
 * from a prefix plus an id. InitPlayerPrefs seeds only the keys that are still missing, so earlier
 * purchases survive. Nearly every accessor calls it first so the defaults exist before any read. A
 * key counts as unlocked only when its value is exactly 1, and entries seeded as locked hold -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaymentVariables : MonoBehaviour {
	static string songIdPrefix="song";
	static string instrumentIdPrefix="instrument";
	static string cashId="cash";

	/// <summary>
	/// Reads every song on each call. With 12 instruments, 12 / 5 = 2, so instruments 0 and 1 start
	/// unlocked and 2 through 11 start locked.
	/// </summary>
	public static void InitPlayerPrefs(){
		ISongSource db = SongTextDatabase.Instance ();
		List<SongModel> Songs = db.GetAllSongs();

		for (int i = 0; i < Songs.Count; i++) {
			if (!PlayerPrefs.HasKey(songIdPrefix+Songs[i].Id.ToString())) {
				// Songs with OwnerId 1 start owned, and any other owner id starts locked.
				if (Songs[i].OwnerId == 1) {
					PlayerPrefs.SetInt (songIdPrefix+Songs[i].Id, 1);
				} else {
					PlayerPrefs.SetInt (songIdPrefix+Songs[i].Id, -1);
				}
			}
		}
		if (!PlayerPrefs.HasKey (cashId)) {
			PlayerPrefs.SetInt (cashId, 200);
		}
		InstrumentInitializer initializer=new InstrumentInitializer();
		int instrumentCount=initializer.getAllInstrumentModels().Count;
		for (int i = 0; i < instrumentCount / 5; i++) {
			if (!PlayerPrefs.HasKey (instrumentIdPrefix + i)) {
				PlayerPrefs.SetInt (instrumentIdPrefix + i,1);
			}
		}
		for (int i = instrumentCount/5; i< instrumentCount; i++) {
			if (!PlayerPrefs.HasKey (instrumentIdPrefix + i)) {
				PlayerPrefs.SetInt (instrumentIdPrefix + i,-1);
			}
		}
	}

	public static List<int> GetPlayerSongs(){
		InitPlayerPrefs ();
		List<int> songIds=new List<int>();
		ISongSource db = SongTextDatabase.Instance ();
		List<SongModel> Songs = db.GetAllSongs();
		for (int i = 0; i < Songs.Count; i++) {
			int ownership=PlayerPrefs.GetInt (songIdPrefix + Songs [i].Id);
			if (ownership == 1) {
				songIds.Add (Songs[i].Id);
			}
		}
		return songIds;
	}

	public static bool IsSongEnable(int songId){
		InitPlayerPrefs ();
		if (PlayerPrefs.GetInt (songIdPrefix + songId) == 1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Writes the key directly without seeding the defaults first.
	/// </summary>
	public static void SetSongEnable(int songId){
		PlayerPrefs.SetInt (songIdPrefix + songId, 1);
	}

	public static int GetPlayersCash(){
		InitPlayerPrefs ();

		return PlayerPrefs.GetInt (cashId);
	}

	/// <summary>
	/// GetPlayersCash seeds too, so a missing cash key is set to 200 before the amount is added.
	/// </summary>
	public static void AddPlayersCash(int amount){
		InitPlayerPrefs ();
		int cash = GetPlayersCash ();
		PlayerPrefs.SetInt (cashId, amount + cash);
	}

	public static void SumtractPlayersCash(int amount){
		InitPlayerPrefs ();
		int cash = GetPlayersCash ();
		PlayerPrefs.SetInt (cashId, cash - amount);
	}

	public static bool IsInstrumentEnable(int instrumentId){
		InitPlayerPrefs ();
		if (PlayerPrefs.GetInt (instrumentIdPrefix + instrumentId) == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static void SetInstrumentEnable(int instrumentId){
		InitPlayerPrefs ();
		PlayerPrefs.SetInt (instrumentIdPrefix + instrumentId, 1);
	}
}
