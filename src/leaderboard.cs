/*
 * Submits the local high score and profile data to a score server and builds leaderboard text from
 * the reply. Start reads the high score and replaces it with "1" unless its salted MD5 matches the
 * hash endloop_state stored. It then starts GetHighScoreLish, which posts a form signed with an
 * MD5 of the secret key plus the score. On success it puts the player's rank in headertxt and
 * appends one line per returned player to TopPlayersStr and TopScores.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using SimpleJSON;
using System.Linq;


public class leaderboard : MonoBehaviour {
	
   	public string playerName;
   	public string playerPhoneNumber;
	public string Player_id;
	public string TopScores;
	public Texture SubmitBtn;
	public Font HeaderFont;
	public Font TextFont;

	private string current_highscore;
	
	private string mySecretKey = "SERVER_SECRET_KEY_PLACEHOLDER"; // Edit this value and make sure it's the same as the one stored on the server
	
   	public string highScoreURL = "http://scores.example/score/submit.php";
	
	public string TopPlayersStr = string.Empty;
	
	private string headertxt;
	public string RotbeShoma;

	Vector2 scrollPosition = Vector2.zero;

	private Touch touch;
	
	// Use this for initialization
	void Start ()
	{
		
        Player_id = SystemInfo.deviceUniqueIdentifier;
        print(Player_id);

		
		current_highscore = Profile.HightScore;

        // The default applies when no hash has been stored yet.
        string value = PlayerPrefs.GetString("AKITjqQ3494D8Zd", "8507944a6c44774253da4a96641d7e77") ;

        print("Loaded: " + current_highscore);
		
		// Md5Sum here adds no salt, so the salt that endloop_state prepends is added explicitly
		// for the hashes to match.
		if (Md5Sum("SCORE_HASH_SALT_PLACEHOLDER" + current_highscore) != value)
		{
			
			current_highscore = "1";
		
			};
		

        print("Validated: " + current_highscore);
		
		playerName = Profile.GetProfileName();
		playerPhoneNumber = Profile.PhoneNumber;

        StartCoroutine(GetHighScoreLish());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI () {
		}
		
		
		  IEnumerator GetHighScoreLish()
    {
        WWWForm scoreForm = new WWWForm();

        string hash = Md5Sum(mySecretKey + current_highscore);

        scoreForm.AddField("Player_id", Player_id);
        scoreForm.AddField("mobile", playerPhoneNumber);
        scoreForm.AddField("Player_name", playerName);
        scoreForm.AddField("Score", current_highscore);
        scoreForm.AddField("car", Profile.GetCar());
        scoreForm.AddField("coin", Profile.GetCoins());
        scoreForm.AddField("email", Profile.MailAddress);
        scoreForm.AddField("hash", hash);
        // The stored hash is sent as-is, next to the newly computed one.
        scoreForm.AddField("hashold", PlayerPrefs.GetString("AKITjqQ3494D8Zd", "8507944a6c44774253da4a96641d7e77"));
		scoreForm.AddField("Maps", string.Join(",", Profile.GetBoughtMapsIndeces().Select(m => m.ToString()).ToArray()));
		scoreForm.AddField("TotalTurboes", Profile.TotalTurboes);
		scoreForm.AddField("TotalRewards", Profile.TotalRewards);
		scoreForm.AddField("TotalDistance", Profile.TotalDistance);

        WWW backScores = new WWW(highScoreURL, scoreForm);

        yield return backScores;

        if (backScores.error != null)
        {
            print(backScores.error);
			// A connection failure shows the message in the header; any other error shows it in
			// the player list.
			if (backScores.error == "couldn't connect to host")
				headertxt = "ﻁﺎﺒﺗﺭﺍ ىﺭﺍﺮﻗﺮﺑ ﺭﺩ ﺎﻄﺧ";
			else TopPlayersStr = "ﻁﺎﺒﺗﺭﺍ ىﺭﺍﺮﻗﺮﺑ ﺭﺩ ﺎﻄﺧ";
        }
        else
        {

            print(backScores.text);

		JSONNode temp = JSON.Parse (backScores.text);
		
		headertxt = temp["player_rank"].Value + "\t" + RotbeShoma ;
				
				// Lists at most 100 entries even if "top10" holds more; lines are appended, so a
				// second run adds to the existing text.
				for (int i = 0; i < 100 && i < temp ["top10"].Count; i++)
				{
			// Each line is numbered from 1, as in "1- name".
			TopPlayersStr += (i + 1) + "- " + Profile.FilterName(temp ["top10"] [i] ["name"].Value) + "\n";
			TopScores += temp ["top10"] [i] ["score"].Value + "\n";
				}
		}
    }
	
		  	/// <summary>
		  	/// Returns the lowercase hex MD5 of the UTF-8 bytes, two digits per byte for 32
		  	/// characters, with no salt.
		  	/// </summary>
		  	public string Md5Sum( string strToEncrypt )
    {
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
