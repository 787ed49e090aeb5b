/*
 * Switches this object's camera between two modes on the C key. Start gives the same target to the
 * SmoothFollow and MouseOrbit components on this object, so both must be present and target must
 * be set. In Mode2, Update places the camera at the object named CameraSource and aims it at
 * CameraTarget every frame.
 */
using UnityEngine;

public class CamManager : MonoBehaviour {

    private SmoothFollow cameraScript;
    private MouseOrbit orbitScript;

    public enum CameraModes
    {
        /// <summary>
        /// The values are -1 and 1 so that multiplying by -1 flips between them; any other value
        /// would break the toggle.
        /// </summary>
        Mode1 = -1,
        Mode2 = 1
    }

    public CameraModes CameraMode = CameraModes.Mode1;
    public int cameraChangeCount = 0;
    public float dist = 10;

    public GameObject target;

    void Start()
    {
        // Find and assign scripts
        cameraScript = GetComponent<SmoothFollow>();
        orbitScript = GetComponent<MouseOrbit>();

        // Set target
        orbitScript.target = target.transform;
        cameraScript.target = target.transform;
    }

    void Update()
    {
        // Mode change
        if (Input.GetKeyDown(KeyCode.C))
        {
            // Toggle between 1 and -1
            CameraMode = (CameraModes)((int)CameraMode * -1);

            // Change camera scripts
            cameraScript.enabled = !cameraScript.enabled;
        }
        if (CameraMode == CameraModes.Mode2)
        {
            var cs = GameObject.Find("CameraSource");
            var ct = GameObject.Find("CameraTarget");
            camera.gameObject.transform.position = cs.transform.position;
            camera.gameObject.transform.LookAt(ct.transform);
        }
    }
}
