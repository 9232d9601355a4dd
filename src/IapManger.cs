/*
 * Connects the gift shop to Unity Purchasing: on Start it registers each gift that has a store id
 * as a product, then handles the store's callbacks. BuyProductID starts a purchase,
 * ProcessPurchase grants the matching gift's items through initGiftItem1.getItems, and every
 * outcome is also sent as a PURCHASE analytics event. The controller and the extension provider
 * are static, so one successful initialization serves every later instance.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System.Collections.Generic;

public class IapManger : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private static IapManger _instance;

    public static IapManger instance
    {
        get { return _instance; }
    }

    public void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    public void Start()
    {
        // This relies on GiftShopConfig's Awake having run, which Unity does before Start for
        // objects present when the scene loads. A static controller left by an earlier instance
        // skips re-initialization.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        // Reading instance here triggers GiftShopConfig's lazy CSV load if it has not yet
        // happened.
        int count = GiftShopConfig.instance._Gifts.Count;
        for (int i = 0; i < count; i++)
        {
            GiftItemConfigInstanceCSV buyItemConfig = GiftShopConfig.instance._Gifts[i];
            if (buyItemConfig.strStoreType.Length > 0)
            {
                ProductType type = ProductType.Consumable;
                // storetype_subtype selects the product kind: 0 gives a consumable that can be
                // bought again, and any other value gives a non-consumable.
                if (buyItemConfig.StoreType_subType != 0)
                {
                    type = ProductType.NonConsumable;
                }
                builder.AddProduct(buyItemConfig.strStoreType.Trim(), type);
            }

        }

        // Initialization completes asynchronously through OnInitialized or OnInitializeFailed;
        // until OnInitialized stores the controller, BuyProductID refuses every purchase.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// When the store is not ready, or the id is unknown or unavailable, this only writes a log
    /// line. On success the outcome arrives later through ProcessPurchase or OnPurchaseFailed, not
    /// as a return value.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {

                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));



                AnalyticsUtil analyticsUtilIns = UnityGlobalObject<AnalyticsUtil>.GetInstance();
                string category = "PURCHASE";
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("Name", "BuyRequest");
                data.Add("ContentId", product.definition.id);
                data.Add("ContentType", product.definition.type.ToString());
                data.Add("Count", "1");
                data.Add("Currency", "USA");
                analyticsUtilIns.LogEvent(category, data);

                m_StoreController.InitiatePurchase(product);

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

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // IsInitialized checks these two references, so purchases become possible only from this
        // point on.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;


        AnalyticsUtil analyticsUtilIns = UnityGlobalObject<AnalyticsUtil>.GetInstance();
        string category = "PURCHASE";
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Name", "Initialize");
        data.Add("Result", "OK");
        analyticsUtilIns.LogEvent(category, data);

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);


        AnalyticsUtil analyticsUtilIns = UnityGlobalObject<AnalyticsUtil>.GetInstance();
        string category = "PURCHASE";
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Name", "Initialize");
        data.Add("Result", "FAIL");
        analyticsUtilIns.LogEvent(category, data);
    }

    /// <summary>
    /// Grants the first gift whose storetype equals the purchased product id and returns Complete,
    /// so the store treats the transaction as finished and does not deliver it again. Ids that
    /// match no gift are completed too, with nothing granted.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {        
        int count = GiftShopConfig.instance._Gifts.Count;
        for (int i = 0; i < count; i++)
        {
            GiftItemConfigInstanceCSV buyItemConfig = GiftShopConfig.instance._Gifts[i];
            if (buyItemConfig.strStoreType.Equals(args.purchasedProduct.definition.id))
            {
                // Adds every entry in the gift's type-to-count map to the saved totals straight
                // away.
                initGiftItem1.getItems(buyItemConfig.item._typecounts);                
                AnalyticsUtil analyticsUtilIns = UnityGlobalObject<AnalyticsUtil>.GetInstance();
                string category = "PURCHASE";
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("Name", "Purchase");
                data.Add("ContentId", args.purchasedProduct.definition.id);
                data.Add("ContentType", args.purchasedProduct.definition.type.ToString());
                data.Add("Count", "1");
                data.Add("Price", args.purchasedProduct.metadata.localizedPrice);
                data.Add("Currency", args.purchasedProduct.metadata.isoCurrencyCode);
                data.Add("Result", "OK");
                analyticsUtilIns.LogEvent(category, data);
                return PurchaseProcessingResult.Complete;
            }
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The log line names the store-specific id, while the analytics event uses the product's
        // own definition id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        AnalyticsUtil analyticsUtilIns = UnityGlobalObject<AnalyticsUtil>.GetInstance();
        string category = "PURCHASE";
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Name", "Purchase");
        data.Add("ContentId", product.definition.id);
        data.Add("ContentType", product.definition.type.ToString());
        data.Add("Count", "1");
        data.Add("Price", product.metadata.localizedPrice);
        data.Add("Currency", product.metadata.isoCurrencyCode);
        data.Add("Result", "FAIL");
        analyticsUtilIns.LogEvent(category, data);
    }
}
