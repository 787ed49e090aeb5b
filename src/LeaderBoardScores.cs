using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardScores : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Text textList = GetComponent<Text>();

        if (textList != null)
        {
            // Copies the ScoreBoard's TopScores every frame; if this object has no Text component,
            // the copy is skipped.
            textList.text = GameObject.Find("ScoreBoard").GetComponent<leaderboard>().TopScores;
        }
	}
}
