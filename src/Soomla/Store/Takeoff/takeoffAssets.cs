/*
 * Defines the store catalog passed to SoomlaStore.Initialize. It has one coin currency, five coin
 * packs bought on the market, a Turbo good bought for 250 coins, and eight lifetime goods bought
 * on the market as non-consumable items. Each Get method builds a new array from the static fields
 * on every call. The packs' item ids and amounts feed the pack check in store, which compares them
 * against its Token.
 */
using UnityEngine;

namespace Soomla.Store.Takeoff {
    /// <summary>
    /// This class defines our game's economy, which includes virtual currencies,
    /// virtual goods, virtual categories, and currency packs.
    /// </summary>
    public class takeoffAssets : IStoreAssets {

        /// <summary>
        /// see parent.
        /// </summary>
        public int GetVersion() {
            return 0;
        }

		/// <summary>
		/// Market product ids for the lifetime goods below; each one is passed to a MarketItem as
		/// the product used for the market purchase.
		/// </summary>
		public const string DOUBLE_COIN_PRODUCT_ID = "x2coins"; 
		public const string PEYKAN_PRODUCT_ID = "Peykan_Standard";
		public const string PRIDE_SPORT_PRODUCT_ID = "Pride_Sport_HB";
		public const string P206_PRODUCT_ID = "206_Sport";
		public const string NISSAN_V_PRODUCT_ID = "Nissan_Vanet";
		public const string BMW_2015_PRODUCT_ID = "BMW_x2015";
		public const string MAP_PAEEIZ_PRODUCT_ID = "Map_paeeiz";
		public const string MAP_ZEM_PRODUCT_ID = "Map_Zemestan";

        /** Virtual Currencies **/
		public const string COIN_CURRENCY_ITEM_ID = "currency_coin";

		/// <summary>
		/// Market product ids for the five coin packs; store.onMarketPurchase matches a purchase by
		/// the pack's item id, such as 500_coins, not by these.
		/// </summary>
		public const string F500_PACK_PRODUCT_ID = "500sekke";
		public const string F2500_PACK_PRODUCT_ID = "2500sekke";
		public const string F6000_PACK_PRODUCT_ID = "6000sekke";
		public const string F12500_PACK_PRODUCT_ID = "12500sekke";
		public const string F35000_PACK_PRODUCT_ID = "35000sekke";

		/// <summary>
		/// The only currency; its item id ties every pack and the Turbo price to it.
		/// </summary>
		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency ( 
	        "Coin",                               // name
	        "Sekke haye bazi",                      // description
	        COIN_CURRENCY_ITEM_ID                                 // item id
	);
		/// <summary>
		/// The arguments are name, description, item id, coin amount, currency id and the market
		/// purchase with its product id and price. store credits and validates the fourth argument,
		/// CurrencyAmount, so this pack adds 2500 coins.
		/// </summary>
		public static VirtualCurrencyPack F500COIN_PACK = new VirtualCurrencyPack(
			"500 Coins",
			"A pack of 500 coins",
			"500_coins",
			2500,
			COIN_CURRENCY_ITEM_ID, 
			new PurchaseWithMarket(F500_PACK_PRODUCT_ID, 9990.0)
		);
		
		/// <summary>
		/// Adds 8500 coins; GetCurrencyPacks already lists the packs in ascending amount, the order
		/// that store sorts them into.
		/// </summary>
		public static VirtualCurrencyPack F2500COIN_PACK = new VirtualCurrencyPack(
			"2500 Coins",
			"A pack of 2500 coins",
			"2500_coins",
			8500,
			COIN_CURRENCY_ITEM_ID, 
			new PurchaseWithMarket(F2500_PACK_PRODUCT_ID, 39990.0)
		);

		public static VirtualCurrencyPack F6000COIN_PACK = new VirtualCurrencyPack(
			"6000 Coins",
			"A pack of 6000 coins",
			"6000_coins",
			30000,
			COIN_CURRENCY_ITEM_ID, 
			new PurchaseWithMarket(F6000_PACK_PRODUCT_ID, 89990.0)
		);

		public static VirtualCurrencyPack F12500COIN_PACK = new VirtualCurrencyPack(
			"12500 Coins",
			"A pack of 12500 coins",
			"12500_coins",
			50000,
			COIN_CURRENCY_ITEM_ID, 
			new PurchaseWithMarket(F12500_PACK_PRODUCT_ID , 169990.0)
		);

