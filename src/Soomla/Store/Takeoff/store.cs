/*
 * Connects the game to the Soomla store. It initializes the store once per process with
 * takeoffAssets and credits coins when a currency pack is bought on the market. It also sets the
 * purchase result texts and reports each purchase, cancellation or failed pack check to a server
 * as a form post. A purchase is credited only when the Md5Sum of SecretKey plus the sorted pack
 * list equals the Token set in the inspector.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;

namespace Soomla.Store.Takeoff {
    /// <summary>
    /// This is the first class you should work on when integrating game code with SOOMLA.
    /// Attach this script to any GameObject in your first scene.
    /// </summary>
    public class store : MonoBehaviour {
        /// <summary>
        /// Initializes the game state before the game starts.
        /// </summary>
        private void Start () {
			StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
            // _initialized is static, so later store components, such as after a scene reload,
            // skip a second initialization and a second StoreEventHandler, but each still
            // subscribes its own handlers above.
            if (!_initialized){

                // IMPORTANT!! 
                // This is required in order to populate the 
                // latest data in the storeInfo
                SoomlaStore.Initialize(new takeoffAssets());
                // The handler isn't stored; its constructor subscribes its methods to the static
                // StoreEvents, which keep it reachable.
                new StoreEventHandler();
            }
            _initialized = true;
        }



        private static bool _initialized = false;

		private void OnDestroy () {
              
            StoreEvents.OnMarketPurchase -= onMarketPurchase;
            StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
            StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
        }
        
        public void onSoomlaStoreInitialized(){}

        public void test_soomla(string id)
        {
            {
                Debug.Log("SOOMLA/UNITY wants to buy");
                try
                {
                    // This matches the pack's ItemId, such as 500_coins, not its market product
                    // id; any exception is logged and not rethrown.
                    foreach (VirtualCurrencyPack packItem in StoreInfo.CurrencyPacks)
                    {
                        if (packItem.ItemId == id)
                        {
                            StoreInventory.BuyItem(packItem.ItemId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError("SOOMLA/UNITY " + ex.Message);
                }
            }   
        }

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		
            int coins = Profile.GetCoins();

            VirtualCurrencyPack currencyPackItem;
            try
            {
                // Single throws when no pack, or more than one, has the purchased ItemId, so
                // market purchases of goods such as cars return here without crediting coins.
                currencyPackItem = StoreInfo.CurrencyPacks.Single(cp => cp.ItemId == pvi.ItemId);
            }
            catch
            {
                return;
            }

            // A failed pack check is reported as Banned whether or not SendPackageToServer is set,
            // and no coins are added.
            if (!CurrencyPacksValidation) {
                SendToServer(SendPackageURL, currencyPackItem.CurrencyAmount, "Banned");
                return;
            }
            
            if (SendPackageToServer)
            {
                SendToServer(SendPackageURL, currencyPackItem.CurrencyAmount, "Successful");
            }
          
            // This adds to the balance read before validation; for example, 1000 coins plus the
            // 2500-coin pack gives 3500.
            Profile.SetCoins(coins + currencyPackItem.CurrencyAmount);

            // These lines need active objects named Successfully Bought, Canceled, Coins Added and
            // Coins Count; GameObject.Find returns null for a missing one.
            GameObject.Find("Successfully Bought").GetComponent<Text>().enabled = true;
            GameObject.Find("Canceled").GetComponent<Text>().enabled = false;
            GameObject.Find("Coins Added").GetComponent<Text>().enabled = true;
            GameObject.Find("Coins Added").GetComponent<Text>().text = StoreInfo.CurrencyPacks.Single(cp => cp.ItemId == pvi.ItemId).CurrencyAmount.ToString();

            GameObject.Find("Coins Count").GetComponent<CoinsCount>().RefreshCoinsCount();
        }

        //Sending Package To Server
        #region sendingtoserver
        public string Token;
        public string SendPackageURL;
        public bool SendPackageToServer;

        private static void SendToServer(string url, int amount, string state) {
            MonoBehaviour.print("Sending data to server...");
            string userId = SystemInfo.deviceUniqueIdentifier;
            WWWForm form = new WWWForm();

            form.AddField("Player_id", userId);
            form.AddField("Amount", amount);
            form.AddField("State", state);
            // The hash input is a plain concatenation: the device id, then for example
            // 2500Successful, then ServerSecretKey.
            form.AddField("hash", GenerateMD5Code.Md5Sum(userId + amount + state + ServerSecretKey));
            WWW w = new WWW(url, form);
            MonoBehaviour.print("Data Sent to server...");
        }
        #endregion

        //Canceled 
        public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            GameObject.Find("Successfully Bought").GetComponent<Text>().enabled = false;
            GameObject.Find("Canceled").GetComponent<Text>().enabled = true;
            GameObject.Find("Coins Added").GetComponent<Text>().enabled = false;
            // A cancellation is always reported, with an amount of 0, regardless of
            // SendPackageToServer.
            SendToServer(SendPackageURL, 0, "Canceled");
        }

        #region validation

        private static string SecretKey = "YOUR_PACKS_SECRET_KEY";
        private static string ServerSecretKey = "YOUR_SERVER_SECRET_KEY";
        
        bool CurrencyPacksValidation
        {
            get
            {
                VirtualCurrencyPack[] sortedArrayPacks = new VirtualCurrencyPack[StoreInfo.CurrencyPacks.Count];
                StoreInfo.CurrencyPacks.CopyTo(sortedArrayPacks);

                // Sorting by amount makes the string independent of store order. Array.Sort isn't
                // stable, so two packs with equal amounts may come out in either order.
                Array.Sort(sortedArrayPacks, ComparisonVirtualPacks);

                // With the packs in takeoffAssets this gives
                // 500_coins:2500,2500_coins:8500,6000_coins:30000,12500_coins:50000,35000_coins:125000,
                // so changing any pack id or amount needs a new Token.
                String pString = String.Join(",", sortedArrayPacks.Select(p => String.Format("{0}:{1}", p.ItemId, p.CurrencyAmount)).ToArray());
               
                return (GenerateMD5Code.Md5Sum(SecretKey + pString) == Token);
            }
        }

        void OnGUI()
        {
        }

        int ComparisonVirtualPacks(VirtualCurrencyPack p1, VirtualCurrencyPack p2)
        {
            return p1.CurrencyAmount.CompareTo(p2.CurrencyAmount);
        }
        #endregion
    }





    


}
