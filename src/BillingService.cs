/*
 * Runs the in-app purchase flow: it creates an AndroidBillingProvider on awake, fetches product
 * data on start for every ship that is for sale, caches the products by id and exposes purchase
 * and restore calls. Provider events feed three handlers. The fetch handler clears isFetching and
 * re-raises the result. The purchase handler stores the first receipt and raises
 * onPurchaseComplete with the product id, and the restore handler looks the id up in the cache and
 * raises the same onPurchaseComplete. Callers that arrive while a fetch is running wait in a
 * coroutine until it ends. EditorBillingProvider is a timed simulation of a provider, driven by
 * EditorBillingSettings.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using Prime31;

public class BillingService : SingletonBehaviour<BillingService>
{
    public const string ERROR_TIMEOUT = "ERROR_TIMEOUT";

    /// <summary>
    /// Raised with the product id both for successful purchases and for restored products, so
    /// listeners handle ownership the same way for each.
    /// </summary>
    public Action<string> onPurchaseComplete;

    /// <summary>
    /// Inspector settings and counters for EditorBillingProvider. fetched drives its hasData, and
    /// fetchTime and purchaseTime are the simulated delays in seconds. While error is set, any
    /// simulated fetch or purchase fails as soon as it checks the flag, and the active counters
    /// track operations in flight.
    /// </summary>
    [Serializable]
    public class EditorBillingSettings
    {
        public bool fetched;
        public bool error;
        public int activePurchases;
        public int activeFetches;
        public float fetchTime = 5f;
        public float purchaseTime = 5f;
        public List<EditorBillingProvider.IAPProductData> iapProducts;
    }

    private IBillingProvider provider;
    private Dictionary<string, IAPProduct> productData;

    public EditorBillingSettings editorSettings;

    /// <summary>
    /// The event subscriptions are made here, before Start issues the first fetch, so that fetch's
    /// result reaches provider_fetchComplete.
    /// </summary>
    protected override void SingletonAwake()
    {
        provider = new AndroidBillingProvider();
        
        provider.Init();
        provider.onFetchComplete += provider_fetchComplete;
        provider.onPurchaseComplete += provider_purchaseComplete;
        provider.onRestorePurchase += provider_restorePurchase;
    }

    void Start()
    {
        Debug.Log("Starting store controller");
        Fetch();
    }

    /// <summary>
    /// Runs for every purchase made through the provider, before the caller's completion handler.
    /// PlayerProfile.HasMadePurchase decides whether this receipt is the first one and is stored.
    /// </summary>
    void provider_purchaseComplete(bool success, string error, IAPProduct product, string receipt)
    {
        if (success)
        {
            Debug.Log("Purchase success for product " + product.productId);

            if (!PlayerProfile.HasMadePurchase()) {
                PlayerProfile.SaveFirstReceipt(receipt);
            }
            
			if (onPurchaseComplete != null)
            {
                onPurchaseComplete(product.productId);
            }
        }
        else
        {
            Debug.LogError("Purchase Failed for product " + (product == null ? string.Empty : product.productId));
        }
    }

    /// <summary>
    /// Product data counts as present once any fetch succeeds. A success with an empty list still
    /// creates an empty dictionary, so hasData becomes true with no products.
    /// </summary>
    public bool hasData
    {
        get
        {
            return productData != null;
        }
    }

    public bool fetchFailed
    {
        get;
        private set;
    }

    public bool isFetching
    {
        get;
        private set;
    }

    public event System.Action<bool> onFetchComplete;

    /// <summary>
    /// Clearing isFetching here is what ends a fetch. The provider raises this event before calling
    /// Fetch's callback, so both that callback and any WaitForFetch coroutine see isFetching as
    /// false.
    /// </summary>
    void provider_fetchComplete(bool success, List<IAPProduct> productList)
    {
        isFetching = false;

        if (success)
        {
            Debug.Log("Fetch complete in Store Controller");
        }
        else
        {
            Debug.Log("Fetch Failed!");
        }

        if (onFetchComplete != null)
        {
            onFetchComplete(success);
        }
    }

    /// <summary>
    /// Depends on the product cache: an id that was not fetched is logged as an error and never
    /// reported, which is why RestorePurchases fetches first.
    /// </summary>
    void provider_restorePurchase(string productId)
    {
        Debug.Log("Restoring product id " + productId);
        var product = GetProduct(productId);

        if(product == null)
        {
            Debug.LogError("Could not restore product " + productId + " because it could not be found");
        }
        else if(onPurchaseComplete != null)
        {
            onPurchaseComplete(product.productId);
        }
    }

    /// <summary>
    /// Starts a provider fetch only when no data is cached and none is running; otherwise the
    /// callback goes through WaitForFetch. If data is cached and no fetch is running, that
    /// coroutine finishes inside StartCoroutine and the callback gets true at once. During a fetch,
    /// it waits for the running fetch to end.
    /// </summary>
    public void Fetch(List<string> productIds, System.Action<bool> callback = null)
    {
        if (!hasData && !isFetching)
        {
            Debug.Log("No product data - fetching");
            Debug.Log("Fetching products: " + string.Join(",", productIds.ToArray()));

            // isFetching stays true until provider_fetchComplete clears it, not until this
            // method's callback runs.
            fetchFailed = false;
            isFetching = true;
            
            provider.Fetch(productIds, (success, data) =>
            {
                Debug.Log("Fetch complete in Billing Service: " + success);

                //extract into data structure
                if (success)
                {
                    // A new dictionary replaces any earlier one, and if the list holds an id
                    // twice, the last product wins.
                    productData = new Dictionary<string, IAPProduct>();
                    
                    foreach (var d in data)
                    {
                        productData[d.productId] = d;
                    }

                    Debug.Log("Fetched ids: " + string.Join(",", productData.Keys.ToArray()));
                }

                if (callback != null)
                {
                    callback(success);
                }
            });
        }
        else
        {
            Debug.Log("Attempted to fetch while already fetching");

            if (callback != null)
            {
                //return in a bit, once we've fetched
                StartCoroutine(WaitForFetch(callback));
            }
        }
    }

    /// <summary>
    /// Polls once per frame while a fetch runs, then reports whether any data exists rather than
    /// whether this particular fetch succeeded. A fetch that fails after an earlier success
    /// therefore still yields true.
    /// </summary>
    IEnumerator WaitForFetch(System.Action<bool> callback)
    {
        while(isFetching)
        {
            yield return null;
        }

        callback(hasData);
    }

    /// <summary>
    /// While a fetch runs, waits for it directly; otherwise defers to Fetch, which either fetches
    /// or answers from the cache.
    /// </summary>
    public void FetchOrWait(List<string> productIds, System.Action<bool> callback)
    {
        if (!isFetching)
        {
            Fetch(productIds, callback);
        }
        else
        {
            StartCoroutine(WaitForFetch(callback));
        }
    }

    public void Fetch(System.Action<bool> callback = null)
    {
        Fetch(GetAllProductIds(), callback);
    }

    public void FetchOrWait(System.Action<bool> callback)
    {
        FetchOrWait(GetAllProductIds(), callback);
    }

    /// <summary>
    /// Follows the provider convention that a failed purchase with a null or empty error was
    /// cancelled by the user. It is only meaningful when success is false, since successful
    /// purchases also carry no error.
    /// </summary>
    public static bool isCancelError(string error)
    {
        return string.IsNullOrEmpty(error);
    }

    /// <summary>
    /// The handler runs after the provider's onPurchaseComplete event for the same purchase,
    /// because the provider raises its event first.
    /// </summary>
    public void Purchase(IAPProduct product, bool isConsumable, System.Action<bool, string, IAPProduct, string> completionHandler)
    {
        provider.Purchase(product, isConsumable, (success, error, iapProduct, receipt) =>
        {
            completionHandler(success, error, iapProduct, receipt);
        });
    }

    /// <summary>
    /// Restored ids are resolved through GetProduct, so product data must be cached first. Without
    /// it, a fetch runs and the restore goes ahead only if that fetch succeeds.
    /// </summary>
    public void RestorePurchases()
    {
        if (!hasData)
        {
            Debug.Log("Do not have product data, so fetching it now before restore purchase");

            Fetch(GetAllProductIds(), (success) =>
            {
                if (success)
                {
                    provider.RestorePurchases();
                }
                else
                {
                    Debug.LogWarning("Could not get product ids, so could not complete restore purchase");
                }
            });
        }
        else
        {
            Debug.Log("Restoring purchases");
            provider.RestorePurchases();
        }
    }

    public IAPProduct GetProduct(string productId)
    {
        if (!hasData || !productData.ContainsKey(productId))
        {
            return null;
        }

        return productData[productId];
    }
    
    /// <summary>
    /// Builds the id list from ShipService, keeping only ships flagged isAvailableForSale and using
    /// their productId.
    /// </summary>
    private List<string> GetAllProductIds()
    {
        var result = new List<string>();
        
        var serv = ShipService.Instance;

        foreach (var ship in serv.GetAllShips())
        {
            if (ship.isAvailableForSale)
            {
                result.Add(ship.productId);
            }
        }
        
        return result;
    }
}

/// <summary>
/// Simulated IBillingProvider whose operations run as coroutines on GameController. They complete
/// after the delays in BillingService.editorSettings, or fail early when its error flag is set.
/// Like the Android provider, it raises the instance event before the per-call callback.
/// </summary>
public class EditorBillingProvider : IBillingProvider
{
    public void Init()
    {
        
    }

    public event Action<bool, string, IAPProduct, string> onPurchaseComplete;
    public event Action<string> onRestorePurchase;
    public event Action<bool, List<IAPProduct>> onFetchComplete;

    [System.Serializable]
    public class IAPProductData
    {
        public string productId;
        public string title;
        public string price;
        public string description;
        public string currencyCode;
        public string currencySymbol;

        /// <summary>
        /// Builds a fresh IAPProduct on every read.
        /// </summary>
        public IAPProduct iapProduct
        {
            get
            {
                var product = new IAPProduct(productId, title, price, description, currencyCode, currencySymbol);
                return product;
            }
        }
    }

    private BillingService.EditorBillingSettings settings
    {
        get
        {
            return BillingService.Instance.editorSettings;
        }
    }
    
    public bool hasData 
    {
        get
        {
            return BillingService.Instance.editorSettings.fetched;
        }
    }

    /// <summary>
    /// Answers only after the settings report fetched. SingleOrDefault throws if two entries share
    /// the id and returns null when none matches.
    /// </summary>
    public IAPProduct GetProductData(string productId)
    {
        if(!hasData)
        {
            return null;
        }

        var data = settings.iapProducts.SingleOrDefault(p => p.productId == productId);

        if(data == null)
        {
            return null;
        }

        return data.iapProduct;
    }

    /// <summary>
    /// A null product fails at once through the callback only, without raising the event. Otherwise
    /// the purchase waits one frame, then until purchaseTime seconds pass or error is set. With
    /// purchaseTime 5, a purchase started at time 10 succeeds at about 15 with the receipt
    /// "EditorTestReceipt".
    /// </summary>
    private IEnumerator DoPurchase(IAPProduct product, System.Action<bool, string, IAPProduct, string> callback)
    {
        if(product == null)
        {
            callback(false, "Missing product ID", null, null);
            yield break;
        }

        // Counts purchases in flight; it is decremented on both the failure and the success path.
        settings.activePurchases++;
        yield return null;

        float endTime = Time.time + settings.purchaseTime;

        while(!settings.error && Time.time < endTime)
        {
            yield return null;
        }

        if(settings.error)
        {
            settings.activePurchases--;

            if(onPurchaseComplete != null)
            {
                onPurchaseComplete(false, "Test error", product, null);
            }

            if(callback != null)
            {
                callback(false, "Test error", product, null);
            }
            
            yield break;
        }

        settings.activePurchases--;

        if(onPurchaseComplete != null)
        {
            onPurchaseComplete(true, null, product, "EditorTestReceipt");
        }

        if(callback != null)
        {
            callback(true, null, product, "EditorTestReceipt");
        }
    }

    /// <summary>
    /// Waits the same way as DoPurchase, then builds one product for each ship from ShipService.
    /// Each product uses the ship's iOS product id, its display name and a fixed price of 0.99 AUD.
    /// </summary>
    private IEnumerator DoFetch(Action<bool, List<IAPProduct>> callback)
    {
        settings.activeFetches++;
        yield return null;

        float endTime = Time.time + settings.fetchTime;

        while(!settings.error && Time.time < endTime)
        {
            yield return null;
        }

        var data = new List<IAPProduct>();
        var shipServ = ShipService.Instance;
        
        foreach (var ship in shipServ.GetAllShips())
        {
            data.Add(new IAPProductData()
            {
                productId = ship.iOSProductId,
                title = ship.displayName,
                price = "0.99",
                description = string.Empty,
                currencyCode = "AUD",
                currencySymbol = "$"
            }.iapProduct);
        }

        // The error flag is checked after the wait, so setting it at any point before the delay
        // ends turns the fetch into a failure with null data.
        if(settings.error)
        {
            settings.activeFetches--;

            if(onFetchComplete != null)
            {
                onFetchComplete(false, null);
            }
            
            if(callback != null)
            {
                callback(false, null);
            }

            yield break;
        }

        if(onFetchComplete != null)
        {
            onFetchComplete(true, data);
        }

        if(callback != null)
        {
            callback(true, data);
        }

        settings.activeFetches--;
    }

    public void Fetch(List<string> ids, Action<bool, List<IAPProduct>> callback = null)
    {
        GameController.Instance.StartCoroutine(DoFetch(callback));
    }

    public void Purchase(IAPProduct product, bool consumable, Action<bool, string, IAPProduct, string> callback = null)
    {
        GameController.Instance.StartCoroutine(DoPurchase(product, callback));
    }

    public void RestorePurchases()
    {
    }
}
