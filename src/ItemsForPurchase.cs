using System;
using Soomla.Store;

/// <summary>
/// Soomla reads the store catalogue through this interface.
/// </summary>
public class ItemsForPurchase : IStoreAssets
{
	//Item Ids
	public const string STACK_OF_COINS = "stack_of_coins";
	public const string PILE_OF_COINS = "pile_of_coins";
	public const string BAG_OF_COINS = "bag_of_coins";
	public const string CHEST_OF_COINS = "chest_of_coins";
	public const string CASTLE_OF_COINS = "castle_of_coins";

	public const string REMOVE_ADS = "remove_ads"; 		

	public const string DOUBLE_COINS = "double_coins";

	//Items
	public static VirtualGood STACK_COINS = new SingleUseVG (
		                                        "10000 Coins",   				// name
		                                        "10000 In Game Coins",   		// description
		                                        STACK_OF_COINS,					// item id
		                                        new PurchaseWithMarket(new MarketItem(STACK_OF_COINS, 1.99))    // item purchase type (e.g: real money purchase)
	);

	/// <summary>
	/// Like STACK_COINS, each coin pack is a SingleUseVG, so it is consumed and can be bought
	/// again.
	/// </summary>
	public static VirtualGood PILE_COINS = new SingleUseVG (
		"25000 Coins",   				// name
		"25000 In Game Coins",   		// description
		PILE_OF_COINS,					// item id
		new PurchaseWithMarket(new MarketItem(PILE_OF_COINS, 3.99))    // item purchase type (e.g: real money purchase)
	);

	public static VirtualGood BAG_COINS = new SingleUseVG (
		"35000 Coins",   				// name
		"35000 In Game Coins",   		// description
		BAG_OF_COINS,					// item id
		new PurchaseWithMarket(new MarketItem(BAG_OF_COINS, 4.99))    // item purchase type (e.g: real money purchase)
	);

	public static VirtualGood CHEST_COINS = new SingleUseVG (
		"45000 Coins",   				// name
		"45000 In Game Coins",   		// description
		CHEST_OF_COINS,					// item id
		new PurchaseWithMarket(new MarketItem(CHEST_OF_COINS, 5.99))    // item purchase type (e.g: real money purchase)
	);

	public static VirtualGood CASTLE_COINS = new SingleUseVG (
		"100000 Coins",   				// name
		"100000 In Game Coins",   		// description
		CASTLE_OF_COINS,				// item id
		new PurchaseWithMarket(new MarketItem(CASTLE_OF_COINS, 8.99))    // item purchase type (e.g: real money purchase)
	);


	/// <summary>
	/// A LifetimeVG is bought once and stays owned, which suits ad removal and the coin doubler.
	/// </summary>
	public static VirtualGood ADS_REMOVE = new LifetimeVG (
		"No Ads",   				// name
		"No In Game Ads",   		// description
		REMOVE_ADS,					// item id
		new PurchaseWithMarket (REMOVE_ADS, 1.99)    // item purchase type (e.g: real money purchase)
	);

	public static VirtualGood COINS_DOUBLE = new LifetimeVG (
		"Double Coins",   				// name
		"Double In Game Coins",   		// description
		DOUBLE_COINS,					// item id
		new PurchaseWithMarket (DOUBLE_COINS, 2.99)    // item purchase type (e.g: real money purchase)
	);

	/// <summary>
	/// Soomla compares this value to decide whether to refresh its saved store data, so raise it
	/// when the catalogue changes.
	/// </summary>
	public int GetVersion() {
		return 0;
	}

	/// <summary>
	/// No virtual currency is defined, so coins are sold as goods rather than as currency packs.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks()
	{
		return new VirtualCurrencyPack[]{};
	}

	public VirtualCategory[] GetCategories()
	{
		return new VirtualCategory[]{};
	}

	/// <summary>
	/// A good left out of this array is not offered for sale, even if it is declared above.
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{STACK_COINS, PILE_COINS, BAG_COINS, CHEST_COINS, CASTLE_COINS, 
								ADS_REMOVE, COINS_DOUBLE
		};
	}
}
