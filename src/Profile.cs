/*
 * Keeps the player profile in PlayerPrefs and shows it in the UI. Most numeric and list fields are
 * saved with a companion "<name>_token" entry: the MD5 of device id, the last secret key and the
 * value. Reads recompute that hash and return a fallback (0, -1, empty or "0") when it differs. A
 * second hash, "Profile_Token", covers coins, owned maps, owned cars, rewards and the assembly
 * version. Every field check first compares it and wipes all PlayerPrefs on mismatch, so any write
 * to those keys must be followed by SetProfileToken. Send posts the profile to highScoreURL and
 * stores the returned rank.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// Scene component whose instance members drive the UI and upload; all profile data itself is
/// reached through static members.
/// </summary>
public class Profile : MonoBehaviour
{
	/// <summary>
	/// When set, Start uploads the profile and subscribes RefreshProfile to OnProfileChanged.
	/// OnDestroy unsubscribes on the same flag, so it must not change between the two.
	/// </summary>
	public bool SendProfileDatas;
	public bool LoadDatas;
	/// <summary>
	/// Copied into the static highScoreURL in Start; Send reads only the static, so it uses the URL
	/// of whichever instance started last.
	/// </summary>
	public string URL = string.Empty;

	private const int MaximumProfileNameLength = 15;
	public const int MinimumProfileNameLength = 0;

	public static string TestMessage = "Not Yet";

	/// <summary>
	/// Prefixed to the high score before hashing for the upload's "hash" field; it is not part of
	/// any stored token.
	/// </summary>
	private static string _serverKey = "SERVER_KEY_PLACEHOLDER";

	/// <summary>
	/// New tokens use only the last entry (mySecretKey); CheckFieldValidationAnyVersion tries the
	/// entries before it.
	/// </summary>
	private static string[] _secretKeys = { "SECRET_KEY_PLACEHOLDER_1",
		"SECRET_KEY_PLACEHOLDER_2"};
		
		private static  string mySecretKey { get { return _secretKeys.Last (); } }

	public static event Action OnCarColorChanged;
	public static event Action OnProfileChanged;

	public static string highScoreURL =  string.Empty;

	/// <summary>
	/// Saves only when the typed name is longer than 3 characters; otherwise nothing is stored or
	/// sent. Mail and phone are stored as typed, the name after FilterName.
	/// </summary>
	public void SaveProfile ()
	{
		if (GameObject.Find ("Input Profile Name").GetComponent<Text> ().text.Length > 3) {
			SetProfileName (GameObject.Find ("Input Profile Name").GetComponent<Text> ().text);
			MailAddress = GameObject.Find ("Input Mail").GetComponent<Text> ().text;
			PhoneNumber = GameObject.Find ("Input Phone").GetComponent<Text> ().text;
			StartCoroutine (Send ());
		}
	}

	/// <summary>
	/// The URL must be copied before Send runs, since Send posts to the static field.
	/// </summary>
	void Start ()
	{
		highScoreURL = URL;
		if (SendProfileDatas) {
			StartCoroutine (Send ());
			OnProfileChanged += RefreshProfile;
		}
		if(LoadDatas){
			RefreshProfile();
		}
	}

	void OnDestroy ()
	{
		if(SendProfileDatas){
			OnProfileChanged -= RefreshProfile;
		}
	}

	/// <summary>
	/// Each target object is optional and skipped when absent. Reading the totals can seed missing
	/// keys with 0 and their tokens.
	/// </summary>
	public void RefreshProfile ()
	{
		GameObject temp = GameObject.Find ("Profile Name");
		if (temp != null) {
			temp.GetComponent<Text> ().text = GetProfileName ();
		}

		temp = GameObject.Find ("Inputname");
		if (temp != null) {
			temp.GetComponent<InputField> ().text = GetProfileName ();
		}

		temp = GameObject.Find ("Inputmail");
		if (temp != null) {
			temp.GetComponent<InputField> ().text = MailAddress;
		}

		temp = GameObject.Find ("Inputphone");
		if (temp != null) {
			temp.GetComponent<InputField> ().text = PhoneNumber;
		}

		temp = GameObject.Find ("Player Rank");
		if (temp != null) {
			temp.GetComponent<Text> ().text = PlayerRank;
		}

		temp = GameObject.Find ("TotalCoins");
		if (temp != null) {
			temp.GetComponent<Text> ().text = TotalCoins.ToString ();
		}

		temp = GameObject.Find ("TotalDistance");
		if (temp != null) {
			// Distance is shown in units of 5000 with a custom format that keeps a literal leading
			// space. For example 12500 becomes " 2.5", and 2500 becomes " .5" because no integer
			// digit is forced.
			temp.GetComponent<Text> ().text = (TotalDistance / 5000f).ToString (" .##"); 
		}

		temp = GameObject.Find ("TotalTurboes");
		if (temp != null) {
			temp.GetComponent<Text> ().text = TotalTurboes.ToString ();
		}

		temp = GameObject.Find ("TotalCoinRewards");
		if (temp != null) {
			temp.GetComponent<Text> ().text = TotalRewards.ToString ();
		}

		
	}

	public static string GetProfileName ()
	{
		// A missing key also reads as empty, so both cases show "Player 1".
		string value = PlayerPrefs.GetString ("Profile Name");                
		return value == string.Empty ? "Player 1" : value;
	}

	public static void SetProfileName (string profileName)
	{
		profileName = FilterName (profileName);
		PlayerPrefs.SetString ("Profile Name", profileName);
	}

	/// <summary>
	/// Car colour is stored without tokens; listeners of OnCarColorChanged are notified after all
	/// three channels are written.
	/// </summary>
	public static void SetColor (Color color)
	{
		SetColor (color.r, color.g, color.b);
	}

	public static void SetColor (float r, float g, float b)
	{
		PlayerPrefs.SetFloat ("Car Color_R", r);
		PlayerPrefs.SetFloat ("Car Color_G", g);
		PlayerPrefs.SetFloat ("Car Color_B", b);
		if (Profile.OnCarColorChanged != null)
			Profile.OnCarColorChanged ();
	}

	/// <summary>
	/// First access seeds 4000 coins and refreshes the profile token, because coins are part of the
	/// profile key. A token mismatch yields 0.
	/// </summary>
	public static int GetCoins ()
	{
		if (!PlayerPrefs.HasKey ("Coins")) {
			SetField ("Coins", 4000);
			SetProfileToken ();
		}
        
		int fieldValue = PlayerPrefs.GetInt ("Coins");
		return CheckFieldValidation ("Coins", fieldValue.ToString ()) ? fieldValue : 0;
	}

	/// <summary>
	/// Seeds 3 turbos on first access. The setter also refreshes the profile token, although turbos
	/// are not in the profile key.
	/// </summary>
	public static int TurboCount {
		get {
			if (!PlayerPrefs.HasKey ("Turboes")) {
				SetField ("Turboes", 3);	
				SetProfileToken ();
			}
		
			int fieldValue = PlayerPrefs.GetInt ("Turboes");
			return CheckFieldValidation ("Turboes", fieldValue.ToString ()) ? fieldValue : 0;
		}
		set {
			SetField ("Turboes", value);
			SetProfileToken ();
		}
	}

	/// <summary>
	/// Unseeded: a missing key reads 0 with an empty token, which fails the check and still gives
	/// 0. The setter rejects unowned maps. Map 0 always counts as owned because the owned-maps list
	/// falls back to "0".
	/// </summary>
	public static int MapIndex {
		get {
			int fieldValue = PlayerPrefs.GetInt ("Map Index");
			return CheckFieldValidation ("Map Index", fieldValue.ToString ()) ? fieldValue : 0;
		}
		set {
			if (!IsMapBought (value))
				throw new UnityException ("Map was not bought,but try to be activated!!!");
	
			SetField ("Map Index", value);
		}
	}

	/// <summary>
	/// Mail and phone are plain entries with no token check.
	/// </summary>
	public static string MailAddress {
		get { return PlayerPrefs.GetString ("Mail"); }
		set{ PlayerPrefs.SetString ("Mail",value); }
	}

	public static string PhoneNumber {
		get { return PlayerPrefs.GetString ("Phone"); }
		set{ PlayerPrefs.SetString ("Phone",value); }
	}

	/// <summary>
	/// The high score is kept as a string and seeded with "0". A failed check returns an empty
	/// string rather than a number.
	/// </summary>
	public static string HightScore {
		get {
		
			if (!PlayerPrefs.HasKey ("Highscore")) {
				SetField ("Highscore", "0");	
			}

			string fieldValue = PlayerPrefs.GetString ("Highscore", "1");

			return CheckFieldValidation ("Highscore", fieldValue) ? fieldValue : string.Empty;
		}
		set{ 
			SetField ("Highscore", value); 
		}
	}

	/// <summary>
	/// The lifetime totals return -1 on a failed check, unlike coins, which return 0.
	/// </summary>
	public static int TotalTurboes {
		get {
			if (!PlayerPrefs.HasKey ("TotalTurboes")) {
				SetField ("TotalTurboes", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("TotalTurboes");
			return CheckFieldValidation ("TotalTurboes", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("TotalTurboes", value); }
	}

	public static int TotalRewards {
		get {
			if (!PlayerPrefs.HasKey ("TotalRewards")) {
				SetField ("TotalRewards", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("TotalRewards");
			return CheckFieldValidation ("TotalRewards", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("TotalRewards", value); }
	}

	public static int TotalDistance {
		get {
			if (!PlayerPrefs.HasKey ("TotalDistance")) {
				SetField ("TotalDistance", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("TotalDistance");
			return CheckFieldValidation ("TotalDistance", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("TotalDistance", value); }
	}

	public static int TotalCoins {
		get {
			if (!PlayerPrefs.HasKey ("TotalCoins")) {
				SetField ("TotalCoins", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("TotalCoins");
			return CheckFieldValidation ("TotalCoins", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("TotalCoins", value); }
	}

	/// <summary>
	/// The rank has no token. Setting it raises OnProfileChanged, which refreshes the UI of
	/// instances that subscribed in Start.
	/// </summary>
	public static string PlayerRank {
		get{ return PlayerPrefs.GetString ("Player Rank", "Not Ranked");}
		set{ 
			PlayerPrefs.SetString ("Player Rank", value);
			if(Profile.OnProfileChanged != null)
				Profile.OnProfileChanged();
		}
	}

	public static int SharedTextCount {
		get {
			if (!PlayerPrefs.HasKey ("SharedTextCount")) {
				SetField ("SharedTextCount", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("SharedTextCount");
			return CheckFieldValidation ("SharedTextCount", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("SharedTextCount", value); }
	}

	public static int SharedGameCount {
		get {
			if (!PlayerPrefs.HasKey ("SharedGameCount")) {
				SetField ("SharedGameCount", 0);	
			}
			
			int fieldValue = PlayerPrefs.GetInt ("SharedGameCount");
			return CheckFieldValidation ("SharedGameCount", fieldValue.ToString ()) ? fieldValue : -1;
		}
		set{ SetField ("SharedGameCount", value); }
	}

	/// <summary>
	/// Rewards are in the profile key, so the setter must refresh the profile token after the field
	/// token.
	/// </summary>
	public static string Rewards {
		get { 
			string fieldValue = PlayerPrefs.GetString ("Rewards");  
			return CheckFieldValidation ("Rewards", fieldValue) ? fieldValue : string.Empty; 
		}
		set { 
			SetField ("Rewards", value); 
			SetProfileToken ();
		}
	}

	/// <summary>
	/// The assembly version is part of the profile key. A different version makes the stored
	/// Profile_Token mismatch, and the next field check wipes all prefs.
	/// </summary>
	public static string ProfileVersion {
		get{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
	}

	/// <summary>
	/// Car Index is not in the profile key, so only its field token is rewritten.
	/// </summary>
	public static void SetCar (int carIndex)
	{
		SetField ("Car Index", carIndex);
	}
    
	public static int GetCar ()
	{
		int fieldValue = PlayerPrefs.GetInt ("Car Index");
		return CheckFieldValidation ("Car Index", fieldValue.ToString ()) ? fieldValue : 0;
	}

	/// <summary>
	/// The list is comma-separated, e.g. "0,2,5" gives {0,2,5}. A failed token returns {0}, since
	/// new int[1] holds a zero. A non-numeric element makes int.Parse throw.
	/// </summary>
	public static int[] GetBoughtCarIndeces ()
	{
		string fieldValue = PlayerPrefs.GetString ("Car Indeces", "0");
		if (!CheckFieldValidation ("Car Indeces", fieldValue))
			return new int[1];

		string[] tempStrings = fieldValue.Split (',');
		int[] carIndeces = new int[tempStrings.Length];
		for (int i = 0; i < tempStrings.Length; i++) {
			carIndeces [i] = int.Parse (tempStrings [i]);
		}
		return carIndeces;
	}

	/// <summary>
	/// On a failed token the list falls back to "0", so only map 0 is reported as owned.
	/// </summary>
	public static int[] GetBoughtMapsIndeces ()
	{
		string fieldValue = PlayerPrefs.GetString ("Maps Indeces", "0");
		fieldValue	= CheckFieldValidation ("Maps Indeces", fieldValue) ? fieldValue : "0" ;
		string[] tempStrings = fieldValue.Split (',');
		int[] carIndeces = new int[tempStrings.Length];
		for (int i = 0; i < tempStrings.Length; i++) {
			carIndeces [i] = int.Parse(tempStrings [i]);;
		}
		return carIndeces;
	}

	public static bool IsCarBought (int index)
	{
		return GetBoughtCarIndeces ().Contains (index);
	}

	public static bool IsMapBought (int index)
	{
		return GetBoughtMapsIndeces ().Contains (index);
	}

	/// <summary>
	/// Throws when the car is already owned or coins are short. Coins are deducted before the list
	/// is touched. The index is appended only if the list's token checks out, e.g. "0,2" plus 5
	/// becomes "0,2,5".
	/// </summary>
	public static void BuyCar (int index, int price)
	{
		int profileCoins = GetCoins ();
		if (IsCarBought (index) || price > profileCoins)
			throw new UnityException ("Can't buy this car!!!");

		SetCoins (profileCoins - price);

		// Seeding the list changes a profile-key input, so the profile token is refreshed right
		// away.
		if (!PlayerPrefs.HasKey ("Car Indeces")) {
			SetField ("Car Indeces", "0");
			SetProfileToken ();
		}
		string fieldValue = PlayerPrefs.GetString ("Car Indeces", "0");
		if (CheckFieldValidation ("Car Indeces", fieldValue)) {
			fieldValue = string.Format ("{0},{1}", fieldValue, index.ToString ());
			SetField ("Car Indeces", fieldValue);
			SetProfileToken ();
		}

	}

	public static void BuyMap (int index, int price)
	{
		int profileCoins = GetCoins ();
		if (IsMapBought (index) || price > profileCoins)
			throw new UnityException ("Can't buy this Map!!!");
	
		SetCoins (profileCoins - price);
	
		if (!PlayerPrefs.HasKey ("Maps Indeces")) {
			SetField ("Maps Indeces", "0");
			SetProfileToken ();
		}
		// Unlike the car version there is no "0" default, but the seeding above ensures the key
		// exists.
		string fieldValue = PlayerPrefs.GetString ("Maps Indeces");

		if (CheckFieldValidation ("Maps Indeces", fieldValue)) {
			fieldValue = string.Format ("{0},{1}", fieldValue, index.ToString ());
			SetField ("Maps Indeces", fieldValue);
			SetProfileToken ();
		}
	}

	/// <summary>
	/// Only increases add to the lifetime TotalCoins. Going from 4000 to 4600 adds 600, while 4000
	/// to 3750 adds nothing. The old value is read before the write for this comparison.
	/// </summary>
	public static void SetCoins (int coins)
	{
		int oldCoin = GetCoins ();
		if (coins > oldCoin) {
			TotalCoins += coins - oldCoin;
		}
		
		SetField ("Coins", coins);
		SetProfileToken ();
		if (Profile.OnProfileChanged != null)
			Profile.OnProfileChanged ();
	}

	public static Color GetColor ()
	{
		float r = PlayerPrefs.GetFloat ("Car Color_R", 1f);
		float g = PlayerPrefs.GetFloat ("Car Color_G", 1f);
		float b = PlayerPrefs.GetFloat ("Car Color_B", 1f);
		return new Color (r, g, b, 1f);
	}

	/// <summary>
	/// A turbo costs 250 coins. Coins are deducted first, then the current and lifetime turbo
	/// counts each rise by one.
	/// </summary>
	public static void BuyTurbo ()
	{
		int profileCoins = Profile.GetCoins ();
		int price = 250;
		if (price > profileCoins)
			throw new UnityException ("Not enought coins!!!");

		Profile.SetCoins (profileCoins - price);
		TurboCount++;
		TotalTurboes++;
	}

	/// <summary>
	/// Removes tabs and "\n" but not "\r", collapses space runs (e.g. "a    b" becomes "a b") and
	/// cuts the result to 15 characters.
	/// </summary>
	public static string FilterName (string name)
	{
		string str = name.Replace ("\t", string.Empty);
		str = str.Replace ("\n", string.Empty);
		while (str.IndexOf ("  ") != -1 ) {
			str = str.Replace ("  ", " ");
		}
		if (str.Length > MaximumProfileNameLength) {
			str = str.Substring (0, MaximumProfileNameLength);
		}
		return str;
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, including the settings stored by Settings.
	/// </summary>
	public void ResetProfile ()
	{
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Coroutine that builds the form from current profile values; several getters may seed
	/// defaults on the way. On success it stores player_rank, which raises OnProfileChanged. It
	/// wipes all prefs when "Reset" is "true" in any case or "1".
	/// </summary>
	public static IEnumerator Send ()
	{
		WWWForm scoreForm = new WWWForm ();
		string hash = Md5Sum (_serverKey + Profile.HightScore);
		string Player_id = SystemInfo.deviceUniqueIdentifier;
		scoreForm.AddField ("Player_id", Player_id);
		scoreForm.AddField ("mobile", Profile.PhoneNumber);
		scoreForm.AddField ("Player_name", Profile.GetProfileName ());
		scoreForm.AddField ("Score", Profile.HightScore);
		scoreForm.AddField ("hash", hash);
		scoreForm.AddField ("car", Profile.GetCar ());
		scoreForm.AddField ("coin", Profile.GetCoins ());
		scoreForm.AddField ("email", Profile.MailAddress);
		scoreForm.AddField ("hashold", PlayerPrefs.GetString ("AKITjqQ3494D8Zd", "8523df75427b7f93aef2489863c1777c"));
		scoreForm.AddField ("Maps", string.Join (",", Profile.GetBoughtMapsIndeces ().Select (m => m.ToString ()).ToArray ()));
		scoreForm.AddField ("TotalTurboes", Profile.TotalTurboes);
		scoreForm.AddField ("TotalRewards", Profile.TotalRewards);
		scoreForm.AddField ("TotalDistance", Profile.TotalDistance);
		Profile.TestMessage = "Ta inja OK";
		scoreForm.AddField ("SHA1", AndroidPlugins.getSHA1());
		scoreForm.AddField ("Emulator", AndroidPlugins.isEmulator().ToString());
		scoreForm.AddField ("Hacker", AndroidPlugins.isHacker().ToString());
		scoreForm.AddField ("appversion", "2.6");
		scoreForm.AddField ("SharedTextCount", Profile.SharedTextCount);
		scoreForm.AddField ("SharedGameCount", Profile.SharedGameCount);
		Profile.TestMessage = "Ta inja OK_2";
		WWW backScores = new WWW (highScoreURL, scoreForm);
		Profile.TestMessage = "Ta inja OK_3";
		// Suspends the coroutine until the request finishes, so error and text are only read
		// afterwards.
		yield return backScores;
		if (backScores.error == null) {
			print (backScores.text);
			Profile.TestMessage = backScores.text;
			SimpleJSON.JSONNode temp = SimpleJSON.JSON.Parse (backScores.text);
			
			print (string.Format ("Rank : {0}", Profile.PlayerRank));

			Profile.PlayerRank = temp ["player_rank"].Value;
			if(temp ["Reset"].Value.ToLower() == "true" || temp ["Reset"].Value == "1"){
				PlayerPrefs.DeleteAll ();
			}

		} else {
			Profile.TestMessage = "Error Dad to WWW : " + backScores.error.ToString();
			print (backScores.error);
		}

	}
    
	/// <summary>
	/// A missing Profile_Token reads as empty and also fails the comparison, wiping all prefs.
	/// </summary>
	public static void ProfileValidationCheck ()
	{
		bool profileValid = PlayerPrefs.GetString ("Profile_Token") == Md5Sum (GetProfileKey ());
		if (!profileValid) {
			PlayerPrefs.DeleteAll ();
		}
	}

	/// <summary>
	/// Tokens include the device id, so values copied from another device fail. The profile check
	/// runs first; if it wipes prefs, the field token becomes empty and this returns false.
	/// </summary>
	private static bool CheckFieldValidation (string fieldName, string fieldValue)
	{
		string fieldKey = fieldName + "_token";
		string deviceKey = SystemInfo.deviceUniqueIdentifier;
		Profile.ProfileValidationCheck ();
		return PlayerPrefs.GetString (fieldKey) == Md5Sum (deviceKey + mySecretKey + fieldValue);
	}
	
	/// <summary>
	/// Tries every secret key except the current last one and returns the matching key's index, or
	/// -1 when none match. It does not run the profile check.
	/// </summary>
	public static int CheckFieldValidationAnyVersion (string fieldName, string fieldValue)
	{
		string fieldKey = fieldName + "_token";
		string deviceKey = SystemInfo.deviceUniqueIdentifier;
		for (int i = 0; i < _secretKeys.Length-1; i++) {
			string secretKey = _secretKeys[i];
			if (PlayerPrefs.GetString (fieldKey) == Md5Sum (deviceKey + secretKey + fieldValue))
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Coins must match an older key. Each other field is checked only when its key exists.
	/// </summary>
	public static bool IsProfileValidAnyVersion ()
	{
		return CheckFieldValidationAnyVersion ("Coins", PlayerPrefs.GetInt ("Coins").ToString ()) != -1 &&
						(!PlayerPrefs.HasKey ("Turboes") || CheckFieldValidationAnyVersion ("Turboes", PlayerPrefs.GetInt ("Turboes").ToString ()) != -1) &&
						(!PlayerPrefs.HasKey ("Car Indeces") || CheckFieldValidationAnyVersion ("Car Indeces", PlayerPrefs.GetString ("Car Indeces")) != -1) &&
						(!PlayerPrefs.HasKey ("Map Index") || CheckFieldValidationAnyVersion ("Map Index", PlayerPrefs.GetInt ("Map Index").ToString ()) != -1) &&
						(!PlayerPrefs.HasKey ("Maps Indeces") || CheckFieldValidationAnyVersion("Maps Indeces", PlayerPrefs.GetString("Maps Indeces")) != -1) && 
						(!PlayerPrefs.HasKey ("Highscore") || CheckFieldValidationAnyVersion ("Highscore", PlayerPrefs.GetString ("Highscore")) != -1) &&
						(!PlayerPrefs.HasKey ("Car Index") || CheckFieldValidationAnyVersion ("Car Index", PlayerPrefs.GetInt ("Car Index").ToString ()) != -1);
	}

	private static void SetFieldToken (string fieldName, string fieldValue)
	{
		string fieldKey = fieldName + "_token";
		string deviceKey = SystemInfo.deviceUniqueIdentifier;
		PlayerPrefs.SetString (fieldKey, Md5Sum (deviceKey + mySecretKey + fieldValue));
	}

	/// <summary>
	/// The int and float overloads store with SetInt/SetFloat but hash the ToString text, so reads
	/// must use the matching getter and the same text.
	/// </summary>
	private static void SetField (string fieldName, string fieldValue)
	{
		PlayerPrefs.SetString (fieldName, fieldValue);
		SetFieldToken (fieldName, fieldValue);

	}

	private static void SetField (string fieldName, int fieldValue)
	{
		PlayerPrefs.SetInt (fieldName, fieldValue);
		SetFieldToken (fieldName, fieldValue.ToString ());
	}

	private static void SetField (string fieldName, float fieldValue)
	{
		PlayerPrefs.SetFloat (fieldName, fieldValue);
		SetFieldToken (fieldName, fieldValue.ToString ());
	}

	private static void SetProfileToken ()
	{
		PlayerPrefs.SetString ("Profile_Token", Md5Sum (GetProfileKey ()));
	}

	/// <summary>
	/// Yields mySecretKey followed by, e.g., "4000 , 0 ,0,3 ,1,2,&lt;version&gt;" for coins 4000,
	/// maps "0", cars "0,3" and rewards "1,2". Any change to this format invalidates every stored
	/// Profile_Token.
	/// </summary>
	private static string GetProfileKey ()
	{
		return mySecretKey + string.Format ("{0} , {1} ,{2} ,{3},{4}", PlayerPrefs.GetInt ("Coins"),
		                                    PlayerPrefs.GetString ("Maps Indeces"),
		                                    PlayerPrefs.GetString ("Car Indeces"),
		                                    PlayerPrefs.GetString ("Rewards"),
		                                    Profile.ProfileVersion);
	}
    
	/// <summary>
	/// Produces lowercase hex with two digits per byte; MD5's 16 bytes give 32 characters, so the
	/// final padding changes nothing.
	/// </summary>
	private static string Md5Sum (string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding ();
		byte[] bytes = ue.GetBytes (strToEncrypt);
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] hashBytes = md5.ComputeHash (bytes);
		string hashString = "";
		for (int i = 0; i < hashBytes.Length; i++) {
			hashString += Convert.ToString (hashBytes [i], 16).PadLeft (2, '0');
		}
		return hashString.PadLeft (32, '0');
	}

	/// <summary>
	/// After the wipe, SetCoins(4000) first seeds 4000 through GetCoins, so no increase is counted;
	/// TotalCoins is therefore set explicitly.
	/// </summary>
	public static void InitializeProfile ()
	{
		PlayerPrefs.DeleteAll ();
		SetCoins (4000);
		TurboCount = 3;
		Rewards = "1,2,3,4,5,6,7";
		TotalCoins = 4000;
		QualitySettings.SetQualityLevel(3);
	}
	

	/// <summary>
	/// Reads each value straight from PlayerPrefs, bypassing token checks, and writes it back
	/// through SetField, so every token is recomputed with mySecretKey. Coins and TotalRewards each
	/// gain 3500, e.g. 1000 coins become 4500.
	/// </summary>
	public static void UpdateProfile ()
	{
		Rewards = "1,2,3,4,5,6,7";
		TotalRewards = PlayerPrefs.GetInt ("TotalRewards") + 4000 - 500;
		print ("Updating profile!!!");
		SetField ("Car Indeces", PlayerPrefs.GetString ("Car Indeces", "0"));
		SetField ("Map Index", PlayerPrefs.GetInt ("Map Index"));
		SetField ("Maps Indeces", PlayerPrefs.GetString ("Maps Indeces", "0"));
		SetProfileToken ();
		HightScore = PlayerPrefs.GetString ("Highscore");
		SetCar(PlayerPrefs.GetInt("Car Index"));
		TurboCount = PlayerPrefs.GetInt ("Turboes");
		SetCoins (PlayerPrefs.GetInt ("Coins") + 4000 - 500);
	}

	void OnGUI ()
	{
	}
}