		/// <summary>
		/// The largest pack, at 125000 coins, comes last in the sorted pack string.
		/// </summary>
		public static VirtualCurrencyPack F35000COIN_PACK = new VirtualCurrencyPack(
			"35000 Coins",
			"A pack of 35000 coins",
			"35000_coins",
			125000,
			COIN_CURRENCY_ITEM_ID, 
			new PurchaseWithMarket(F35000_PACK_PRODUCT_ID, 299990.0)
		);

        /** Virtual Goods **/

		// virtual good by item ID:
		public static VirtualGood TURBO_GOOD = new SingleUseVG (
			"Turbo", "Increase your car Speed for a portion of time", "turbo_capsul", new PurchaseWithVirtualItem (COIN_CURRENCY_ITEM_ID, 250)  // the way this virtual good is purchased       
		);

		// virtual good with market purchase
		public static VirtualGood DOUBLE_COIN_GOOD = new LifetimeVG (
			"Double Coins",
			"Each coin has one more gift",
			"x2coins",
			new PurchaseWithMarket (new MarketItem (DOUBLE_COIN_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 35000.0))
		);
		
		/// <summary>
		/// The cars from here on are LifetimeVG with NONCONSUMABLE market items, so each stays
		/// owned once bought instead of being used up.
		/// </summary>
		public static VirtualGood PEYKAN_GOOD = new LifetimeVG (
			"Peykan",
			"Peykan Car",
			"peykan",
			new PurchaseWithMarket (new MarketItem (PEYKAN_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 5500.0))
		);
		
		public static VirtualGood PRIDE_SPORT_GOOD = new LifetimeVG (
			"Pride Sport",
			"A Sport Pride",
			"PrideSport",
			new PurchaseWithMarket (new MarketItem (PRIDE_SPORT_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 10000.0))
		);
		
		public static VirtualGood P206_GOOD = new LifetimeVG (
			"Pegeout 206",
			"206 Sport",
			"206Sport",
			new PurchaseWithMarket (new MarketItem (P206_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 15000.0))
		);
		
		public static VirtualGood NISSAN_V_GOOD = new LifetimeVG (
			"Nissan Vanet",
			"Nissan Vanet",
			"NissanVanet",
			new PurchaseWithMarket (new MarketItem (NISSAN_V_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 8000.0))
		);
		
		public static VirtualGood BMW_2015_GOOD = new LifetimeVG (
			"BMW 2015",
			"BMW",
			"BMW2015",
			new PurchaseWithMarket (new MarketItem (BMW_2015_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 25000.0))
		);
		/// <summary>
		/// The map goods follow the same lifetime, non-consumable pattern as the cars.
		/// </summary>
		public static VirtualGood MAP_PAEEIZ_GOOD = new LifetimeVG (
			"Paeeiz Map",
			"Paeeiz",
			"MapPaeeiz",
			new PurchaseWithMarket (new MarketItem (MAP_PAEEIZ_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 5000.0))
		);
		public static VirtualGood MAP_ZEM_GOOD = new LifetimeVG (
			"Zemestan Map",
			"Zemestan",
			"MapZemestan",
			new PurchaseWithMarket (new MarketItem (MAP_ZEM_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 5000.0))
		);

        #region storeassets

        /// <summary>
        /// see parent.
        /// </summary>
        public VirtualCurrency[] GetCurrencies() {
			// There is a single currency, so every price and balance in this catalog is in coins.
			return new VirtualCurrency[]{COIN_CURRENCY};
        }
        
        /// <summary>
        /// see parent.
        /// </summary>
        public VirtualGood[] GetGoods() {
            // The order here is only the listing order; TURBO_GOOD is the only good paid in coins
            // instead of through the market.
            return new VirtualGood[] {
                TURBO_GOOD,
				DOUBLE_COIN_GOOD,
				PEYKAN_GOOD,
				PRIDE_SPORT_GOOD,
				P206_GOOD,
				NISSAN_V_GOOD,
				BMW_2015_GOOD,
				MAP_PAEEIZ_GOOD, 
				MAP_ZEM_GOOD,
            };
        }
        
        /// <summary>
        /// see parent.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks() {
            // store's pack check reads these packs back through StoreInfo.CurrencyPacks once
            // Initialize has run.
            return new VirtualCurrencyPack[] {
				F500COIN_PACK,
				F2500COIN_PACK,
				F6000COIN_PACK,
				F12500COIN_PACK,
				F35000COIN_PACK
            };
        }
        
        /// <summary>
        /// see parent.
        /// </summary>
        public VirtualCategory[] GetCategories() {
            // No categories are defined, so an empty array is returned.
            return new VirtualCategory[] {
            };
        }


        #endregion
    }
}
