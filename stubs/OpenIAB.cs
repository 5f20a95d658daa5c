// Stand-in for OnePF's OpenIAB, the store's billing: billing is supported and nothing is bought.
// A purchase fails, unpaid, unless a test's own call has set paysForTest; only a bought purchase
// can be consumed.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku { get; private set; }

        public static Purchase CreateFromSku(string sku) => new Purchase { Sku = sku };

        public override string ToString() => "Purchase " + Sku;
    }

    public class Inventory
    {
        public override string ToString() => "Inventory: nothing bought";
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();
        static readonly List<Purchase> bought = new List<Purchase>();
        internal static bool paysForTest;

        /// <summary>
        /// storeName is ignored, so one mapping serves every store; OpenIAB keeps a separate
        /// mapping per store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) => storeSkus[sku] = storeSku;

        /// <summary>
        /// The options are ignored and support is reported at once, during the call; OpenIAB
        /// connects to the store first and reports later.
        /// </summary>
        public static void init(Options options) => OpenIABEventManager.billingSupportedEvent?.Invoke();

        public static void queryInventory(string[] skus) => OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory());

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!paysForTest || !storeSkus.ContainsKey(sku))
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(6, "Purchase of " + sku + " not paid");
                return;
            }
            Purchase purchase = Purchase.CreateFromSku(sku);
            bought.Add(purchase);
            OpenIABEventManager.purchaseSucceededEvent?.Invoke(purchase);
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (bought.RemoveAll(p => p.Sku == purchase.Sku) > 0)
            {
                OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            }
            else
            {
                OpenIABEventManager.consumePurchaseFailedEvent?.Invoke(purchase.Sku + " is not owned");
            }
        }
    }
}
