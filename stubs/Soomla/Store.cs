// Stand-in for the Soomla store (Soomla.Store, billing), written for this project: no market is
// reached. The market answers unpaid to every purchase; only a test's own call to
// Market.PayNextPurchase lets one through. A bought good's balance is the store's own record, kept
// in PlayerPrefs.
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
    }

    public abstract class VirtualItem
    {
        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name; Description = description; ItemId = itemId;
        }

        public string Name { get; }
        public string Description { get; }
        public string ItemId { get; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }

        public PurchaseType PurchaseType { get; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Consumed on use, so it can be bought again.</summary>
    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Bought once and owned from then on.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory { }

    public abstract class PurchaseType { }

    public class MarketItem
    {
        public MarketItem(string productId, double price) { ProductId = productId; Price = price; }

        public string ProductId { get; }
        public double Price { get; }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
        public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, price)) { }

        public MarketItem MarketItem { get; }
    }

    /// <summary>The app store's answer to a purchase.</summary>
    public static class Market
    {
        static bool paid;

        /// <summary>For a test: the next purchase is paid.</summary>
        public static void PayNextPurchase() => paid = true;

        internal static bool Charge(MarketItem item)
        {
            bool answer = paid;
            paid = false;
            return answer;
        }
    }

    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;

        internal static void ItemPurchased(PurchasableVirtualItem item, string payload) => OnItemPurchased?.Invoke(item, payload);
    }

    public static class SoomlaStore
    {
        internal static Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();

        public static void Initialize(IStoreAssets storeAssets) => goods = storeAssets.GetGoods().ToDictionary(g => g.ItemId);
    }

    public static class StoreInventory
    {
        /// <summary>Asks the market for the good's price; only a paid purchase is recorded and reported.</summary>
        public static void BuyItem(string itemId)
        {
            VirtualGood good = SoomlaStore.goods[itemId];
            if (!Market.Charge(((PurchaseWithMarket)good.PurchaseType).MarketItem)) return;
            PlayerPrefs.SetInt("soomla.balance." + itemId, good is LifetimeVG ? 1 : GetItemBalance(itemId) + 1);
            StoreEvents.ItemPurchased(good, "");
        }

        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt("soomla.balance." + itemId);
    }
}
