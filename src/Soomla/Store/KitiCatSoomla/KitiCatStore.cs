using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.KitiCatSoomla
{
	/// <summary>
	/// This class defines our game's economy, which contains virtual goods, virtual currencies,
	/// and purchasable items.
	/// </summary>
	public class KitiCatStore : IStoreAssets
	{
		/// <summary>
		/// see parent.
		/// </summary>
		public int GetVersion() {
			return 0;
		}
		
		/** Static Final Members **/
		
		public const string FISH_CURRENCY_ITEM_ID = "currency_fish";
	
		/** Virtual Currencies **/
		
		public static VirtualCurrency KITICAT_CURRENCY = new VirtualCurrency(
				"Fishes",                                             // name
				"Fish currencies are needed to unlock chapters and upgrade the character", // description
				FISH_CURRENCY_ITEM_ID                                     	// item id
				);

		/** Purchasable items **/

		public const string TWOHUNDRED_PACK_PRODUCT_ID = "200_pack";
		/// <summary>
		/// StartEvent hands its pId straight to SoomlaStore.BuyMarketItem, so callers must pass one
		/// of these product ids.
		/// </summary>
		public const string EIGHTHUNDRED_PACK_PRODUCT_ID = "800_pack";
		public const string TWOTHOUSAND_PACK_PRODUCT_ID = "2000_pack";
		public const string FIVETHOUSAND_PACK_PRODUCT_ID = "5000_pack";

		/// <summary>
		/// No-ads noncons product id (test)
		/// </summary>
		public const string NO_ADS_NONCONS_PRODUCT_ID = "android.test.purchased";		
	
		/** Item Prices **/
		
		/// <summary>
		/// No ads nonconsumable (test only)
		/// </summary>
		public static NonConsumableItem NO_ADS_NONCONS = new NonConsumableItem(
				"No Ads",                                             // name
				"Test purchase of No-Ads",                                    // description
				"no_ads",                                        			// item id
				new PurchaseWithMarket(new MarketItem(NO_ADS_NONCONS_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 0.99f))  //purchase
				);
		
		/** Virtual Currency Packs **/

		public static VirtualCurrencyPack TWOHUNDRED_PACK = new VirtualCurrencyPack(
				"200 fishes",                                      // name
				"A pack of 200 fishes",                                       // description
				"fishes_200",                                       // item id
				200,                                                   // number of currencies in the pack
				FISH_CURRENCY_ITEM_ID,                                     	// the currency associated with this pack
				new PurchaseWithMarket(TWOHUNDRED_PACK_PRODUCT_ID, 0.99f)    // purchase with product id
				);
		
		/// <summary>
		/// Pack names and amounts are matched literally in KitiCatStoreEventer.onMarketPurchase; a
		/// renamed pack would grant 0 fish there.
		/// </summary>
		public static VirtualCurrencyPack EIGHTHUNDRED_PACK = new VirtualCurrencyPack(
				"800 fishes",                                     // name
				"A pack of 800 fishes",                                      // description
				"fishes_800",                                      // item id
				800,                                                   // number of currencies in the pack
				FISH_CURRENCY_ITEM_ID,                                   // the currency associated with this pack
				new PurchaseWithMarket(EIGHTHUNDRED_PACK_PRODUCT_ID, 2.97f)	// purchase with product id
				);
		
		/// <summary>
		/// Bigger packs cost less per fish: 200 for 0.99 is about 0.005 each, 2000 for 5.94 about
		/// 0.003, 5000 for 9.9 about 0.002.
		/// </summary>
		public static VirtualCurrencyPack TWOTHOUSAND_PACK = new VirtualCurrencyPack(
				"2000 fishes",                              // name
				"A pack of 2000 fishes",                 // description
				"fishes_2000",                           // item id
				2000,                                    // number of currencies in the pack
				FISH_CURRENCY_ITEM_ID,                   // the currency associated with this pack
				new PurchaseWithMarket(TWOTHOUSAND_PACK_PRODUCT_ID, 5.94f)      // purchase with product id
				);

		public static VirtualCurrencyPack FIVETHOUSAND_PACK = new VirtualCurrencyPack(
				"5000 fishes",                             // name
				"A pack of 5000 fishes",        // description
				"fishes_5000",                  // item id
				5000,                           // number of currencies in the pack
				FISH_CURRENCY_ITEM_ID,          // the currency associated with this pack
				new PurchaseWithMarket(FIVETHOUSAND_PACK_PRODUCT_ID, 9.9f)      // purchase with product id
				);
		
		/** Virtual Goods **/
		
		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualGood[] GetGoods() {
			// The economy has no virtual goods and no categories, only the fish currency, its
			// packs and the no-ads item.
			return new VirtualGood[0];
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{KITICAT_CURRENCY};
		}		

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{ 
				TWOHUNDRED_PACK, EIGHTHUNDRED_PACK, TWOTHOUSAND_PACK, FIVETHOUSAND_PACK
			};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

		/// <summary>
		/// The eventer's "test" path buys element 0 of the store's non-consumable list, which is
		/// NO_ADS_NONCONS while it is the only entry.
		/// </summary>
		public NonConsumableItem[] GetNonConsumableItems() {
			return new NonConsumableItem[]{NO_ADS_NONCONS};
		}
	}
}
