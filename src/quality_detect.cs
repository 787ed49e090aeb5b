/*
 * Sets the quality level on request. Every frame it labels the current level with a fixed string
 * and takes the text color from the matching QTs image.
 */
using UnityEngine;
using UnityEngine.UI;

public class quality_detect : MonoBehaviour {
	public GameObject[] QTs;
	public quality_detect(){
	}
	// Use this for initialization
	void Start () {	
	}
	public void SetQuality(int qt){
		QualitySettings.SetQualityLevel(qt, true);	
	}
	// Update is called once per frame
	void Update () {	
		int qt = QualitySettings.GetQualityLevel();
		string txt = null;
		// Levels above 5 leave txt null, which clears the text.
		switch (qt) {
			case(0):
			txt = "ﺩﻮﺑﺎﻧ";
				break;
			case(1):
			txt = "ﻥﻮﻏﺍﺩ";
				break;
			case(2):
				txt = "ﻩﺩﺎﺳ";
				break;
			case(3):
			txt = "ﯽﻟﻮﻤﻌﻣ";
				break;
			case(4):
				txt = "ﺏﻮﺧ";
				break;
			case(5):
				txt = "ﻪﻛﺮﻌﻣ";
				break;
			}
		gameObject.GetComponent<Text>().text = txt;
		// QTs needs an entry for each quality level in use, or this index is out of range.
		gameObject.GetComponent<Text>().color = QTs[qt].GetComponent<Image>().color;
		}
}
