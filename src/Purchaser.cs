/*
 * Sets up Unity IAP with eleven Google Play consumables and reports each purchase outcome to a
 * single one-shot IapResult listener. Init starts asynchronous initialization; OnInitialized then
 * stores the controller and extension provider in static fields that every instance shares and
 * that BuyProductID and RestorePurchases require. A caller subscribes to IapResult and calls
 * BuyProductID. The store answers through ProcessPurchase, which hides UiWait, gives the listener
 * true for a known product or false otherwise, clears it and reports revenue via GA_Purchase. On
 * failure it answers through OnPurchaseFailed, which hides UiWait and drops the listener without
 * calling it.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Facebook.Unity;
using GameAnalyticsSDK;
using System.Collections.Generic;

public class Purchaser : IStoreListener
{
    /// <summary>
    /// These are the same eleven IDs that InitializePurchasing registers and ProcessPurchase
    /// compares, but those methods spell the strings out as literals, so a changed ID must be
    /// edited in every place.
    /// </summary>
    private const string product_1 = "com.hg.highstreet11";
    private const string product_2 = "com.hg.highstreet12";
    private const string product_3 = "com.hg.highstreet13";
    private const string product_4 = "com.hg.highstreet14";
    private const string product_5 = "com.hg.highstreet15";
    private const string product_6 = "com.hg.highstreet16";
    private const string product_7 = "com.hg.highstreet17";
    private const string product_8 = "com.hg.highstreet18";
    private const string product_9 = "com.hg.highstreet19";
    private const string product_10 = "com.hg.highstreet20";
    private const string product_11 = "com.hg.highstreet21";
    /// <summary>
    /// The BuyConsumable, BuyNonConsumable and BuySubscription wrappers hand these generic IDs to
    /// BuyProductID, which proceeds only if the store controller holds a product with that ID.
    /// </summary>
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    /// <summary>
    /// Static, so one initialization serves every Purchaser instance; it is set only by
    /// OnInitialized and, together with m_StoreExtensionProvider, marks the store as ready.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// One-shot purchase listener: ProcessPurchase invokes it once with true or false and then sets
    /// it to null, and ClearEvent and OnPurchaseFailed also null it, so a caller must subscribe
    /// again before each purchase.
    /// </summary>
    public event Action<bool> IapResult;

    public void Init()
    {
        // Checks only the controller; InitializePurchasing repeats the check on both static
        // fields.
        if (Purchaser.m_StoreController == null)
        {
            Debug.Log("Purchaser InitializePurchasing--------------");
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Both static fields are filled together in OnInitialized, so this returns early after a
        // successful initialization; before that callback arrives, another call starts a new
        // Initialize.
        if (this.IsInitialized())
        {
            return;
        }
        // The standard module picks the store for the running platform; no extra modules are
        // added.
        ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);
        // Every product is consumable, and its IDs table maps the same string as its Google Play
        // store-specific ID, so ProcessPurchase finds the generic ID in definition.id.
        configurationBuilder.AddProduct("com.hg.highstreet11", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet11",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet12", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet12",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet13", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet13",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet14", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet14",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet15", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet15",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet16", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet16",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet17", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet17",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet18", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet18",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet19", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet19",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet20", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet20",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        configurationBuilder.AddProduct("com.hg.highstreet21", ProductType.Consumable, new IDs
        {
            {
                "com.hg.highstreet21",
                new string[]
                {
                    "GooglePlay"
                }
            }
        });
        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed on
        // this object, which is passed in as the IStoreListener.
        UnityPurchasing.Initialize(this, configurationBuilder);
    }

    public void ClearEvent()
    {
        // Removes every subscriber at once; assigning null to the event works here only because
        // the event is declared in this class.
        bool flag = this.IapResult != null;
        if (flag)
        {
            this.IapResult = null;
        }
    }

    /// <summary>
    /// True only after OnInitialized has run; OnInitializeFailed leaves both fields null.
    /// </summary>
    private bool IsInitialized()
    {
        return Purchaser.m_StoreController != null && Purchaser.m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// The three Buy wrappers only fix the ID passed to BuyProductID; all the checks happen there.
    /// </summary>
    public void BuyConsumable()
    {
        this.BuyProductID(Purchaser.kProductIDConsumable);
    }

    public void BuyNonConsumable()
    {
        this.BuyProductID(Purchaser.kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        this.BuyProductID(Purchaser.kProductIDSubscription);
    }

    public void BuyProductID(string productId)
    {
        bool flag = this.IsInitialized();
        if (flag)
        {
            // WithID yields null for an ID that was never registered, and availableToPurchase is
            // false when the store did not return the product, so both cases end in the log below
            // without a purchase.
            Product product = Purchaser.m_StoreController.products.WithID(productId);
            bool flag2 = product != null && product.availableToPurchase;
            if (flag2)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Returns before the purchase finishes; the outcome comes back later through
                // ProcessPurchase or OnPurchaseFailed, and until then nothing here touches UiWait
                // or IapResult.
                Purchaser.m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        bool flag = !this.IsInitialized();
        if (flag)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
        }
        else
        {
            // Restoring is attempted only on iOS and macOS players, where the Apple extension
            // exists; every other platform just logs.
            bool flag2 = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
            if (flag2)
            {
                Debug.Log("RestorePurchases started ...");
                IAppleExtensions extension = Purchaser.m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // The callback only reports whether the restore request ran; the restored
                // transactions themselves arrive through ProcessPurchase, like new purchases.
                extension.RestoreTransactions(delegate (bool result)
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Storing both references is what makes IsInitialized true and lets BuyProductID and
        // RestorePurchases proceed.
        Purchaser.m_StoreController = controller;
        Purchaser.m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs. The static fields stay null, so purchase calls keep logging that the store is
        // not initialized, and a later Init call can try again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Compares the purchased definition ID ordinally, so case and spelling must match the
    /// registered IDs exactly. Example: with a listener attached and ID com.hg.highstreet13, UiWait
    /// is hidden, the listener receives true and is cleared, and GA_Purchase reports 19.99 USD. An
    /// unknown ID gives the listener false and reports nothing. Every path returns Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool flag = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet11", StringComparison.Ordinal);
        if (flag)
        {
            // The UiWait hide, the listener call and the revenue report all sit inside this check,
            // so with no subscriber only the log line runs.
            bool flag2 = this.IapResult != null;
            if (flag2)
            {
                UiWait.Self.Hide();
                // The listener is invoked before the field is cleared, and setting it to null
                // afterwards ensures it fires only once per purchase.
                this.IapResult(true);
                this.IapResult = null;
                // This price string is the amount reported to analytics for this product; each
                // branch below carries its own.
                this.GA_Purchase("com.hg.highstreet11", "4.99");
            }
            Debug.Log("purchase 150钻石");
        }
        else
        {
            // The second product follows the identical flow and reports 9.99.
            bool flag3 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet12", StringComparison.Ordinal);
            if (flag3)
            {
                bool flag4 = this.IapResult != null;
                if (flag4)
                {
                    UiWait.Self.Hide();
                    this.IapResult(true);
                    this.IapResult = null;
                    this.GA_Purchase("com.hg.highstreet12", "9.99");
                }
                Debug.Log("purchase 325钻石");
            }
            else
            {
                bool flag5 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet13", StringComparison.Ordinal);
                if (flag5)
                {
                    bool flag6 = this.IapResult != null;
                    if (flag6)
                    {
                        UiWait.Self.Hide();
                        this.IapResult(true);
                        this.IapResult = null;
                        this.GA_Purchase("com.hg.highstreet13", "19.99");
                    }
                    Debug.Log("purchase 700钻石");
                }
                else
                {
                    bool flag7 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet14", StringComparison.Ordinal);
                    if (flag7)
                    {
                        bool flag8 = this.IapResult != null;
                        if (flag8)
                        {
                            UiWait.Self.Hide();
                            this.IapResult(true);
                            this.IapResult = null;
                            this.GA_Purchase("com.hg.highstreet14", "49.99");
                        }
                        Debug.Log("purchase 1875钻石");
                    }
                    else
                    {
                        bool flag9 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet15", StringComparison.Ordinal);
                        if (flag9)
                        {
                            bool flag10 = this.IapResult != null;
                            if (flag10)
                            {
                                UiWait.Self.Hide();
                                this.IapResult(true);
                                this.IapResult = null;
                                this.GA_Purchase("com.hg.highstreet15", "99.99");
                            }
                            Debug.Log("purchase 5000钻石");
                        }
                        else
                        {
                            // The remaining IDs are handled the same way, and only the reported
                            // price differs: 7.99, 2.99, 3.99, 5.99, 4.99 and 4.99 in order.
                            bool flag11 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet16", StringComparison.Ordinal);
                            if (flag11)
                            {
                                bool flag12 = this.IapResult != null;
                                if (flag12)
                                {
                                    UiWait.Self.Hide();
                                    this.IapResult(true);
                                    this.IapResult = null;
                                    this.GA_Purchase("com.hg.highstreet16", "7.99");
                                }
                                Debug.Log("purchase Discounted products");
                            }
                            else
                            {
                                bool flag13 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet17", StringComparison.Ordinal);
                                if (flag13)
                                {
                                    bool flag14 = this.IapResult != null;
                                    if (flag14)
                                    {
                                        UiWait.Self.Hide();
                                        this.IapResult(true);
                                        this.IapResult = null;
                                        this.GA_Purchase("com.hg.highstreet17", "2.99");
                                    }
                                    Debug.Log("purchase Special Deal");
                                }
                                else
                                {
                                    bool flag15 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet18", StringComparison.Ordinal);
                                    if (flag15)
                                    {
                                        bool flag16 = this.IapResult != null;
                                        if (flag16)
                                        {
                                            UiWait.Self.Hide();
                                            this.IapResult(true);
                                            this.IapResult = null;
                                            this.GA_Purchase("com.hg.highstreet18", "3.99");
                                        }
                                        Debug.Log("purchase Special Deal two");
                                    }
                                    else
                                    {
                                        bool flag17 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet19", StringComparison.Ordinal);
                                        if (flag17)
                                        {
                                            bool flag18 = this.IapResult != null;
                                            if (flag18)
                                            {
                                                UiWait.Self.Hide();
                                                this.IapResult(true);
                                                this.IapResult = null;
                                                this.GA_Purchase("com.hg.highstreet19", "5.99");
                                            }
                                            Debug.Log("purchase Discount package");
                                        }
                                        else
                                        {
                                            bool flag19 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet20", StringComparison.Ordinal);
                                            if (flag19)
                                            {
                                                bool flag20 = this.IapResult != null;
                                                if (flag20)
                                                {
                                                    UiWait.Self.Hide();
                                                    this.IapResult(true);
                                                    this.IapResult = null;
                                                    this.GA_Purchase("com.hg.highstreet20", "4.99");
                                                }
                                                Debug.Log("purchase Discount package");
                                            }
                                            else
                                            {
                                                bool flag21 = string.Equals(args.purchasedProduct.definition.id, "com.hg.highstreet21", StringComparison.Ordinal);
                                                if (flag21)
                                                {
                                                    bool flag22 = this.IapResult != null;
                                                    if (flag22)
                                                    {
                                                        UiWait.Self.Hide();
                                                        this.IapResult(true);
                                                        this.IapResult = null;
                                                        this.GA_Purchase("com.hg.highstreet21", "4.99");
                                                    }
                                                    Debug.Log("purchase Discount package");
                                                }
                                                else
                                                {
                                                    // Fallback for any ID not listed above: the listener
                                                    // is told false and no revenue is reported, but the
                                                    // transaction is still completed below.
                                                    bool flag23 = this.IapResult != null;
                                                    if (flag23)
                                                    {
                                                        UiWait.Self.Hide();
                                                        this.IapResult(false);
                                                        this.IapResult = null;
                                                    }
                                                    Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Complete tells Unity IAP the transaction is finished, so the consumable is not delivered
        // again and can be bought anew; this holds for unrecognized IDs as well.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        UiWait.Self.Hide();
        // The listener is dropped without being invoked, so a waiting caller receives neither true
        // nor false; UiWait is hidden first.
        this.ClearEvent();
        // Logs the store-specific ID, which for these products equals the generic one.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void GA_Purchase(string itemId, string Price)
    {
        // These are extra parameters attached to the Facebook purchase event.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("mygame_packagename", "com.is.idlestreet");
        // InvariantCulture makes the dot in strings such as 4.99 the decimal separator, whatever
        // the device locale.
        FB.LogPurchase((float)((int)float.Parse(Price, CultureInfo.InvariantCulture)), "USD", dictionary);
        // The same price string is parsed again for the GameAnalytics business event, which
        // records item type purchase, the product ID as the item ID and cart type none.
        GameAnalytics.NewBusinessEventGooglePlay("USD", (int)float.Parse(Price, CultureInfo.InvariantCulture), "purchase", itemId, "none", null, null);
    }
}
