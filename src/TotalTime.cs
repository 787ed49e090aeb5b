using UnityEngine;
using MyGamePlayNameSpace;

public class TotalTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		var g = GameObject.Find ("Game").GetComponent<MyGame> ().Game;
		// ".###" gives up to three decimals with no leading zero: 0.5 shows ".5", 12.3456 shows
		// "12.346".
		this.GetComponent<UnityEngine.UI.Text> ().text = g.GameTime.ToString(".###");
	}
}
