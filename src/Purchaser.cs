/*
 * Sets up in-app purchasing for a fixed list of product IDs and turns each delivered store
 * purchase into saved player rewards. One instance survives scene loads as insatnce, while the
 * store controller and extension provider are static and set only by OnInitialized; every buy or
 * restore request checks them first. UI code calls BuyItesms with a numeric item id, which a small
 * wrapper turns into a BuyProductID call. The store then answers asynchronously in ProcessPurchase
 * or OnPurchaseFailed. Rewards are written straight into PlayerPrefs keys named in
 * SharedPreferences, and each outcome sends an analytics event and schedules RemovePCircle by
 * name.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set by the first Awake only; any later copy destroys its own GameObject instead of replacing
    /// this.
    /// </summary>
    public static Purchaser insatnce;

    /// <summary>
    /// Store product identifiers: the same strings are registered in InitializePurchasing and
    /// compared ordinally in ProcessPurchase, so an edit here changes both places but must still
    /// match the ID configured in the store.
    /// </summary>
    public static string COINS_1500 = "com.zaldafen.chef.cooking.time.1500coins";
    public static string COINS_5k = "com.zaldafen.chef.cooking.time.5000coins";
    public static string COINS_20k = "com.zaldafen.chef.cooking.time.20000coins";
    public static string GEMS_50 = "com.zaldafen.chef.cooking.time.50gems";
    public static string GEMS_300 = "com.zaldafen.chef.cooking.time.300gems";
    public static string GEMS_1500 = "com.zaldafen.chef.cooking.time.20gems";
    public static string COMBO_1 = "com.zaldafen.chef.cooking.time.combodeal1";
    public static string COMBO_2 = "com.zaldafen.chef.cooking.time.combodeal2";
    public static string COMBO_3 = "com.zaldafen.chef.cooking.time.combodeal3";
    public static string LEVEL2 = "com.zaldafen.chef.cooking.time.level2";
    public static string LEVEL3 = "com.zaldafen.chef.cooking.time.level3";
    public static string LEVEL4 = "com.zaldafen.chef.cooking.time.level4";
    public static string LEVEL5 = "com.zaldafen.chef.cooking.time.level5";
    public static string UNLOCK_ALL_WORLDS = "com.zaldafen.chef.cooking.time.unlockallworld";
    public static string GET_MORE_TIME = "com.zaldafen.chef.cooking.time.getmoretime";
    public static string GET_UNLIMITED_LIFES = "com.zaldafen.chef.cooking.time.getunlimitedlifes";
    public static string GET_UNLIMITED_TIME = "com.zaldafen.chef.cooking.time.getunlimitedtime";
    public static string UPDATE_LIFE = "com.zaldafen.chef.cooking.time.updatelife";
    public static string SpecialOffer = "com.zaldafen.chef.cooking.time.specialoffer";
    public static string NO_ADDS = "com.zaldafen.chef.cooking.time.noads";

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Receives the ProgressCircle copy created by RestorePurchases and is overwritten on each
    /// restore.
    /// </summary>
    public GameObject pCircle;
    public GameObject ProgressCircle;

    private void Awake()
    {
        // The first instance keeps itself across scene loads and returns early, so the Destroy
        // below only runs for later copies, such as one created when this scene loads again.
        if (insatnce == null)
        {
            insatnce = this;
            DontDestroyOnLoad(this.gameObject);
            return;
        }
        Destroy(this.gameObject);
    }

    void Start()
    {
        // The store references are static, so an instance created after initialization skips this;
        // InitializePurchasing also checks IsInitialized itself.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Registers every product with its type and starts asynchronous initialization; this object is
    /// passed as the listener for the init result and for all later purchase callbacks.
    /// </summary>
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

        // Coin and gem packs are consumable, so they can be bought again and again, and each
        // purchase runs its ProcessPurchase branch anew.
        builder.AddProduct(COINS_1500, ProductType.Consumable);
        builder.AddProduct(COINS_5k, ProductType.Consumable);
        builder.AddProduct(COINS_20k, ProductType.Consumable);

        builder.AddProduct(GEMS_50, ProductType.Consumable);
        builder.AddProduct(GEMS_300, ProductType.Consumable);
        builder.AddProduct(GEMS_1500, ProductType.Consumable);

        // These products are non-consumable, owned once in the store; RestorePurchases can deliver
        // them again through ProcessPurchase.
        builder.AddProduct(COMBO_1, ProductType.NonConsumable);
        builder.AddProduct(COMBO_2, ProductType.NonConsumable);
        builder.AddProduct(COMBO_3, ProductType.NonConsumable);
        builder.AddProduct(SpecialOffer, ProductType.NonConsumable);
        builder.AddProduct(NO_ADDS, ProductType.NonConsumable);

        builder.AddProduct(LEVEL2, ProductType.NonConsumable);
        builder.AddProduct(LEVEL3, ProductType.NonConsumable);
        builder.AddProduct(LEVEL4, ProductType.NonConsumable);
        builder.AddProduct(LEVEL5, ProductType.NonConsumable);

        builder.AddProduct(UNLOCK_ALL_WORLDS, ProductType.NonConsumable);

        builder.AddProduct(GET_MORE_TIME, ProductType.NonConsumable);
        builder.AddProduct(GET_UNLIMITED_TIME, ProductType.NonConsumable);
        builder.AddProduct(UPDATE_LIFE, ProductType.NonConsumable);
        builder.AddProduct(GET_UNLIMITED_LIFES, ProductType.NonConsumable);

        // Until OnInitialized runs, BuyProductID and RestorePurchases only log and return.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// The ID should be one registered in InitializePurchasing; any other ID finds no product and
    /// takes the failure branch below.
    /// </summary>
    public void BuyProductID(string productId)
    {
        Debug.LogError("ProductID" + productId);
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.LogError(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.LogError("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // Both failure paths schedule RemovePCircle after one second; Invoke looks the
                // method up by its string name, so renaming that method breaks these calls.
                Invoke("RemovePCircle", 1f);
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.LogError("BuyProductID FAIL. Not initialized.");
            Invoke("RemovePCircle", 1f);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.LogError("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            // ... begin restoring purchases
            Debug.LogError("RestorePurchases started ...");
            // The circle is parented under the object named Canvas in the current scene;
            // GameObject.Find gives null when there is none, so the scene needs one before a
            // restore.
            pCircle = Instantiate(ProgressCircle);
            pCircle.transform.SetParent(GameObject.Find("Canvas").transform, false);

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.LogError("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
            // This delay is fixed at two seconds and does not wait for the restore callback or for
            // any restored ProcessPurchase calls.
            Invoke("RemovePCircle", 2f);
        }
        // Otherwise ...
        else
        {
            // ... report that restoring is not supported here
            Debug.LogError("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            Invoke("RemovePCircle", 2f);
        }
    }

    /// <summary>
    /// Setting both static references here is what makes IsInitialized true for every later buy and
    /// restore.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.LogError("OnInitialized: PASS");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

    }

    /// <summary>
    /// Both references stay null, so buys and restores keep failing as not initialized unless
    /// InitializePurchasing is called again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.LogError("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Unity IAP calls this for each delivered purchase, restored ones included; the product ID is
    /// compared against each constant in turn and the first match applies its reward.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Example: with 1200 coins stored, this branch leaves 2700 under the coins key.
        if (String.Equals(args.purchasedProduct.definition.id, COINS_1500, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //**-//                  Adding coins               -//**
            AddCoins(1500);
            // The analytics call takes a category, a message, an item type and an amount; coin and
            // gem packs send their amount, and all other products send 1.
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Coins", 1500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_5k, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddCoins(5000);
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Coins", 5000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_20k, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddCoins(20000);
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Coins", 20000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GEMS_50, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddGems(50);
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Gems", 50);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GEMS_300, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddGems(300);
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Gems", 300);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GEMS_1500, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddGems(1500);
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Gems", 1500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COMBO_1, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //**-//         Adding combo_1 coins and gems           -//**
            AddCoins(50000);
            AddGems(1000);
            // Each combo pack also stores removeAds and its own purchased flag, both as the string
            // "true" rather than as an int.
            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
            PlayerPrefs.SetString(SharedPreferences.Combo_1_Purchased, "true");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "ComboPack_1", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COMBO_2, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //**-//         Adding combo_2 coins and gems           -//**
            AddCoins(100000);
            AddGems(2500);
            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
            PlayerPrefs.SetString(SharedPreferences.Combo_2_Purchased, "true");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "ComboPack_2", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COMBO_3, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //**-//         Adding combo_3 coins and gems           -//**
            AddCoins(200000);
            AddGems(5000);
            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
            PlayerPrefs.SetString(SharedPreferences.Combo_3_Purchased, "true");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "ComboPack_3", 1);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialOffer, StringComparison.Ordinal))
        {
            // The special offer grants 10000 coins and 100 gems, then sets its purchased flag and
            // removeAds.
            Debug.LogError("!!**--HERE IN SPECIAL OFFER--**!!");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            AddCoins(10000);
            AddGems(100);
            PlayerPrefs.SetString(SharedPreferences.isSpecialOfferPurchased, "true");
            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Special_Offer", 1);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, NO_ADDS, StringComparison.Ordinal))
        {

            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");

            // The 2000-coin bonus is only given when the fromAdsPopup key holds "true"; the key is
            // reset to "false" here, so the bonus is paid once each time that key is set.
            if (PlayerPrefs.GetString("fromAdsPopup") == "true")
            {
                Debug.LogError("NoAds Popup Purchased Successfully.");
                PlayerPrefs.SetString("fromAdsPopup", "false");
                AddCoins(2000);
            }
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Remove_Ads", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, LEVEL2, StringComparison.Ordinal))
        {

            Debug.LogError("*!*!**RES 1 PURCHASED Successfully**!*!*");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Which restaurant flag this product sets depends on canRate: exactly "NO" sets
            // restaurant 4, and any other value or no value sets restaurant 3. UNLOCK_ALL_WORLDS
            // makes the same choice.
            if (PlayerPrefs.GetString(SharedPreferences.canRate) == "NO")
            {

                PlayerPrefs.SetString(SharedPreferences.isRestaurant4Unlocked, "yes");
            }
            else
            {
                PlayerPrefs.SetString(SharedPreferences.isRestaurant3Unlocked, "yes");
            }

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Level_2", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, LEVEL3, StringComparison.Ordinal))
        {

            Debug.LogError("*!*!**RES 2 PURCHASED Successfully**!*!*");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // LEVEL3, LEVEL4 and LEVEL5 set restaurant flags 0, 1 and 2 respectively, with the
            // value "yes" rather than "true".
            PlayerPrefs.SetString(SharedPreferences.isRestaurant0Unlocked, "yes");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Level_3", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, LEVEL4, StringComparison.Ordinal))
        {

            Debug.LogError("*!*!**RES 3 PURCHASED Successfully**!*!*");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.isRestaurant1Unlocked, "yes");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Level_4", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, LEVEL5, StringComparison.Ordinal))
        {

            Debug.LogError("*!*!**RES 4 PURCHASED Successfully**!*!*");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.isRestaurant2Unlocked, "yes");
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Level_5", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_ALL_WORLDS, StringComparison.Ordinal))
        {

            Debug.LogError("!!**--HERE IN ALL WORLD--**!!");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Sets restaurant flags 0, 1 and 2, plus 4 or 3 by the canRate test, then removeAds
            // and the all-restaurants flag; with canRate "NO", restaurant 3's flag is not written
            // by this product.
            PlayerPrefs.SetString(SharedPreferences.isRestaurant1Unlocked, "yes");
            PlayerPrefs.SetString(SharedPreferences.isRestaurant0Unlocked, "yes");

            if (PlayerPrefs.GetString(SharedPreferences.canRate) == "NO")
            {

                PlayerPrefs.SetString(SharedPreferences.isRestaurant4Unlocked, "yes");
            }
            else
            {
                PlayerPrefs.SetString(SharedPreferences.isRestaurant3Unlocked, "yes");
            }

            PlayerPrefs.SetString(SharedPreferences.isRestaurant2Unlocked, "yes");
            PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
            PlayerPrefs.SetString(SharedPreferences.isAllRestaurantsUnlocked, "yes");

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "All_worlds", 1);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, GET_MORE_TIME, StringComparison.Ordinal))
        {

            Debug.LogError("TIME 30 is PURCHASED......");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Only a purchased flag is stored here; no time amount is written.
            PlayerPrefs.SetString(SharedPreferences.isTime30Purchased, "true");

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "More_Time", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GET_UNLIMITED_TIME, StringComparison.Ordinal))
        {

            Debug.LogError("UNLIMITED TIME is PURCHASED......");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.isUnlimitedTimePurchased, "true");

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Unlimited_Time", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UPDATE_LIFE, StringComparison.Ordinal))
        {

            Debug.LogError("LIFE 05 is PURCHASED......");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.isFiveLifePurchased, "true");


            // Sets the maximum life count to 5 and then adds 5 lives through InitScript.Instance.
            PlayerPrefs.SetInt(SharedPreferences.NoOfMaximumLife, 5);
            InitScript.Instance.AddLife(5);

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Update_Life", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GET_UNLIMITED_LIFES, StringComparison.Ordinal))
        {

            Debug.LogError("UNLIMITED LIFE is PURCHASED......");
            Debug.LogError(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetString(SharedPreferences.isUnlimitedLifePurchased, "true");


            // Writes the same maximum of 5 and adds the same 5 lives as UPDATE_LIFE; the two
            // products differ only in which flag they set.
            PlayerPrefs.SetInt(SharedPreferences.NoOfMaximumLife, 5);
            InitScript.Instance.AddLife(5);

            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "Unlinited_life", 1);
        }
        else
        {
            // An ID not matched above is still treated as handled: it is logged, reported as
            // ItemNotExisted and completed below.
            FacebookManager.Instance.FBAnalyticsIAP("InApp", "IAP is completed with a success", "ItemNotExisted", 1);
            Debug.LogError("Some Thing is Purchased !");
        }


        // Every branch reaches this point, so RemovePCircle is scheduled three seconds after any
        // processed purchase. Because Complete is returned for every product, the store does not
        // deliver the purchase again; its reward exists only in the PlayerPrefs writes above.
        Invoke("RemovePCircle", 3f);
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific ID, sends the failure reason as the analytics message and schedules
    /// RemovePCircle after one second.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.LogError(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // The item name sent here is product.ToString(), unlike the fixed item names used in
        // ProcessPurchase.
        FacebookManager.Instance.FBAnalyticsIAP("InApp", failureReason.ToString(), product.ToString(), 1);
        Invoke("RemovePCircle", 1f);
    }

    /// <summary>
    /// This is the target of every Invoke("RemovePCircle", ...) in this class, found by name; its
    /// body is empty, so the scheduled calls run no code.
    /// </summary>
    private void RemovePCircle()
    {
    }



    /// <summary>
    /// Maps UI item numbers 1 to 20 to purchases; any other number falls to default and does
    /// nothing.
    /// </summary>
    public void BuyItesms(int itemId)
    {
        // With no network reachable, the request is dropped before the store is asked, with no log
        // and no RemovePCircle call.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // The numbers do not follow the order of the constants: 10 is no-ads, 11 the special offer
        // and 16 UNLOCK_ALL_WORLDS. For example, itemId 13 buys LEVEL3.
        switch (itemId)
        {
            case 1:
                BuyCoins1500Pack();
                break;
            case 2:
                BuyCoins5kPack();
                break;
            case 3:
                BuyCoins20kPack();
                break;

            case 4:
                BuyGems50Pack();
                break;
            case 5:
                BuyGems300Pack();
                break;
            case 6:
                BuyGems1500Pack();
                break;
            case 7:
                BuyComboPack1();
                break;
            case 8:
                BuyComboPack2();
                break;
            case 9:
                BuyComboPack3();
                break;
            case 10:
                BuyNoAdsPack();
                break;
            case 11:
                BuySpecialOfferPack();
                break;
            case 12:
                BuyLevel2Pack();
                break;
            case 13:
                BuyLevel3Pack();
                break;
            case 14:
                BuyLevel4Pack();
                break;
            case 15:
                BuyLevel5Pack();
                break;
            case 16:
                BuyUnlockAllLevelsPack();
                break;
            case 17:
                BuyMoreTimePack();
                break;
            case 18:
                BuyUnlimitedTimePack();
                break;
            case 19:
                BuyUpdateLifePack();
                break;
            case 20:
                BuyUnlimitedLifePack();
                break;
            default:
                break;
        }
    }

    void BuyCoins1500Pack()
    {
        // Each wrapper forwards one product constant to BuyProductID. The public time and life
        // wrappers can also be called directly, which skips the reachability check in BuyItesms.
        BuyProductID(COINS_1500);
    }

    void BuyCoins20kPack()
    {
        BuyProductID(COINS_20k);
    }

    void BuyCoins5kPack()
    {
        BuyProductID(COINS_5k);
    }

    void BuyGems50Pack()
    {
        BuyProductID(GEMS_50);
    }

    void BuyGems300Pack()
    {
        BuyProductID(GEMS_300);
    }

    void BuyGems1500Pack()
    {
        BuyProductID(GEMS_1500);
    }

    void BuyComboPack1()
    {
        BuyProductID(COMBO_1);
    }

    void BuyComboPack2()
    {
        BuyProductID(COMBO_2);
    }

    void BuyComboPack3()
    {
        BuyProductID(COMBO_3);
    }
    //..............Restaurant Unlocking & REmove Ads...................//

    void BuyLevel2Pack()
    {
        BuyProductID(LEVEL2);
    }

    void BuyLevel3Pack()
    {
        BuyProductID(LEVEL3);
    }

    void BuyLevel4Pack()
    {
        BuyProductID(LEVEL4);
    }

    void BuyLevel5Pack()
    {
        BuyProductID(LEVEL5);
    }

    void BuyUnlockAllLevelsPack()
    {
        BuyProductID(UNLOCK_ALL_WORLDS);
    }

    /////////////////////////ANOTHER REST PACK //////////////////
    public void BuyMoreTimePack()
    {
        BuyProductID(GET_MORE_TIME);
    }

    public void BuyUnlimitedTimePack()
    {
        BuyProductID(GET_UNLIMITED_TIME);
    }

    public void BuyUpdateLifePack()
    {
        BuyProductID(UPDATE_LIFE);
    }

    public void BuyUnlimitedLifePack()
    {
        BuyProductID(GET_UNLIMITED_LIFES);
    }

    void BuySpecialOfferPack()
    {
        BuyProductID(SpecialOffer);
    }

    void BuyNoAdsPack()
    {
        BuyProductID(NO_ADDS);
    }

    //...............ADDING COINS..............//
    void AddCoins(int coins)
    {

        // Reads the saved total, 0 when the key is unset, and writes back the total plus coins;
        // for example, 1200 stored plus COMBO_1's 50000 gives 51200.
        PlayerPrefs.SetInt(SharedPreferences.coinsCount, PlayerPrefs.GetInt(SharedPreferences.coinsCount) + coins);
    }

    //............Adding Gems............//
    void AddGems(int gems)
    {
        // Gems are kept under the diamondsCount key; 300 stored plus GEMS_50 gives 350.
        PlayerPrefs.SetInt(SharedPreferences.diamondsCount, PlayerPrefs.GetInt(SharedPreferences.diamondsCount) + gems);
    }

    void LoadSceneAgain()
    {
        // Loads build index 1 synchronously, the same scene index that LoadingScript loads
        // asynchronously.
        SceneManager.LoadScene(1);
    }
}
