/*
 * Grants a coin reward once. Index is pending while it appears in the comma-separated
 * Profile.Rewards list. The button is clickable only while the reward is pending and Token equals
 * the MD5 of SecretKey followed by "Index,Reward". Consume adds Reward to the coins and to
 * TotalRewards, then removes Index from the list, so a second call does nothing.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

public class FreeCoins : MonoBehaviour {

    public int Index;
    public int Reward;
    public string Token;
    
    //Secret Key that hackers don't know it...
    private static string SecretKey = "YOUR_FREE_COINS_SECRET_KEY";

    void Start () {
	
	}
	
	void Update () {
        GetComponent<Button>().interactable = !IsConsumed && IsValid;
	}

    public void Consume()
    {
        if(!IsConsumed && IsValid)
        {
            Profile.SetCoins(Profile.GetCoins() + Reward);
            Profile.TotalRewards += Reward;
            var rewards = Profile.Rewards.Split(',');
            Profile.Rewards = String.Join(",",rewards.Where(r=> r != Index.ToString()).ToArray());
        }
    }

    private bool IsConsumed
    {
        get
        {
            var rewards = Profile.Rewards.Split(',');
            return !rewards.Contains(Index.ToString());
        }
    }

    private bool IsValid
    {
        get
        {
            // E.g. Index 2 and Reward 50 hash SecretKey followed by "2,50".
            return GenerateMD5Code.Md5Sum((SecretKey + String.Format("{0},{1}",this.Index,this.Reward))) == Token;
        }
    }
}
