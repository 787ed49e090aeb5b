/*
 * Pauses and resumes the game on Escape, but only once the game has started and while the settings
 * canvas is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (GameObject.Find ("Settings").GetComponent<Canvas>().enabled)
			return;

	    if(Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("Game").GetComponent<MyGame>().Game.Started == MyGamePlayNameSpace.MyGamePlay.StartedModes.Started)
	    {
			Pause_Resume();
	    }
	}

	public void Pause_Resume ()
	{
		GameObject.Find("ProfleName").GetComponent<Text>().text = Profile.GetProfileName();

		// Flips timeScale between 1 and 0, so the game is paused when it is 0. A timeScale of 0.5
		// would stay at 0.5.
		Time.timeScale = 1.0f - Time.timeScale;
		GetComponent<Canvas>().enabled = !GetComponent<Canvas>().enabled;
		// Each sound is flipped from its current state, so pause and resume stay paired only if
		// nothing else toggles these sources.
		if (GameObject.Find ("EngineSound") != null)
		{
			GameObject.Find("EngineSound").GetComponent<AudioSource> ().enabled = !GameObject.Find("EngineSound").GetComponent<AudioSource>().enabled;
		}
		
		if (GameObject.Find ("SkidSound") != null)
		{
			GameObject.Find("SkidSound").GetComponent<AudioSource> ().enabled = !GameObject.Find("SkidSound").GetComponent<AudioSource>().enabled;
		}
		
		if (GameObject.Find ("CrashSound") != null)
		{
			GameObject.Find("CrashSound").GetComponent<AudioSource> ().enabled = !GameObject.Find("CrashSound").GetComponent<AudioSource>().enabled;
		}
	}
}
