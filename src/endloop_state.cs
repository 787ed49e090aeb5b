/*
 * Handles the lap-end checkpoint when the Player enters its trigger. It runs Security, records a
 * lower game time as the profile high score together with a salted MD5 that leaderboard later
 * validates, and reactivates coins. It then compares the lap's final score with the best lap
 * stored as two PlayerPrefs parts and resets the score and game timer. Leaving the trigger makes
 * the "winwall" collider solid again.
 */
using UnityEngine;

public class endloop_state : MonoBehaviour {
	
	public bool DisplayGUI;
	public float TimeToDisplayGUI = 6;
	float displaytime;
	public bool DisplayHighscoreGUI;
	public Texture HighScoreGUI;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(DisplayGUI)
		{
			displaytime+= Time.deltaTime;
			// Hides both GUI flags once displaytime passes TimeToDisplayGUI, 6 seconds by default,
			// and restarts the count.
			if(displaytime > TimeToDisplayGUI)
			{
				displaytime= 0;
				DisplayGUI = false;
				DisplayHighscoreGUI = false;
			}
		}
	}
	
	void OnGUI()
	{
		if(DisplayGUI && DisplayHighscoreGUI)
		{
			
			GUI.DrawTexture(new Rect(Screen.width/1.5f, Screen.height/3, Screen.width/3.2f, Screen.height/4.3f),HighScoreGUI);
		}
	}
	
void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag != "Player")
			return;
		float NewScore = GetScore();
		Security security = GetComponent<Security>();
			security.Execute();
				
				if(security.Hacked == false)
				{
                    // Lower times are better, and "0" means no high score yet, so an unhacked
                    // first finish is recorded.
                    if (Profile.HightScore == "0" || (float.Parse(Profile.HightScore) > NewScore))
                        {
                        Profile.HightScore = NewScore.ToString();
                        PlayerPrefs.SetString("AKITjqQ3494D8Zd" , Md5Sum("" + NewScore ) );
                        DisplayHighscoreGUI = true;
                        }
				}
					GameObject.Find("Coins").GetComponent<CoinsManager>().ReactiveCoins(true);
		if(other.gameObject.tag == "Player")
		{
			
			DisplayGUI = true;
			
			float current = float.Parse(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<gameplay> ().get_score_final());
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<gameplay> ().Reset_score();
			GameObject.Find("Game").GetComponent<MyGame>().Game.GameTime = 0;
            // The best lap is split across two keys: the rounded whole part and the signed
            // remainder.
            float best = float.Parse(PlayerPrefs.GetString("UKITjqQ3494D8Zd", "0"));
			float best2 = float.Parse(PlayerPrefs.GetString("w23g546rpxL0nDI", "0"));
			float best_f = best + best2;
			print ("This Lap: " + current);
			print ("Best Lap: " + best_f);
			
			
			if(current < best_f || best_f == 0)
			{
				print("New Best!");
				
				PlayerPrefs.SetString("UKITjqQ3494D8Zd" , Mathf.Round(current).ToString() );
				// For example, current 12.7 rounds to 13 with remainder "-0.300", so best_f later
				// sums back to 12.7.
				PlayerPrefs.SetString("w23g546rpxL0nDI" , (current - Mathf.Round(current)).ToString("0.000") );
				PlayerPrefs.Save();
			}
			
			security.Reset();
			
			print("loop end");
			
			
			}
		}
		
	
	void OnTriggerExit(Collider other) {
	if(other.gameObject.tag == "Player")
		{
		//win wall
	GameObject.Find("winwall").GetComponent<BoxCollider>().isTrigger=false;
    print ("wall is on now");
		
		}
	}
	private float GetScore()
	{
		return GameObject.Find("Game").GetComponent<MyGame>().Game.GameTime;
		
		}
	
	public string Md5Sum( string strToEncrypt )
    {
		// The salt is prepended before hashing; leaderboard's unsalted Md5Sum adds the same string
		// itself so the hashes match.
		string salt = "SCORE_HASH_SALT_PLACEHOLDER";
		strToEncrypt = salt +  strToEncrypt;
		
        System.Text.UTF8Encoding ue     = new System.Text.UTF8Encoding( );
        byte[] bytes                    = ue.GetBytes( strToEncrypt );

        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider( );
        byte[] hashBytes                = md5.ComputeHash( bytes );

        string hashString               = string.Empty;

        for ( int i = 0; i < hashBytes.Length; i++ ){
            hashString += System.Convert.ToString( hashBytes[ i ], 16 ).PadLeft( 2, '0' );
        }

        return hashString.PadLeft( 32, '0' );
    }
}
