/*
 * Builds a list of recording buttons from a dictionary keyed 0 to Count−1 and tracks which
 * recording is chosen. The first row starts highlighted in black. Clicking a row stores that
 * recording's model id in CurrentRecordingId and recolours every recording button, turning black
 * the one whose label matches the chosen name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class RecordingsModel
{
  public int id;
  public string name;
}

public class CreateScrollRecordings : MonoBehaviour
{	
	public GameObject recordingsButton;
	public Transform contentPanel;
	private int _currentRecordingId;
	/// <summary>
	/// Set by ChooseRecording to the chosen model's id, not to its dictionary key.
	/// </summary>
	public int CurrentRecordingId{
		get { return _currentRecordingId; }
		set { _currentRecordingId = value; }
	}
	private Dictionary<int, RecordingsModel> recordingsViewList;
	private ScrollRect _rect;
	private AudioSource clickSoundSource;

	/// <summary>
	/// Reads the dictionary stored by FillButtonList, so FillButtonList must run first.
	/// </summary>
	public bool IsListEmpty(){
		if(recordingsViewList.Count == 0)
			return true;
		return false;
	}

	public void Awake()
	{
	  clickSoundSource = gameObject.AddComponent <AudioSource>();
	  clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
	}  

	public void FillButtonList(Dictionary<int, RecordingsModel> recordings, ScrollRect rect)
	{
	  recordingsViewList = recordings;
	  _rect = rect; 

	  GenerateButtons();
	}

	private void GenerateButtons()
	{
	  GameObject[] recordingButtons = GameObject.FindGameObjectsWithTag("recording-button"); 
	  foreach(GameObject item in recordingButtons)
	  {
	  	Destroy(item.gameObject);
	  }
    
	  // Rows are read by keys 0 to Count−1, so the keys must be contiguous from 0.
	  for(int i = 0; i < recordingsViewList.Count; i++)
	  {
	  	GameObject newButton = Instantiate(recordingsButton) as GameObject;
		RecordingButton button = newButton.GetComponent<RecordingButton>();
		
		button.nameLabel.text = recordingsViewList[i].name;
		// The key is passed as a byte, so a key of 256 would reach ChooseRecording as 0.
		AddListener(button.button, (byte)i);
		newButton.transform.SetParent(contentPanel, false);

		newButton.tag = "recording-button";
		// Only the colour marks the first row as selected; CurrentRecordingId is not changed here.
		if (i == 0)
		{
			button.GetComponent<Image>().color = Color.black;
		}
	  }
	}

	private void AddListener(Button button, byte id)
	{
	  button.onClick.AddListener( () => { 
	    ChooseRecording(id);         
	  });
	}

	private void ChooseRecording(byte recordingId) {
		clickSoundSource.Play();
		// Scans all entries for the clicked key, then resets every button to the default colour
		// before marking the match.
		foreach (KeyValuePair<int, RecordingsModel> entry in recordingsViewList) {
			if(entry.Key == recordingId)
			{
				_currentRecordingId = entry.Value.id;

				RecordingButton[] buttons = FindObjectsOfType<RecordingButton>();
				
				foreach(RecordingButton button in buttons)
				{
					Color grayBlue;
					ColorUtility.TryParseHtmlString ("#103456FF", out grayBlue);
					button.GetComponent<Image>().color = grayBlue;
					// Matching is by the button's label text, so rows sharing a name are all
					// turned black.
					if (button.GetComponentInChildren<Text>().text.Equals(entry.Value.name))
					{
						button.GetComponent<Image>().color = Color.black;
					}
				}
			}
		}
	}
}
