/*
 * Sells four packs of in-game money through OpenIAB and adds each paid amount to a money total
 * stored in PlayerPrefs under "money". Awake subscribes the handlers to the static
 * OpenIABEventManager events, and OnDestroy removes the same handlers. Start loads the stored
 * total, maps each SKU to the Google store and initializes OpenIAB with the key. When billing is
 * supported, inventory is queried and any owned purchase is consumed. buy_money starts a purchase
 * by index, and the success handler credits the matching amount and saves it at once.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using OnePF;

public class Billing : MonoBehaviour
{

    /// <summary>
    /// These ids serve as both the in-app SKU and the store SKU in mapSku, and buy_money and
    /// OnPurchaseSucceded compare against them.
    /// </summary>
    public const string SKU_money_5k = "money_5k";
    public const string SKU_money_15k = "money_15k";
    public const string SKU_money_25k = "money_25k";
    public const string SKU_money_40k = "money_40k";

    /// <summary>
    /// Registered as the Google store key in the Options passed to OpenIAB.init in Start.
    /// </summary>
    public const string googleKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    /// <summary>
    /// Copy of PlayerPrefs "money", loaded in Start and written back after each credit.
    /// </summary>
    int money;
    /// <summary>
    /// Stays false until the request in wwwGETUrl finishes without an error.
    /// </summary>
    bool internetOn;
    /// <summary>
    /// Unity runs Awake before Start, so every handler is attached before OpenIAB.init can raise an
    /// event.
    /// </summary>
    void Awake()
    {
        OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
        OpenIABEventManager.queryInventorySucceededEvent += ProductDataReceived;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
    }

    /// <summary>
    /// The events are static, so without these removals they would keep calling handlers on a
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
        OpenIABEventManager.queryInventorySucceededEvent -= ProductDataReceived;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
    }

    void Start()
    {
        StartCoroutine(wwwGETUrl());// проверка интернет соединения
        money = PlayerPrefs.GetInt("money");

        // Each SKU maps to the same id on the Google store, and all four are mapped before init is
        // called.
        OpenIAB.mapSku(SKU_money_5k, OpenIAB_Android.STORE_GOOGLE, SKU_money_5k);

        OpenIAB.mapSku(SKU_money_15k, OpenIAB_Android.STORE_GOOGLE, SKU_money_15k);

        OpenIAB.mapSku(SKU_money_25k, OpenIAB_Android.STORE_GOOGLE, SKU_money_25k);

        OpenIAB.mapSku(SKU_money_40k, OpenIAB_Android.STORE_GOOGLE, SKU_money_40k);

        Options options = new Options();
        options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googleKey);

        // Init reports its result through billingSupportedEvent or billingNotSupportedEvent.
        OpenIAB.init(options);
    }
    /// <summary>
    /// Makes one GET request and waits for it. A non-empty error sets internetOn to false, and any
    /// other result sets it to true.
    /// </summary>
    IEnumerator wwwGETUrl()
    {
        WWW www = new WWW("http://www.google.com");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            internetOn = false;
        }
        else
        {
            internetOn = true;
        }

    }

    void Update()
    {


    }

    /// <summary>
    /// Each call queries a single SKU, so up to four inventory success or failure events can
    /// follow.
    /// </summary>
    private void OnBillingSupported()
    {
        OpenIAB.queryInventory(new string[] { SKU_money_5k });
        OpenIAB.queryInventory(new string[] { SKU_money_15k });
        OpenIAB.queryInventory(new string[] { SKU_money_25k });
        OpenIAB.queryInventory(new string[] { SKU_money_40k });
    }

    private void OnBillingNotSupported(string error)
    {
        Debug.Log("Billing not supported: " + error);
    }

    private void OnQueryInventoryFailed(string error)
    {
        Debug.Log("Query inventory failed: " + error);
    }
    /// <summary>
    /// Consumes every purchase in the reported inventory so the pack can be bought again. No money
    /// is credited here. An empty inventory skips the loop.
    /// </summary>
    private void ProductDataReceived(Inventory inv)
    {
        List<Purchase> purchases = inv.GetAllPurchases();

        for (int i = 0; i < purchases.Count; i++)
        {
            OpenIAB.consumeProduct(purchases[i]);
        }
    }

    /// <summary>
    /// Adds the amount for the SKU and saves it. For example, 1000 plus a money_15k purchase gives
    /// 16000. An unknown SKU changes nothing.
    /// </summary>
    private void OnPurchaseSucceded(Purchase purchase)
    {
        if (purchase.Sku == SKU_money_5k)
        {
            money = money + 5000; PlayerPrefs.SetInt("money", money);
        }
        if (purchase.Sku == SKU_money_15k)
        {
            money = money + 15000; PlayerPrefs.SetInt("money", money);
        }
        if (purchase.Sku == SKU_money_25k)
        {
            money = money + 25000; PlayerPrefs.SetInt("money", money);
        }
        if (purchase.Sku == SKU_money_40k)
        {
            money = money + 40000; PlayerPrefs.SetInt("money", money);
        }
    }
    /// <summary>
    /// Index 0 to 3 selects the 5k to 40k pack, and any other value starts no purchase. An empty
    /// string is passed as the developer payload.
    /// </summary>
    public void buy_money(int id_buy)
    {
        if (id_buy == 0)
        {
            OpenIAB.purchaseProduct(SKU_money_5k, string.Empty);

        }
        if (id_buy == 1)
        {
            OpenIAB.purchaseProduct(SKU_money_15k, string.Empty);

        }
        if (id_buy == 2)
        {
            OpenIAB.purchaseProduct(SKU_money_25k, string.Empty);

        }
        if (id_buy == 3)
        {
            OpenIAB.purchaseProduct(SKU_money_40k, string.Empty);

        }

    }

    /// <summary>
    /// Only the message is logged; errorCode is ignored.
    /// </summary>
    private void OnPurchaseFailed(int errorCode, string error)
    {
        Debug.Log("Purchase failed: " + error);
    }

    private void OnConsumePurchaseSucceeded(Purchase purchase)
    {
        Debug.Log("Consume purchase succeded: " + purchase.ToString());
    }

    private void OnConsumePurchaseFailed(string error)
    {
        Debug.Log("Consume purchase failed: " + error);
    }

    /// <summary>
    /// The restore handlers only log and credit no money.
    /// </summary>
    private void OnTransactionRestored(string sku)
    {
        Debug.Log("Transaction restored: " + sku);
    }

    private void OnRestoreSucceeded()
    {
        Debug.Log("Transactions restored successfully");
    }

    private void OnRestoreFailed(string error)
    {
        Debug.Log("Transaction restore failed: " + error);
    }
}
