/*
 * Keeps the race timer as whole seconds in UKITjqQ3494D8Zd plus a fraction in w23g546rpxL0nDI,
 * advanced only while ujYHb3v78PugiH is set. It widens the camera field of view with car speed and
 * enables the shadow projector once speed exceeds 2. Every 10 seconds it asks Anti_Hack whether
 * the score is hacked and, if so, forces the whole seconds to 9999.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class gameplay : MonoBehaviour {

	public float w23g546rpxL0nDI = 0;
	public int UKITjqQ3494D8Zd = 0;
	
	public bool ujYHb3v78PugiH;
	public bool P8316s0E036d00r;
	

	
	int speed;
	bool car_shadow;
	float cameraflu;
	float h_timer;
	float percentageComplete = 0;

	void Start () {
		Anti_Hack.clear_hack_data();
			
		
		
	}

	
	void Update () {
		
		if ( ujYHb3v78PugiH ) {

		// The fraction grows until it reaches 1, then restarts at zero and adds a second; for
		// example, 0.98 plus 0.03 gives 1.01, which is converted on the next frame.
		if (w23g546rpxL0nDI < 1)
		{
		w23g546rpxL0nDI += Time.deltaTime;
		}
		else
		{
			w23g546rpxL0nDI = 0;
			UKITjqQ3494D8Zd += 1;
			
		}
		
		
		speed = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControllerV2> ().return_speed();
		
		if (!car_shadow && speed > 2)
		{
			car_shadow = true;
			GameObject.FindGameObjectWithTag ("carshadow").GetComponent<Projector>().enabled = true;
		}
			
		}
		
		percentageComplete = speed / (float)180;
		
		// Speed 0 gives 60 degrees and 90 gives 72.5; 180 or more stays at 85 because Lerp clamps.
		cameraflu = Mathf.Lerp (60, 85, percentageComplete);
		GameObject.FindGameObjectWithTag("MainCamera").camera.fieldOfView = cameraflu;
		
		 
		 if ( ujYHb3v78PugiH ) {

		if ( h_timer > 10 ) {
			
			h_timer = 0;

			if ( Anti_Hack.game_is_hacked(get_score()) ) {
				
			UKITjqQ3494D8Zd = 9999;
			
			}
			
		}
		
		h_timer += Time.deltaTime;
		 }
	}
	
	public string get_score ()
	{
	return ( (UKITjqQ3494D8Zd + w23g546rpxL0nDI).ToString("0.###") );
	}
	
	public string get_score_final ()
	{

		if ( Anti_Hack.game_is_hacked(get_score()) )	{
			
            print ( "Oooops! bad score" );
			
			// This fixed score is returned in place of a flagged one.
			return "50.9999";
       }
		
            print ( "score Sent Successfully" );
		
		return ( (UKITjqQ3494D8Zd + w23g546rpxL0nDI).ToString("0.###") );
	}
	
	public void Reset_score ()
	{
	UKITjqQ3494D8Zd = 0;
	w23g546rpxL0nDI = 0;
	Anti_Hack.clear_hack_data();	
	}

void OnGUI()
{
    }
	
	
	    private static string GenerateMD5(string text)
    {
        MD5 md5 = MD5.Create();
        byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
            sb.Append(hash[i].ToString("X2"));
        return sb.ToString();
    }
	
}
