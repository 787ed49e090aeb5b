/*
 * Uses the PlayerPrefs key Guide as a flag: once UnloadGuide stores 1, every later Start of this
 * component loads MusicPlayerLayer at once.
 */
using UnityEngine;

public class Guide : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if(GuideLoaded())
        {
            Application.LoadLevel("MusicPlayerLayer");
        }
	}
	
	void Update () {
	
	}

    public static bool GuideLoaded()
    {
        return PlayerPrefs.GetInt("Guide",0) == 1;    
    }

    public static void UnloadGuide()
    {
        PlayerPrefs.SetInt("Guide", 1);
    }
}
