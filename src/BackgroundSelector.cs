/*
 * Drives a background picker that restores the stored choice from PlayerPrefs, where -1 means
 * random. It moves a shared border object under the chosen image and writes each change back under
 * ApplicationGlobals.SELECTED_BACKGROUND. Start has to run before OnApply can select anything,
 * because Start fills the Image cache that OnApply checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundSelector : MonoBehaviour {

	public GameObject[] BackgroundObjects;
	private Image[] Backgrounds;
	public GameObject Border;

	private int SelectedBackground;
	private bool IsRandom;

	// Use this for initialization
	void Start () {
		GameObject.FindGameObjectWithTag("main-panel").GetComponent<Animator>().SetTrigger("MenuSlideIn");
		Backgrounds = new Image[BackgroundObjects.Length];

		for (int i = 0; i < BackgroundObjects.Length; i++)
		{
			Backgrounds[i] = BackgroundObjects[i].GetComponent<Image>();
		}

		// A missing key is read as -1, so a first launch starts in random mode and places no
		// border.
		SelectedBackground = PlayerPrefs.HasKey(ApplicationGlobals.SELECTED_BACKGROUND) ? 
			PlayerPrefs.GetInt(ApplicationGlobals.SELECTED_BACKGROUND) : -1;

		IsRandom = SelectedBackground < 0;
		if (!IsRandom) MoveBorder (SelectedBackground);

		FindObjectOfType<Toggle>().isOn = IsRandom;
	}

	public void SetIsRandomFlag(bool value)
	{
		IsRandom = value;
		
		// Leaving random mode always selects background 0.
		if (IsRandom) SelectedBackground = -1;
		else {
			SelectedBackground = 0;
			MoveBorder (SelectedBackground);
		}
		
		Border.SetActive (!IsRandom);
		
		PlayerPrefs.SetInt(ApplicationGlobals.SELECTED_BACKGROUND, SelectedBackground);
	}
	
	private void MoveBorder(int index)
	{
		// Reparenting puts the border inside the chosen image's hierarchy, and zeroing only the
		// vertical offsets keeps its horizontal offsets as they were.
		Border.transform.parent = Backgrounds[index].gameObject.transform;
		
		RectTransform borderTransform = Border.GetComponent<RectTransform>();
		borderTransform.offsetMax = new Vector2(borderTransform.offsetMax.x,0);
		borderTransform.offsetMin = new Vector2(borderTransform.offsetMin.x,0);
	}

	public void OnApply(int index)
	{
		// An index past the end of the cache changes nothing, but the current selection is still
		// saved.
		if (Backgrounds != null && Backgrounds.Length > index)
		{
			IsRandom = false;
			FindObjectOfType<Toggle>().isOn = IsRandom;

			SelectedBackground = index;
			MoveBorder (SelectedBackground);
		}
		
		PlayerPrefs.SetInt(ApplicationGlobals.SELECTED_BACKGROUND, SelectedBackground);	
	}

	public void FadeIn(GameObject obj)
	{
		for (int i = 0; i < obj.GetComponentsInChildren<Image>().Length; i++) {
			obj.GetComponentsInChildren<Image>()[i].color = Color.white;
		}
	}		

	public void FadeOut(GameObject obj)
	{
		for (int i = 0; i < obj.GetComponentsInChildren<Image>().Length; i++) {
			Color c = Color.white;
			
			// Every child Image gets the colour (0.75, 0.75, 0.75) with full alpha, which is
			// dimmer than the white that FadeIn sets.
			c.r -= 0.25f;
			c.g -= 0.25f;
			c.b -= 0.25f;
			
			obj.GetComponentsInChildren<Image>()[i].color = c;
		}
	}
	
	public void LoadScene(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
