using UnityEngine;

public class MusicPlayerLayerPageController : MonoBehaviour {


	// Use this for initialization
	void Start () {
	    // This scene only forwards to "Main menu" as soon as it starts.
	    Application.LoadLevel("Main menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
