using UnityEngine;

public class GA_Send : MonoBehaviour {
	public string ScreenName;
	// Use this for initialization
	void Start () 
	{
		// The instance check is false when the analytics object is missing, so no screen is
		// logged.
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen (ScreenName);
			print ("GA Sent on " + ScreenName);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
