/*
 * Loads every song once and asks the CreateScrollButtons on the "Songs" object to rebuild its list
 * for the chosen category. The list starts at category 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CategoryController : MonoBehaviour {

    private List<SongModel> songs;
    private int currentCategory;
	private CreateScrollButtons creator;

    void Start () {
		songs = SongTextDatabase.Instance().GetAllSongs();
		creator = GameObject.Find ("Songs").GetComponent<CreateScrollButtons> ();
        creator.FillButtonList(songs, currentCategory);
    }

    /// <summary>
    /// Reuses the song list loaded in Start, so Start must run before this is called.
    /// </summary>
    public void changeCategory(int newCategory) {
        currentCategory = newCategory;
        creator.FillButtonList(songs, currentCategory);
    }
}
