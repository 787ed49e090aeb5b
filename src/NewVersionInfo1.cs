using UnityEngine;

public class NewVersionInfo1 : MonoBehaviour {

	int info_version_displayed;
	public int InfoVersionNumber = 1; //PUT THE NUMBER HERE FOR EACH NEW INFO PANEL

	// Use this for initialization
	void Awake () 
	{
		info_version_displayed = PlayerPrefs.GetInt ("infoDisplayVrsionNumber", 0);
		// A stored number below InfoVersionNumber shows the panel once and records it, so raising
		// InfoVersionNumber shows it again.
		if (info_version_displayed < InfoVersionNumber)
		{
			//SHOW PANEL
			PlayerPrefs.SetInt("infoDisplayVrsionNumber",InfoVersionNumber);
		}
		else //HIDE PANEL
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
