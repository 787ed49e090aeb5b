/*
 * Keeps music volume, sound volume and control mode in PlayerPrefs. Start copies the stored values
 * into the scrollbars and toggles, and SetSettings reads the controls back, stores them and raises
 * OnSettingsChanged. Both expect the named objects to exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Settings : MonoBehaviour
{
	/// <summary>
	/// Stored as its integer value (0, 1, 2), so reordering members changes what saved settings
	/// mean.
	/// </summary>
	public enum ControlModes
	{
        TouchMode,
        RotationMode,
        WheelMode
    }

	public static event Action OnSettingsChanged;

	void Start ()
	{
		GameObject.Find ("MusicBar").GetComponent<Scrollbar> ().value = GetMusicVolume ();
		GameObject.Find ("SoundBar").GetComponent<Scrollbar> ().value = GetSoundVolume ();

		// Only the toggle for the stored mode is switched on; the others keep their scene state.
		// An unknown stored number matches no case.
		switch (GetControlMode()) {
		case Settings.ControlModes.TouchMode:
			GameObject.Find ("touch").GetComponent<Toggle> ().isOn = true;
			break;
		case Settings.ControlModes.RotationMode:
			GameObject.Find ("rotation").GetComponent<Toggle> ().isOn = true;
			break;
		case Settings.ControlModes.WheelMode:
			GameObject.Find ("wheel").GetComponent<Toggle> ().isOn = true;
			break;
		}
	}

	public static float GetSoundVolume ()
	{
		// Volumes default to 1 when never saved.
		return PlayerPrefs.GetFloat ("Sound Vol", 1f);
	}

	public static float GetMusicVolume ()
	{
		return PlayerPrefs.GetFloat ("Music Vol", 1f);
	}

	public static void SetMusicVolume (float volume)
	{
		PlayerPrefs.SetFloat ("Music Vol", volume);
	}

	public static void SetSoundVolume (float volume)
	{
		PlayerPrefs.SetFloat ("Sound Vol", volume);
	}

	public static ControlModes GetControlMode ()
	{
		// The default 1 selects RotationMode. The stored integer is cast without a range check.
		return (ControlModes)PlayerPrefs.GetInt ("Control Mode",1);
	}
    
	public static void SetControlMode (ControlModes mode)
	{
		PlayerPrefs.SetInt ("Control Mode", (int)mode);
	}

	/// <summary>
	/// Toggles are checked in order and the last one on wins: if touch and wheel are both on,
	/// WheelMode is stored. With none on, the mode stays unchanged.
	/// </summary>
	public void SetSettings ()
	{
		SetMusicVolume (GameObject.Find ("MusicBar").GetComponent<Scrollbar> ().value);
		SetSoundVolume (GameObject.Find ("SoundBar").GetComponent<Scrollbar> ().value);
		if (GameObject.Find ("touch").GetComponent<Toggle> ().isOn)
			SetControlMode (ControlModes.TouchMode);
		if (GameObject.Find ("rotation").GetComponent<Toggle> ().isOn)
			SetControlMode (ControlModes.RotationMode);
		if (GameObject.Find ("wheel").GetComponent<Toggle> ().isOn)
			SetControlMode (ControlModes.WheelMode);
		// Raised only after all values are stored, so listeners read the new settings.
		if(Settings.OnSettingsChanged != null)
			Settings.OnSettingsChanged();
	}
}
