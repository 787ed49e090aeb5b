using UnityEngine;

public class LoadingFirstTime : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    // A missing "Coins" key means there is no profile yet, so one is created; otherwise a
	    // profile valid for any version is upgraded.
	    if(!PlayerPrefs.HasKey("Coins"))
        {
            Profile.InitializeProfile();
        }else if(Profile.IsProfileValidAnyVersion())
        {
            Profile.UpdateProfile();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
