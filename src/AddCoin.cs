using UnityEngine;
using UnityEngine.UI;

public class AddCoin : MonoBehaviour {

	private string _txt;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddCoins() {
		// int.Parse throws on empty, non-numeric or out-of-range text, so nothing is stored.
		int temp = int.Parse (GameObject.Find("Coins Amount").GetComponent<InputField>().text);
		_txt = temp.ToString ();
		Profile.SetCoins (temp);
	}

	void OnGUI() {
		GUI.Label (new Rect (0, 200, 100, 30), PlayerPrefs.GetString ("Car Indeces"));
		// Blank until AddCoins first succeeds.
		GUI.Label (new Rect (0, 0, 100, 30), _txt);
	}
}
