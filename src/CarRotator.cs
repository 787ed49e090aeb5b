/*
 * Puts the object upright once it has gone more than three seconds without an object named g_up
 * along its own up axis.
 */
using UnityEngine;
using System.Linq;

public class CarRotator : MonoBehaviour {

    private float _turnBackTime;

    public float Distance = 0.5f;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        RaycastHit[] hits;
        hits = Physics.RaycastAll(transform.position, transform.TransformDirection(Vector3.up));
        // A g_up hit counts as upright and resets the timer; time accumulates only while no hit
        // has that name.
        if (!hits.Any(r => r.transform.name == "g_up"))
        {
            _turnBackTime += Time.deltaTime;
            if (_turnBackTime > 3)
                TurnBack();
        }else
        {
            _turnBackTime = 0f;
        }
	
	}

    void TurnBack()
    {
        // Raises the object by Distance, clears the rotation and restarts the timer, so a further
        // reset needs another three seconds.
        transform.position = new Vector3(transform.position.x, transform.position.y + Distance, transform.position.z);
        transform.rotation = new Quaternion();
        _turnBackTime = 0f;
    }
}
