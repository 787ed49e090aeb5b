/*
 * Stands for one map, identified by its position among its siblings; its Image is shown only while
 * Profile.MapIndex selects it. Buy does nothing if the map is already bought. With enough coins
 * and a HashCode that matches the MD5 of SecretKey plus Price, Buy spends Price on the map. With
 * too few coins, it loads the shopcoin scene. SetMap selects the map only if it has been bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour {

    public int Price;
    public string HashCode;

    // Use this for initialization
    void Start () {
        GetComponent<Image>().enabled = Profile.MapIndex == GetIndex();
	}

    //Secret Key that hackers don't know it...
    private static string SecretKey = "YOUR_MAP_PRICE_SECRET_KEY";
    /// <summary>
    /// Sets the map!
    /// </summary>
    public void SetMap()
    {
        var index = GetIndex();
        if(Profile.IsMapBought(index))
        {
            Profile.MapIndex = index;
        }
    }
	
	// Update is called once per frame
	void Update () {
	    GetComponent<Image>().enabled = Profile.MapIndex == GetIndex();
	}

    private int GetIndex()
    {
        // Moving this object among its siblings changes which map index it stands for.
        return transform.GetSiblingIndex();
    }

    public void Buy()
    {
        if(Profile.IsMapBought(GetIndex()))
            return;
        var coins = Profile.GetCoins();
        if(coins >= Price && IsPriceValid())
        {
            Profile.BuyMap(GetIndex(),Price);
        }
        else if (coins < Price)
        {
            new loadnewscene().LoadNextLevel("shopcoin");
        }
    }

    private bool IsPriceValid()
    {
       return HashCode == Md5Sum((SecretKey + Price.ToString()));
    }

    private static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, e.g. 10 becomes "0a", so the 16 MD5
            // bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

}
