/*
 * Builds the list of saved recordings: it scans the records folder in persistent storage for .txt
 * files, turns each into a model keyed by its position, and hands them with the ScrollRect to
 * CreateScrollRecordings, which also gets the first recording as the current one. Initialize can
 * run again to rebuild the list after a change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using Assets;

/// <summary>
/// Initializes scroll list of song buttons.
/// </summary>
public class RecordingsInitializer : MonoBehaviour
{
	private List<RecordingsModel> recordings;
	private CreateScrollRecordings creator;
	
	private string filepath;
	private DirectoryInfo directory;
	private FileInfo[] fileInformations;

    void Awake()
    {
        Initialize();
    }
	
	/// <summary>
	/// Initialize this instance.
	/// Fills scroll list with buttons (this list is castable - drag up / down between buttons)
	/// </summary>
	public void Initialize(int part = 0){
		creator = GameObject.Find("ScrollView").GetComponent<CreateScrollRecordings>();
		ScrollRect scrollRect = GameObject.Find("ScrollView").GetComponent<ScrollRect>();
        creator.FillButtonList(getAllRecordingsModels(), scrollRect);
        scrollRect.verticalNormalizedPosition = 1f;
	}


    /// <summary>
    /// Gets all recordings models.
    /// </summary>
    public Dictionary<int, RecordingsModel> getAllRecordingsModels()
    {
        
		filepath = Application.persistentDataPath + "/records/";
        Dictionary<int, RecordingsModel> models = new Dictionary<int, RecordingsModel>();

        // With no folder or no .txt files the dictionary stays empty and CurrentRecordingId is
        // left unchanged.
        if (!Directory.Exists(filepath))
        {
            NoFiles();
            return models;
        }

        directory = new DirectoryInfo(filepath);
        fileInformations = directory.GetFiles("*.txt");

        if(fileInformations.Length == 0){
            NoFiles();
            return models;
		}


        int position = 0;
        foreach (FileInfo file in fileInformations)
        {
            RecordingsModel model = new RecordingsModel();
            // Drops the four-character extension and skips the first six characters, so
            // record1000.txt gives the name record1000 and the id 1000. Parse throws if that
            // remainder is not a whole number.
            model.name = file.Name.Remove(file.Name.Length - 4);
			model.id = Int32.Parse(model.name.Substring(6));
			models.Add(position++, model);

        }

		CreateScrollRecordings recordingsList = GameObject.Find ("ScrollView").GetComponent<CreateScrollRecordings>();
		// Key 0 is the first file GetFiles returned, and it becomes the selected recording.
		recordingsList.CurrentRecordingId = models[0].id;

        return models;
    }

	void NoFiles(){
		
	}
}
