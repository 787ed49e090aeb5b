/*
 * Shows the Turbo count and buys one when the player holds at least 250 coins, the Turbo coin
 * price in takeoffAssets; with fewer coins it loads the shopcoin scene instead.
 */
using UnityEngine;

public class TurboCont : MonoBehaviour
{

    public TurboCont()
    {
    }

    // Use this for initialization
    void Start()
    {
        RefreshTurboCount();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Buy()
    {
        if (Profile.GetCoins() < 250)
        {
            new loadnewscene().LoadNextLevel("shopcoin");
            return;
        }
        Profile.BuyTurbo();
        RefreshTurboCount();
    }

    void RefreshTurboCount()
    {
        this.GetComponent<UnityEngine.UI.Text>().text = Profile.TurboCount.ToString();
    }
}
