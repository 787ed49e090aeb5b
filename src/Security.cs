/*
 * Detects tampering with the game timer. While the game is started it accumulates frame time, and
 * once more than 10 seconds have built up it checks two things: that GameTime advanced at least
 * that much, and that the last recorded value still matches its SHA-256 token. Once Hacked is set,
 * it stays true.
 */
using UnityEngine;
using MyGamePlayNameSpace;
using System.Text;
using System.Security.Cryptography;

public class Security : MonoBehaviour {
	static string _secretKey = "YOUR_SECRET_KEY";

	// Use this for initialization
	void Start () {
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameStarted()) {
			_deltaTime += Time.deltaTime;
		}

		if (_deltaTime > 10f) {
			Execute ();
		}
	}

	public void Execute() {
		if (_hacked) {
			return;
		}

		var score = GetScore ();
		// For example, a _lastRecord of 20 and a _deltaTime of 10.02 need a score of at least
		// 29.92; a GameTime that restarts at 0 fails here unless Reset was called.
		_hacked = score < _lastRecord + _deltaTime - 0.1f || GetToken(_lastRecord) != _token;
		_lastRecord = score;
		_token = GetToken (score);
		_deltaTime = 0;
	}

	float GetScore() {
		return GameObject.Find ("Game").GetComponent<MyGame> ().Game.GameTime;
	}

	static string GetToken(float f) {
		var s = _secretKey + f.ToString ();
		return Sha256Sum(s);
	}

	static string Sha256Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		SHA256 sha256 = SHA256.Create();
		byte[] hashBytes = sha256.ComputeHash(bytes);
		string hashString = "";
		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(64, '0');
	}

	bool GameStarted() {
		return GameObject.Find ("Game").GetComponent<MyGame> ().Game.Started == MyGamePlay.StartedModes.Started;
	}

	float _lastRecord;
	float _deltaTime;
	bool _hacked; 
	string _token;

	public bool Hacked {
		get { return _hacked; }
	}

	public void Reset() {
		_token = GetToken (0f);
		_lastRecord = 0f;
	}
}
