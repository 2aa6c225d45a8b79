using UnityEngine;
using System.Text;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class InstrumentInitializer : MonoBehaviour {

	List<InstrumentsModel> instruments;
	CreateScrollInstruments creator1;
	
	void Start() {
		Initialize();
	}
	
	/// <summary>
	/// part is passed through to FillButtonList, and the scroll is then reset to its left end.
	/// </summary>
	public void Initialize(int part = 0) {
		creator1 = GameObject.Find("ScrollView").GetComponent<CreateScrollInstruments>();
		
		ScrollRect scrollRect = GameObject.Find ("ScrollView").GetComponent<ScrollRect>();
		
		creator1.FillButtonList(getAllInstrumentModels(), scrollRect, part);

		scrollRect.horizontalNormalizedPosition = 0;
		}
	
	/// <summary>
	/// Line 0 of gm.txt is skipped as a header. Each later line needs at least three '/' fields
	/// with an integer third, or parsing throws. For example, "A/B/7" gives name A and id 7.
	/// </summary>
	public Dictionary<int, InstrumentsModel> getAllInstrumentModels() {
		TextAsset bindata = Resources.Load ("GM Bank/gm.txt") as TextAsset;
		string t = Encoding.ASCII.GetString (bindata.bytes);
		string[] tabela = t.Split('\n');
		Dictionary<int,InstrumentsModel> result = new Dictionary<int, InstrumentsModel> ();
		for(int i = 1 ; i < tabela.Length ; i++) {
			string[] s = tabela[i].Split('/');
			InstrumentsModel m = new InstrumentsModel();
			m.id = Int32.Parse(s[2]);
			m.name = s[0];
			// Keys are line numbers starting at 1, not the parsed ids.
			result.Add(i, m);
			}
				
		return result;
		}
	}
