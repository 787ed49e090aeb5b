using UnityEngine;

/// <summary>
/// Keeps the car's CarControllerV2 in step with Settings. Control mode and volume are applied at
/// start and on each settings change, and driving is enabled only while the game is in the Started
/// mode.
/// </summary>
public class CarControlInitializations : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Settings.OnSettingsChanged += SetSettings;
		SetSettings ();
	}
	void Update(){
		// Checked every frame, so control switches off as soon as the game leaves Started.
		if (GameObject.Find ("Game").GetComponent<MyGame> ().Game.Started == MyGamePlayNameSpace.MyGamePlay.StartedModes.Started)
			GetComponent<CarControllerV2> ().canControl = true;
		else
			GetComponent<CarControllerV2> ().canControl = false;
	}
	void OnDestroy(){
		Settings.OnSettingsChanged -= SetSettings;
	}
	void SetSettings()
	{
		var settingMode = Settings.GetControlMode();
		var car = GetComponent<CarControllerV2>();
		// A static field, so this volume applies to every CarControllerV2.
		CarControllerV2.MyVolumeController = Settings.GetSoundVolume ();
		switch (settingMode)
		{
		   // Touch mode clears both steering flags, leaving neither tilt nor wheel steering.
		   case Settings.ControlModes.TouchMode:
			 car.steeringWheelControl = false;
			 car.useAccelerometerForSteer= false;
			 break;

		case Settings.ControlModes.RotationMode:
			car.useAccelerometerForSteer = true;
			car.steeringWheelControl = false;
			break;

		case Settings.ControlModes.WheelMode:
			car.useAccelerometerForSteer = false;
			 car.steeringWheelControl = true;
										break;
		}
	}
}
