using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class Anti_Hack : MonoBehaviour {
	static string nameh;
	static string name;
	public Anti_Hack(){
	}
// Use this for initialization
static bool First_one_passed = false;
	void Start () {
		clear_hack_data();
	}
	// Update is called once per frame
	void Update () {	
	}
	/// <summary>
	/// Parses Score with float.Parse, which throws on text that is not a number. Returns true when
	/// the score is below the stored one or more than 20 above it.
	/// </summary>
	public static bool game_is_hacked(string Score){
		string key = "ANTI_HACK_SECRET_KEY";
		string older = "older_one";
		float My_new_one = float.Parse (Score);
		float My_older_one;
		bool Is_not_Hacked = true;
		// The value lives only in static fields, so it lasts for the process until clear_hack_data
		// runs.
		string olds = LoadHashed(older,key);

		if (olds == null) {
			// Only the first call with nothing stored compares against 0. Later calls with nothing
			// stored return true.
			if(!First_one_passed ){
				olds = "0";
				First_one_passed = true;
				}
			else{
				return Is_not_Hacked;
				}
			}
		My_older_one = float.Parse(olds);
		if (My_new_one >= My_older_one) {
			// A rise of more than 20 returns true and is not stored. For example, going from 10
			// to 31.
			if( My_new_one - My_older_one > 20){
				return true;
			}
		 Is_not_Hacked = false;
		 }
		else{

			}
		// Any other rise becomes the new stored baseline.
		if(Is_not_Hacked == false){ // if user changed his old score, we will set new one
			SaveHashed(Score,older,key);
			}
		return Is_not_Hacked;
		}
	private static void SaveHashed(string param, string fieldname, string key){
		nameh = GenerateHash(param + key);
		name = param;

	}
	private static string LoadHashed(string fieldname,string key){
		string hash = nameh;
		string val = name;

		if(hash != null && val != null)
			if(GenerateHash(val + key) == hash)
				return val;

		return null;
	}
	public static void clear_hack_data() {
		First_one_passed = false;
		nameh = null;
		name = null;
	}
	private static string GenerateHash(string text){
		SHA256 sha = SHA256.Create();
		byte[] encoded = System.Text.Encoding.UTF8.GetBytes(text);
		byte[] hash = sha.ComputeHash(encoded);
		StringBuilder sb = new StringBuilder();
		for (int i=0; i<hash.Length; i++) {
			// Each of the 32 bytes becomes two uppercase hex digits, giving 64 characters.
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
}
