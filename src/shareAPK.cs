using UnityEngine;

public class shareAPK : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void shareApplication()
	{

		AndroidPlugins.shareApplication ();
		// The count goes up once the call returns; nothing here checks that the share was
		// completed.
		Profile.SharedGameCount++;
		}

	public void shareText(string text)
	{
		AndroidPlugins.shareText (text);
		Profile.SharedTextCount++;
	}
}
