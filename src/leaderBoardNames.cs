using UnityEngine;
using UnityEngine.UI;

public class leaderBoardNames : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Text t = this.GetComponent<Text> ();
		if (t != null)
		{
			// Copied every frame, so the label follows changes to TopPlayersStr.
			t.text = GameObject.Find ("ScoreBoard").GetComponent<leaderboard> ().TopPlayersStr;
		}
	}
}
