using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;

namespace Soomla.Store.Takeoff
{
    /// <summary>
    /// This class catches SOOMLA's events and lets you perform game-related actions in their handlers.
    /// </summary>
	public class StoreEventHandler {
		
		/** Initialization **/
		
	    /// <summary>
	    /// Registers to Soomla's events.
	    /// </summary>
        public StoreEventHandler() {
			// These subscriptions are never removed, so every new instance stays referenced by
			// StoreEvents and adds one more call per event.
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
        }
		
		
	    /// <summary>
	    /// Called when a market purchase action is done, on the Market
	    /// (e.g when purchasing on Android's Market).
	    /// </summary>
		
		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {

		}		
		
	    /// <summary>
	    /// Called when a refund occurs.
	    /// </summary>
		public void onMarketRefund(PurchasableVirtualItem pvi) {

		}

	    /// <summary>
	    /// Called when a user purchases an item in the game.
	    /// </summary>
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		
		}
		
	    /// <summary>
	    /// Called when an EquippableVG is equipped
	    /// </summary>
		public void onGoodEquipped(EquippableVG good) {

    	}
		
	    /// <summary>
	    /// Called when an EquippableVG is unequipped
	    /// </summary>
		public void onGoodUnequipped(EquippableVG good) {
		
		}
		
		/// <summary>
		/// The empty handlers react to nothing; coin crediting and purchase labels are handled in
		/// store.
		/// </summary>
		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
		
		}
	    /// <summary>
	    /// Called when the IAB Service is supported on the device.
	    /// </summary>
		public void onBillingSupported() {
		
		}
		
	    /// <summary>
	    /// Called when the IAB Service is not supported on the device.
	    /// </summary>
		public void onBillingNotSupported() {
		

		}
		
	    /// <summary>
	    /// Called when a purchase of an item in the market is started.
	    /// </summary>
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		
		}
		
	    /// <summary>
	    /// Called when a purchase of an item is started.
	    /// </summary>
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {

		}

		/// <summary>
		/// Cancelled market purchases do nothing here; store updates the labels and reports them.
		/// </summary>
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {

		}
		
		/// <summary>
	    /// Called when an unexpected error occurs in the store.
	    /// </summary>
		public void onUnexpectedErrorInStore(string message) {

		}

		/// <summary>
		/// Balance changes are ignored here; coins are kept through Profile in
		/// store.onMarketPurchase.
		/// </summary>
		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
			
		}
		
		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
		


		}

		/// <summary>
		/// Restore events are subscribed but do nothing, so restored non-consumable items are not
		/// handled here.
		/// </summary>
		public void onRestoreTransactionsStarted() {
		
		}
		
		public void onRestoreTransactionsFinished(bool success) {
		

		}
		
		/// <summary>
		/// Fires after SoomlaStore.Initialize in store.Start; nothing here depends on it.
		/// </summary>
		public void onSoomlaStoreInitialized() {
		
		}
		
		public void onIabServiceStarted() {
			
		}
		
		public void onIabServiceStopped() {

		}
	}
}
