using UnityEngine;
using UnityEngine.UI;

public class CoinsCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Refresh once so the label shows the stored count before any profile change fires.
		RefreshCoinsCount ();
		Profile.OnProfileChanged += RefreshCoinsCount;
	}

	void OnDestroy ()
	{
		// Unsubscribe so the static event never calls back into a destroyed label.
		Profile.OnProfileChanged -= RefreshCoinsCount;
	}

	public void RefreshCoinsCount ()
	{
		GetComponent<Text> ().text = Profile.GetCoins ().ToString ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
