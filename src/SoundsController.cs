/*
 * Applies the saved sound volume to every AudioSource on objects tagged Sounds and to
 * CarControllerV2's shared volume. It does this at start and again whenever Settings raises its
 * change event, and it unsubscribes on destroy.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		CarControllerV2.MyVolumeController = Settings.GetSoundVolume ();
		Settings.OnSettingsChanged += SetVolumes;

		SetVolumes ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		Settings.OnSettingsChanged -= SetVolumes;
	}

	void SetVolumes() {
		var sounds = GameObject.FindGameObjectsWithTag ("Sounds");
		foreach (var sound in sounds) {
			sound.GetComponent<AudioSource>().volume = Settings.GetSoundVolume();
		}

		CarControllerV2.MyVolumeController = Settings.GetSoundVolume ();
	}
}
