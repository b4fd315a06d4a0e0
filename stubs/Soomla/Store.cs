// Stand-in for the SOOMLA Store billing SDK (Soomla.Store): the store's assets, its events, and a market that answers
// unpaid. Only a test's own call (SoomlaStore.PayNextPurchase) makes the market answer the next purchase paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }
		public string ProductId;
		public Consumable consumable;
		public double Price;
		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			this.consumable = consumable;
			Price = price;
		}
	}

	public class PurchaseWithMarket
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
		public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, MarketItem.Consumable.CONSUMABLE, price)) { }
	}

	public class VirtualItem
	{
		public string Name, Description, ItemId;
		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseWithMarket PurchaseType;
		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class NonConsumableItem : PurchasableVirtualItem
	{
		public NonConsumableItem(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	/// <summary>
	/// Empty here; SOOMLA's category has a name and the item IDs of its goods.
	/// </summary>
	public class VirtualCategory { }

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted, OnMarketPurchaseCancelled, OnMarketRefund;
		public static event Action<PurchasableVirtualItem, string, string> OnMarketPurchase;

		internal static void Initialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }

		/// <summary>
		/// A paid purchase only raises OnMarketPurchase here; SOOMLA also gives the bought item to
		/// the user's balance.
		/// </summary>
		internal static void Purchase(PurchasableVirtualItem item, string payload, bool paid, int token)
		{
			if (OnMarketPurchaseStarted != null) OnMarketPurchaseStarted(item);
			if (!paid)
			{
				if (OnMarketPurchaseCancelled != null) OnMarketPurchaseCancelled(item);
			}
			else if (OnMarketPurchase != null) OnMarketPurchase(item, payload, "token-" + token);
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;
		static bool payNext;
		static int tokens;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			StoreEvents.Initialized();
		}

		// for a test's own call only: the market answers the next purchase paid
		public static void PayNextPurchase() { payNext = true; }

		internal static IEnumerable<PurchasableVirtualItem> Items()
		{
			if (assets == null) return Enumerable.Empty<PurchasableVirtualItem>();
			return assets.GetCurrencyPacks().Cast<PurchasableVirtualItem>().Concat(assets.GetNonConsumableItems()).Concat(assets.GetGoods());
		}

		/// <summary>
		/// No market is contacted: the events fire at once, and the purchase is cancelled unless
		/// PayNextPurchase came first. SOOMLA instead opens the platform's billing flow and reports
		/// the outcome later.
		/// </summary>
		internal static void Buy(PurchasableVirtualItem item, string payload, string id)
		{
			if (item == null) throw new UnityException("Couldn't find something with the id: " + id);
			bool paid = payNext;
			payNext = false;
			StoreEvents.Purchase(item, payload, paid, ++tokens);
		}

		public static void BuyMarketItem(string productId, string payload)
		{
			Buy(Items().FirstOrDefault(i => i.PurchaseType.MarketItem.ProductId == productId), payload, productId);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId) { BuyItem(itemId, ""); }
		public static void BuyItem(string itemId, string payload)
		{
			SoomlaStore.Buy(SoomlaStore.Items().FirstOrDefault(i => i.ItemId == itemId), payload, itemId);
		}
	}

	public static class StoreInfo
	{
		public static List<NonConsumableItem> GetNonConsumableItems()
		{
			return SoomlaStore.assets == null ? new List<NonConsumableItem>() : SoomlaStore.assets.GetNonConsumableItems().ToList();
		}
	}
}
