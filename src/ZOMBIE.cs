/*
 * Turns this enemy toward target and moves it forward at 2 units per second until IsDead is set. A
 * Player touching it plays an attack animation, and leaving plays a walk animation. A Player
 * hitting it at a speed above 15 kills it, and the object is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;
 
public class ZOMBIE : MonoBehaviour {

	public Animation dead;
	public bool IsDead=false;
	
	public GameObject target;

	void Start () {
	}
	

	void Update () {
	
		if(IsDead==false)
		{
			this.gameObject.transform.LookAt(target.transform);
			transform.Translate(Vector3.forward*Time.deltaTime*2f);
		}
		
	}
	void OnCollisionEnter(Collision other)
	{
		
		// The tag test runs first, so CarControllerV2 is only looked up on Player-tagged objects.
		if(other.gameObject.tag=="Player" && other.gameObject.GetComponent<CarControllerV2>().Speed >15)
		{
		IsDead=true;	
		this.gameObject.GetComponent<Animation>().CrossFade("Dead_2_Falling_Back");
		StartCoroutine(Pause());
		}
		else if(other.gameObject.tag=="Player" && IsDead==false)
		{
			this.gameObject.GetComponent<Animation>().CrossFade("Attack_1");
			
		}
	}
	void OnCollisionExit(Collision collisionInfo) {
		if(IsDead ==false && collisionInfo.gameObject.tag=="Player")
		{
		this.gameObject.GetComponent<Animation>().CrossFade("Walk_2");
		}
     
    	}

	
	IEnumerator Pause()
	{
		yield return new WaitForSeconds(2);
		Destroy(this.gameObject);
	}

}
