/*
 * Raycasts along the object's local X axis each frame. Hitting "g_right" within 30 units, or
 * anything tagged "loop", counts as the right direction; any other hit builds up wrongtime, and
 * after 5 seconds of that a U-turn texture is drawn centred near the top.
 */
using UnityEngine;

public class car_direction : MonoBehaviour {
public Texture uturn;	
	float wrongtime;
	public bool RightDirection= true;
	
	void Start () {
	}
	
	
	 void Update () {
        RaycastHit hit;
        Vector3 forward = transform.TransformDirection(Vector3.right);
        // A ray that hits nothing leaves both fields unchanged.
        if (Physics.Raycast(transform.position, forward, out hit))
        {
		

			if ((hit.transform.name=="g_right" && hit.distance<30)||hit.transform.tag=="loop")
			{
				RightDirection=true;	
				wrongtime = 0;
							
			}else
			{
				RightDirection=false;
				wrongtime += Time.deltaTime;
			}
		
			
        }
		
     }
	
    void OnGUI()
	{
		if(RightDirection ==false && wrongtime >5 )
		{
		GUI.DrawTexture(new Rect(Screen.width/2-(Screen.height/16f), Screen.height/16f, Screen.height/8f, Screen.height/8f),uturn);
                
		}
		
	}
}
