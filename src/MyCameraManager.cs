/*
 * When something enters this trigger, sets the ARPGFollowCameraController startingDistance on Main
 * Camera to CameraHeight and the SmoothFollow Offset to CameraOffset.
 */
using UnityEngine;
using UnityEngine;

public class MyCameraManager : MonoBehaviour {

    public float CameraHeight;
    public float CameraOffset;

    void OnTriggerEnter()
    {
        var camera = GameObject.Find("Main Camera");
        var arpgController = camera.GetComponent<ARPGFollowCameraController>();
        var followCamera = camera.GetComponent<SmoothFollow>();
        arpgController.startingDistance = CameraHeight;
        followCamera.Offset = CameraOffset;
    }
}
