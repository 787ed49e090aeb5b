using UnityEngine;

public class RainController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Rain emission stops while inside this trigger and restarts on exit. This needs an object
    /// tagged "RainEmitter".
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        GameObject.FindGameObjectWithTag("RainEmitter").particleSystem.enableEmission = false;
    }

    void OnTriggerExit(Collider other)
    {
        GameObject.FindGameObjectWithTag("RainEmitter").particleSystem.enableEmission = true;
    }
}
