using UnityEngine;

public class EscapeOnMainMenuPressed : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    // Escape, which is the Android back key, only shows the Exit canvas; this class never
	    // hides it.
	    if(Input.GetKeyDown(KeyCode.Escape))
	    {
	        GameObject.Find("Exit").GetComponent<Canvas>().enabled = true;
	    }
	}
}
