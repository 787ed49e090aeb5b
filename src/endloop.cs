using UnityEngine;

public class endloop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
void OnTriggerEnter(Collider other) {
	if(other.gameObject.tag == "Player")
		{
		//win wall
	GameObject.Find("winwall").GetComponent<BoxCollider>().isTrigger=true;
    print ("wall is off now");
		
		}
	}
}
