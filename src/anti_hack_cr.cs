/*
 * Checks at start that the current score has not fallen below the last score stored on this
 * device. That score is kept in PlayerPrefs, DES-encrypted, under a key made from an MD5 hash. A
 * score at or above it is written back as the new reference. A lower score, or a stored value that
 * fails to decrypt, makes Hacked set gameplay's whole-second counter to 9999.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class anti_hack_cr : MonoBehaviour {

	void  Start (){
		startc();
	}
	
	public void  startc (){
		
		StartCoroutine(game_is_hacked_I(GameObject.Find ("Main Camera").GetComponent<gameplay> ().get_score()));
	
	}
	
	 IEnumerator game_is_hacked_I ( string Score  ){

	string key = "DES_KEY_PLACEHOLDER";
	
	DESEncryption des = new DESEncryption ();
	
	string old = "older_one";
	string val;
	string val2;
	bool decripted_ok;
	
	float __time;
	float __old;
	
	bool ret = true;

	//--- check decription pass ----
	
	
	val = PlayerPrefs.GetString (GenerateMD5 (old), "0");
	
	if ( val == "0" ) {
		
		val = des.Encrypt ("0", key);
		
	}
	
	decripted_ok = des.TryDecrypt (val, key, out val2 );
	
	if ( decripted_ok ) {
		
		__old = float.Parse ( val2 );
		
	} else {
		
		// This fallback sits far above any normal time, so after a failed decrypt the score takes
		// the hacked branch.
		__old = 100000000000.0f;	// default
		
	}
	
	__time = float.Parse ( Score );
	
	// For example, with 120 stored and Score "130.5", 130.5 >= 120, so ret becomes false and 130.5
	// is stored; Score "100" would leave ret true.
	if ( __time >= __old ) {
		
		//--- can't be same ---
		
		
		if ( __time - __old > 50 ) {
			
			NotHacked ();
			
		}
		
		ret = false;
		
		
	} else {
		
		// hacked
		
	}
	
	if ( ret == false ) { // store what we have
		
		string encripted_segment = des.Encrypt ( Score , key );
		
		PlayerPrefs.SetString ( GenerateMD5 ( old ) , encripted_segment  );
		
	}
	
	if ( ret ) {
		
		Hacked ();
		
		
	} else {
		
		 NotHacked ();
		
		
	}
	
	
		yield break;
		
	}
	
	
	public static void Hacked ()
	{
		
		GameObject.Find ("Main Camera").GetComponent<gameplay>().UKITjqQ3494D8Zd = 9999;
		
		
	}
	
	public static void NotHacked ()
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
