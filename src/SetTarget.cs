using UnityEngine;

public class SetTarget : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Set every frame, so both camera scripts follow whichever SetTarget ran last.
		GameObject.Find ("Main Camera").GetComponent<ARPGFollowCameraController>().target= this.transform;
		GameObject.Find ("Main Camera").GetComponent<SmoothFollow> ().target = this.transform;
	}
}
