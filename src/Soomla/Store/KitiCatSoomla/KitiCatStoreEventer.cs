/*
 * Runs the in-app store for the whole game and keeps one instance alive across scene loads. Start
 * subscribes the purchase handlers, then initializes SoomlaStore with the KitiCatStore catalog.
 * When the store reports it is ready, the non-consumable items are cached. StartEvent then buys
 * either the first non-consumable or a market product. Completed purchases add fishes through
 * AttrMgr and show status text through IabMsgs and PurchaseMsg.
 */
using Soomla.Store;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store.KitiCatSoomla
{
	public class KitiCatStoreEventer : MonoBehaviour
	{
		public static KitiCatStoreEventer instance = null;
		
		/// <summary>
		/// This stays null until onSoomlaStoreInitialized fills it.
		/// </summary>
		public static List<NonConsumableItem> nonConsumableItems;
		
		public void StartEvent(string pId)
		{
			// "test" buys the first cached non-consumable through StoreInventory, so it needs
			// store initialization to have finished; before that, nonConsumableItems is null and
			// the catch below, which only handles UnityException, does not cover the failure.
			if (pId == "test")
			{
				NonConsumableItem nonconsitem = nonConsumableItems[0];
				try
				{
					StoreInventory.BuyItem(nonconsitem.ItemId);
				}
				catch (UnityException e)
				{
					Debug.Log ("SOOMLA/UNITY" + e.Message);
				}
				return;
			}
			
			try
			{
				// Any other pId is treated as a market product ID, for example "800_pack".
				SoomlaStore.BuyMarketItem(pId, "You bought some Fishes");
			}
			catch (UnityException e)
			{
				Debug.Log ("SOOMLA/UNITY" + e.Message);
			}
		}
				
		//!!!
		// Important! Please don't remove this.
		/// <summary>
		/// Raises the awake event.
		/// </summary>
		void Awake() {
			// The first instance persists across scenes; a later one destroys only this component,
			// not its GameObject.
			if (!instance) {
				instance = this;
				DontDestroyOnLoad (gameObject);
			} else {
				Destroy(this);
			}
		}
		
		/// <summary>
		/// Raises the start event.
		/// </summary>
		void Start() {
			
			//!!!
			// Important! Please don't remove this function.
			
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCanceled;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			
			// Initialize comes after the subscriptions, so the initialization event reaches
			// onSoomlaStoreInitialized.
			SoomlaStore.Initialize (new KitiCatStore());
		}
		
		/*** Soomla Event Handlers ***/
		
		private void onSoomlaStoreInitialized() {
			nonConsumableItems = StoreInfo.GetNonConsumableItems();
		}
		
		private void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
			Debug.Log ("SOOMLA/UNITY onMarketPurchaseStarted");
			// The message is skipped when no IabMsgs is alive; it shows for 3 seconds, and the
			// outcome messages below show for 6.
			if (IabMsgs.instance != null)
			{
				IabMsgs.instance.ShowMessage(pvi.Name + " purchasing started...", 3);
			}
		}
		
		private void onMarketPurchase(PurchasableVirtualItem pvi, string arg2, string arg3) {
			Debug.Log (System.DateTime.Now.ToShortDateString() + System.DateTime.Now.ToShortTimeString() + "SOOMLA/UNITY onMarketPurchase");
			
			int purchaseAmount = 0;
			// The credit is picked by the item's display name, not its ID: "800 fishes" adds 800,
			// while any other name, such as "No Ads", adds 0 and still shows the thank-you text.
			switch (pvi.Name)
			{
			case "200 fishes":
				purchaseAmount = 200;
				break;
			case "800 fishes":
				purchaseAmount = 800;
				break;
			case "2000 fishes":
				purchaseAmount = 2000;
				break;
			case "5000 fishes":
				purchaseAmount = 5000;
				break;
			}
			// AttrMgr.instance and PurchaseMsg.instance must exist when a purchase completes; only
			// IabMsgs.instance is checked for null.
			AttrMgr.instance.SetFishes(AttrMgr.instance.GetFishes() + purchaseAmount);
			if (IabMsgs.instance != null)
			{
				IabMsgs.instance.ShowMessage("You got " + purchaseAmount.ToString() + " fishes... thanks for buying.", 6);
			}
			
			PurchaseMsg.instance.Show(string.Empty);
		}		
		
		private void onMarketPurchaseCanceled(PurchasableVirtualItem pvi) {
			Debug.Log (System.DateTime.Now.ToShortDateString() + System.DateTime.Now.ToShortTimeString() + "SOOMLA/UNITY onMarketPurchaseCanceled");
			if (IabMsgs.instance != null)
			{
				IabMsgs.instance.ShowMessage(pvi.Name + " cancelled.", 6);
			}
		}

		private void onMarketRefund(PurchasableVirtualItem pvi) {
			Debug.Log (System.DateTime.Now.ToShortDateString() + System.DateTime.Now.ToShortTimeString() + "SOOMLA/UNITY onMarketRefund");
			if (IabMsgs.instance != null)
			{
				IabMsgs.instance.ShowMessage(pvi.Name + " refunded.", 6);
			}
		}
	}
}
