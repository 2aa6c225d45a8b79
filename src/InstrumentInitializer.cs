/*
 * Reads the instrument list from a text resource and passes it, together with the ScrollView's
 * ScrollRect, to CreateScrollInstruments.FillButtonList for the given part.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class InstrumentInitializer : MonoBehaviour {

	List<InstrumentsModel> instruments;
	CreateScrollInstruments creator;
	
	void Start() {
		Initialize();
	}
	
	public void Initialize(int part = 0) {
		creator = GameObject.Find("ScrollView").GetComponent<CreateScrollInstruments>();
		
		ScrollRect scrollRect = GameObject.Find ("ScrollView").GetComponent<ScrollRect>();
		
		creator.FillButtonList(getAllInstrumentModels(), scrollRect, part);

		// Moves the scroll back to its left edge after each refill.
		scrollRect.horizontalNormalizedPosition = 0;
		}
	
	public Dictionary<int, InstrumentsModel> getAllInstrumentModels() {
		TextAsset bank = Resources.Load ("GM Bank/gm.txt") as TextAsset;
		string text = Encoding.ASCII.GetString (bank.bytes);
		string[] lines = text.Split('\n');
		Dictionary<int,InstrumentsModel> result = new Dictionary<int, InstrumentsModel> ();
		// The first line is skipped. Each later line needs a third '/' field holding an integer,
		// or parsing throws. "A/B/25" becomes name A and id 25, keyed by its index.
		for(int i = 1 ; i < lines.Length ; i++) {
			string[] fields = lines[i].Split('/');
			InstrumentsModel model = new InstrumentsModel();
			model.id = Int32.Parse(fields[2]);
			model.name = fields[0];
			result.Add(i, model);
			}
				
		return result;
		}
	}
