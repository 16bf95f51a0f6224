// Stand-in for the OpenIAB in-app billing plug-in (OnePF): a store that answers unpaid. Only a
// test's own call sets it to pay.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public class Options
    {
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class Purchase
    {
        public string Sku;

        public override string ToString()
        {
            return "Purchase " + Sku;
        }
    }

    public class Inventory
    {
        private List<Purchase> purchases;

        public Inventory(List<Purchase> purchases)
        {
            this.purchases = purchases;
        }

        public List<Purchase> GetAllPurchases()
        {
            return purchases;
        }
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
        public static Action<string> transactionRestoredEvent;
        public static Action restoreSucceededEvent;
        public static Action<string> restoreFailedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
    }

    public static class OpenIAB
    {
        // Set only by a test's own call: the store then takes the payment.
        public static bool testStorePays;
        private static Dictionary<string, string> skus = new Dictionary<string, string>();
        private static List<Purchase> owned = new List<Purchase>();

        /// <summary>
        /// storeName is ignored here, so one mapping serves every store; OpenIAB keeps a mapping
        /// per store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
            skus[sku] = storeSku;
        }

        /// <summary>
        /// Ignores the options and reports billing supported at once; OpenIAB connects to the store
        /// and answers later, possibly with billingNotSupportedEvent.
        /// </summary>
        public static void init(Options options)
        {
            if (OpenIABEventManager.billingSupportedEvent != null)
            {
                OpenIABEventManager.billingSupportedEvent();
            }
        }

        // The purchases owned among the skus asked for.
        public static void queryInventory(string[] inventorySkus)
        {
            List<Purchase> found = new List<Purchase>();
            foreach (string sku in inventorySkus)
            {
                if (!skus.ContainsKey(sku))
                {
                    if (OpenIABEventManager.queryInventoryFailedEvent != null)
                    {
                        OpenIABEventManager.queryInventoryFailedEvent("sku not mapped: " + sku);
                    }
                    return;
                }
                found.AddRange(owned.FindAll(p => p.Sku == sku));
            }
            if (OpenIABEventManager.queryInventorySucceededEvent != null)
            {
                OpenIABEventManager.queryInventorySucceededEvent(new Inventory(found));
            }
        }

        public static void consumeProduct(Purchase purchase)
        {
            owned.Remove(purchase);
            if (OpenIABEventManager.consumePurchaseSucceededEvent != null)
            {
                OpenIABEventManager.consumePurchaseSucceededEvent(purchase);
            }
        }

        /// <summary>
        /// Events fire during this call here, where OpenIAB answers after the store's purchase
        /// flow.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!testStorePays)
            {
                if (OpenIABEventManager.purchaseFailedEvent != null)
                {
                    OpenIABEventManager.purchaseFailedEvent(1, "no store here: " + sku + " is not paid");
                }
                return;
            }
            Purchase purchase = new Purchase { Sku = sku };
            owned.Add(purchase);
            if (OpenIABEventManager.purchaseSucceededEvent != null)
            {
                OpenIABEventManager.purchaseSucceededEvent(purchase);
            }
        }
    }
}
