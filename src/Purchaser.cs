/*
 * Sells and restores in-app products through Unity Purchasing and turns each delivered purchase
 * into saved game state. InitializePurchasing registers five consumable SP packs and two permanent
 * unlocks. The store's asynchronous OnInitialized callback fills the two static references that
 * every later query and purchase checks first. A buy or restore goes from BuyProductID or
 * RestorePurchases into the store, which calls ProcessPurchase back; that method credits SP or
 * sets an unlock in SaveData, saves, and logs an analytics event. Two static flags track whether a
 * restore is in progress and whether it delivered anything, and HaveRestoresPurchased reports that
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Static, so the connection outlives any one Purchaser instance; Start skips initialization
    /// while it is set, and it stays null after OnInitializeFailed.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased. Define the same identifiers
    // on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable and non-consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string kProductIDConsumableSP1 = "skijump_pro_50";
    public static string kProductIDConsumableSP2 = "skijump_pro_250";
    public static string kProductIDConsumableSP3 = "skijump_pro_750";
    public static string kProductIDConsumableSP4 = "skijump_pro_2500";
    public static string kProductIDConsumableSP5 = "skijump_pro_5000";

    /// <summary>
    /// Only these two non-consumables can mark a restore in ProcessPurchase; consumable deliveries
    /// never touch the restore flags.
    /// </summary>
    public static string kProductIDNonConsumableDoubleCoins = "skijump_pro_double_coins";
    public static string kProductIDNonConsumableRemoveAds = "skijump_pro_remove_ads";


    /// <summary>
    /// Only the first Purchaser to wake is stored here; a later one leaves it unchanged but still
    /// runs its own Start.
    /// </summary>
    static private Purchaser    s_instance = null;

    //is this the first time starting the game?
    //determine this by the purchaser's value for restoresPurchased if it works it means you have some
    //stale purchases -- else a new game...
    static bool m_haveRestoredPurchases = false; 
    /// <summary>
    /// True only between an Apple restore request and the first non-consumable that request
    /// delivers; any new buy clears it, so that delivery is not mistaken for a restore.
    /// </summary>
    static bool m_isRestoringPurchases = false;

    void Awake()
    {
        if( s_instance )
        {
            return;
        }
        
        s_instance = this;
    }

    static public Purchaser Instance() 
    { 
        return s_instance; 
    }

    /// <summary>
    /// The static controller check stops a second Purchaser from starting another initialization;
    /// if an earlier attempt failed, the controller is still null and this runs again.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductIDConsumableSP1, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableSP2, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableSP3, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableSP4, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableSP5, ProductType.Consumable);
        // Registering these two as NonConsumable lets the store hand them back through
        // ProcessPurchase on a restore, where the unlock is set again.
        builder.AddProduct(kProductIDNonConsumableDoubleCoins, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNonConsumableRemoveAds, ProductType.NonConsumable);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Read-and-clear: returns true once after a restore has delivered a non-consumable, then false
    /// until another restore delivers one, so only the first caller sees it.
    /// </summary>
    public bool HaveRestoresPurchased()
    {
        bool result = m_haveRestoredPurchases;
        m_haveRestoredPurchases = false;
        return result;
    }


    /// <summary>
    /// Both buy entry points take the same path; what counts is the product type registered in
    /// InitializePurchasing, not which method was called.
    /// </summary>
    public void BuyConsumable(string aProductName)
    {
        BuyProductID( aProductName );
    }




    public void BuyNonConsumable(string aProductName)
    {
        BuyProductID( aProductName );
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        m_isRestoringPurchases = false;
        // The restore flag is cleared just above, before this check, so even a failed attempt ends
        // restore tracking and the next delivery counts as a normal purchase.
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// True for any id the store knows, whether or not it is available to buy; callers can use it
    /// to decide whether GetLocalizedPriceForProduct has anything to show.
    /// </summary>
    public bool haveLocalizedPriceForProduct(string aProductString)
    {
        if (!IsInitialized())
        {
            return false;
        }

        Product product = m_StoreController.products.WithID( aProductString );

        if (product != null)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Returns the price text as the store formats it, currency symbol included, or an empty string
    /// when the store is not ready or the id is unknown, so UI code can test for empty instead of
    /// null.
    /// </summary>
    public string GetLocalizedPriceForProduct(string aProductString)
    {
        if (!IsInitialized())
        {
            return string.Empty;
        }

        Product product = m_StoreController.products.WithID( aProductString );

        if (product != null)
        {
            string aRealPrice = product.metadata.localizedPriceString;
            return aRealPrice;
        }

        return string.Empty;
    }

    /// <summary>
    /// Same lookup as the price getter, but yields the ISO currency code, a three-letter code; an
    /// empty string again means the store is not ready or the id is unknown.
    /// </summary>
    public string GetLocalizedCurrencyCodeForProduct(string aProductString)
    {
        if (!IsInitialized())
        {
            return string.Empty;
        }

        Product product = m_StoreController.products.WithID( aProductString );

        if (product != null)
        {
            string aCurrencyCode = product.metadata.isoCurrencyCode;
            return aCurrencyCode;
        }

        return string.Empty;
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            m_isRestoringPurchases = true;
            // The flag above is set before the request, so the ProcessPurchase calls that the
            // restore triggers can be told apart from fresh purchases; the callback below only
            // logs and never clears it.
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // Clearing the flag here means no earlier restore state lingers on platforms where
            // nothing is redelivered by this call.
            m_isRestoringPurchases = false;
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

    }


    /// <summary>
    /// Leaves both store references null, so IsInitialized stays false: buys and restores only log,
    /// the price getters return empty strings, and a later Start tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Called by the store for each delivered transaction, whether new or restored. Ids are
    /// compared ordinally, so case must match exactly; for example, a delivery of skijump_pro_250
    /// adds 250 SP and saves. Every branch, including an unrecognized id, returns Complete, which
    /// tells the store the transaction is finished and will not be delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSP1, StringComparison.Ordinal))
        {
            AwardSP(50);

            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSP2, StringComparison.Ordinal))
        {
            AwardSP(250);
            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSP3, StringComparison.Ordinal))
        {
            AwardSP(750);
            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSP4, StringComparison.Ordinal))
        {
            AwardSP(2500);
            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableSP5, StringComparison.Ordinal))
        {
            AwardSP(5000);
            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumableDoubleCoins, StringComparison.Ordinal))
        {
            // Only the first non-consumable delivered during a restore sees the flag true; it
            // marks the restore as having delivered and clears the flag, so a second unlock in the
            // same restore still updates SaveData but leaves the already-set result alone.
            if (m_isRestoringPurchases) 
            {
                m_haveRestoredPurchases = true;
            }
            m_isRestoringPurchases = false;
            // Saving at once keeps the unlock even if the app stops before the next save; a
            // restored delivery calls the same setter again.
            SaveData.Instance().SetHasBoughtDoubleCoins();
            SaveData.Instance().Save();

            LogIAP (args);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumableRemoveAds, StringComparison.Ordinal))
        {
            if (m_isRestoringPurchases) 
            {
                m_haveRestoredPurchases = true;
            }
            m_isRestoringPurchases = false;
            SaveData.Instance().SetHasBoughtNoAds();
            SaveData.Instance().Save();
            
            LogIAP (args);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }


        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Adds aValue SP to SaveData and saves at once, so the grant is stored before ProcessPurchase
    /// returns Complete and the store stops delivering it.
    /// </summary>
    void AwardSP(int aValue)
    {
        SaveData.Instance().addSP(aValue);
        SaveData.Instance().Save();
    }

    /// <summary>
    /// Sends one purchase event per delivered product, with quantity fixed at 1; revenue is the
    /// localized price string as the store formats it, not a number, and the content id is the
    /// product's localized title. Restored non-consumables are logged the same way as new
    /// purchases.
    /// </summary>
    void LogIAP(PurchaseEventArgs args)
    {
        Dictionary<string, string> IAP = new Dictionary<string, string>();

        IAP.Add("af_currency", args.purchasedProduct.metadata.isoCurrencyCode);
        IAP.Add("af_revenue", args.purchasedProduct.metadata.localizedPriceString);
        IAP.Add("af_content_id", args.purchasedProduct.metadata.localizedTitle);
        IAP.Add("af_quantity", "1");

        AppsFlyer.trackRichEvent ("af_purchase", IAP);
    }

    /// <summary>
    /// Only logs, using the store-specific id; SaveData is untouched and the restore flag is not
    /// reset, so it stays as the last buy or restore left it.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
