/*
 * Serializable data for one song. Id, owner id, author and name are fixed by the constructor,
 * while price, tempo, category, notes, percentage and stars are set afterwards, as GetAllSongs
 * does.
 */
using UnityEngine;

[System.Serializable]
public class SongModel
{
    private int _id;
    private int _price;
    private int _ownerId;
    private int _tempo;
    private int _category;
    /// <summary>
    /// The empty default is replaced by whatever the constructor receives.
    /// </summary>
    private string _name = string.Empty;
    private string _author = string.Empty;
    /// <summary>
    /// Stays null until Notes is assigned; PlaySong parses this string into note rectangles.
    /// </summary>
    private string _notes;
	private int _percentage;
	private int _stars;

    public SongModel(int id, int ownerId, string author, string name)
    {
        _ownerId = ownerId;
        _id = id;
        _author = author;
        _name = name;
    }

    public int Id
    {
        get { return _id; }
    }

    public int Price
    {
        get { return _price; }
        set { _price = value; }
    }

    public int OwnerId
    {
        get { return _ownerId; }
    }

    public int Tempo
    {
        get { return _tempo; }
        set { _tempo = value; }
    }

    public string Name
    {
        get { return _name; }
    }

    public string Author
    {
        get { return _author; }
    }

    public int Category
    {
        get { return _category; }
        set { _category = value; }
    }

    public string Notes
    {
        get { return _notes; }
        set { _notes = value; }
    }

	public int Percentage {
		get {
			return _percentage;
		}
		set {
			_percentage = value;
		}
	}

	public int Stars {
		get {
			return _stars;
		}
		set {
			_stars = value;
		}
	}
}
