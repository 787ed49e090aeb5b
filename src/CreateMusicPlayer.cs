/*
 * Shows or hides the "Music Player" canvas and unmutes or mutes "Musics" according to
 * MusicPlayAllowed.
 */
using UnityEngine;

public class CreateMusicPlayer : MonoBehaviour {

	public bool MusicPlayAllowed = true;
	// Use this for initialization
	void Start () {
		
		// Both objects must exist under these names, or Start throws.
		GameObject canvasToDestroy = GameObject.Find("Music Player");
		GameObject music = GameObject.Find ("Musics");
		if (MusicPlayAllowed)
		{
			canvasToDestroy.GetComponent<Canvas>().enabled = false;
			canvasToDestroy.GetComponent<Canvas>().enabled = true;
			music.SendMessage("MuteOff");
		}
		else
		{
			canvasToDestroy.GetComponent<Canvas>().enabled = false;
			music.SendMessage("MuteOn");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
