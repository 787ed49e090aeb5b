// Stand-in for the outside billing library: the store types, events and a purchase flow with no real payment.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public abstract class VirtualItem
    {
        public string ItemId { get; }
        protected VirtualItem(string name, string description, string itemId) { ItemId = itemId; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType { get; }
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount { get; }
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class EquippableVG : LifetimeVG
    {
        public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class UpgradeVG : LifetimeVG
    {
        public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory { }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price) { }
        public PurchaseWithMarket(MarketItem marketItem) { }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public PurchaseWithVirtualItem(string targetItemId, int amount) { }
    }

    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }
        public MarketItem(string productId, Consumable consumable, double price) { }
    }

#pragma warning disable CS0067 // most events are never raised here; the game only subscribes to them
    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<PurchasableVirtualItem> OnMarketRefund;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<EquippableVG> OnGoodEquipped;
        public static event Action<EquippableVG> OnGoodUnEquipped;
        public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static event Action OnBillingSupported;
        public static event Action OnBillingNotSupported;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static event Action<string> OnUnexpectedErrorInStore;
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static event Action OnRestoreTransactionsStarted;
        public static event Action<bool> OnRestoreTransactionsFinished;
        public static event Action OnSoomlaStoreInitialized;
        public static event Action OnIabServiceStarted;
        public static event Action OnIabServiceStopped;

        internal static void RaiseStoreInitialized() { OnSoomlaStoreInitialized?.Invoke(); }
        internal static void RaiseMarketPurchaseStarted(PurchasableVirtualItem item) { OnMarketPurchaseStarted?.Invoke(item); }
        internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem item) { OnMarketPurchaseCancelled?.Invoke(item); }
        internal static void RaiseMarketPurchase(PurchasableVirtualItem item) { OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>()); }
    }
#pragma warning restore CS0067

    public static class StoreInfo
    {
        public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
        public static List<VirtualGood> Goods = new List<VirtualGood>();
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets assets)
        {
            StoreInfo.Goods = new List<VirtualGood>(assets.GetGoods() ?? new VirtualGood[0]);
            StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks() ?? new VirtualCurrencyPack[0]);
            StoreEvents.RaiseStoreInitialized();
        }
    }

    public static class StoreInventory
    {
        // Whether a market purchase is paid. Off: every market purchase is cancelled. Only a test switches it on.
        public static bool Paid;

        // Market items: started, then cancelled (or bought when Paid). Items bought with a virtual item: nothing happens.
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.CurrencyPacks.FirstOrDefault(p => p.ItemId == itemId)
                ?? (PurchasableVirtualItem)StoreInfo.Goods.FirstOrDefault(g => g.ItemId == itemId);
            if (item == null) throw new Exception("No purchasable item with item id '" + itemId + "'");
            if (!(item.PurchaseType is PurchaseWithMarket)) return;
            StoreEvents.RaiseMarketPurchaseStarted(item);
            if (Paid) StoreEvents.RaiseMarketPurchase(item);
            else StoreEvents.RaiseMarketPurchaseCancelled(item);
        }
    }
}
