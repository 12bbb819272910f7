/*
 * Implements IBillingProvider on Android by wrapping the Prime31 IAP plugin. Init must run first
 * with the license key. Fetch then requests product details for the given ids, and Purchase buys
 * one product, either consumable or not. Every plugin result is logged and then reported twice:
 * first through the matching instance event, then through the optional per-call callback. This way
 * a subscriber such as BillingService sees the outcome before the caller's own callback runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Prime31;

public class AndroidBillingProvider : IBillingProvider
{
    /// <summary>
    /// Handed to IAP.init when Init runs.
    /// </summary>
    private const string ANDROID_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public event Action<bool, string, IAPProduct, string> onPurchaseComplete;
    public event Action<bool, List<IAPProduct>> onFetchComplete;
    public event Action<string> onRestorePurchase;

    public void Init()
    {
        IAP.init(ANDROID_PUBLIC_KEY);
    }

    /// <summary>
    /// The requested ids go in the second array of requestProductData, with an empty first array.
    /// The callback's success flag is whether the plugin returned a list, so a null list reaches
    /// the callback as a failure with null products.
    /// </summary>
    public void Fetch(List<string> ids, Action<bool, List<IAPProduct>> callback = null)
    {
        Debug.Log("Making fetch requst...");
        foreach (var id in ids)
        {
            Debug.Log("Fetching id: " + id);
        }
        IAP.requestProductData(new string[0], ids.ToArray(), (products) =>
        {
            Debug.Log("Fetch request processed!");
            if (products != null)
            {
                Debug.Log("Retrieved " + products.Count + " products");
                foreach (var p in products) 
                {
                    Debug.Log(p.productId + " CODE: " + p.currencyCode + " Price: " + p.currencySymbol + p.price);
                }
            }
            else
            {
                Debug.Log("Null products received");
            }
            
            Debug.Log("List complete");
			
            if (onFetchComplete != null)
            {
                Debug.Log("Raising fetch callback");
                onFetchComplete(true, products);
            }

            if (callback != null)
            {
                Debug.Log("Calling passed in callback");
                callback(products != null, products);
            }
        });
    }

    /// <summary>
    /// Routes to the plugin's consumable or non-consumable purchase call. Both branches read the
    /// plugin's result the same way: ok means success, not ok with a null or empty error means the
    /// user cancelled, and not ok with error text means a failure. BillingService.isCancelError
    /// applies the same empty-error rule.
    /// </summary>
    public void Purchase(IAPProduct product, bool consumable, Action<bool, string, IAPProduct, string> callback = null)
    {
        if (consumable) {
			IAP.purchaseConsumableProduct(product.productId, (bool ok, string error, string receipt) =>
			{
				if (ok)
				{
					Debug.Log("Purchase consumable complete: " + ok + " - " + error);
				}
				else if (string.IsNullOrEmpty(error))
				{
					Debug.Log("User cancelled consumable purchase");
				}
				else
				{
					Debug.LogWarning("Purchase consumable complete failed with error " + error);
				}
				
				// The instance event fires before the callback, so a subscriber's handling of the
				// receipt has already run by the time the caller hears back.
				if (onPurchaseComplete != null)
				{
					onPurchaseComplete(ok, error, product, receipt);
				}
				
				if (callback != null)
				{
					callback(ok, error, product, receipt);
				}
			});
		} else {
            IAP.purchaseNonconsumableProduct(product.productId, (bool ok, string error, string receipt) =>
            {
                if (ok)
                {
                    Debug.Log("Purchase non consumable complete: " + ok + " - " + error);
                }
                else if (string.IsNullOrEmpty(error))
                {
                    Debug.Log("User cancelled non consumable purchase");
                }
                else
                {
                    Debug.LogWarning("Purchase non consumable complete failed with error " + error);
                }

                if (onPurchaseComplete != null)
                {
                    onPurchaseComplete(ok, error, product, receipt);
                }

                if (callback != null)
                {
                    callback(ok, error, product, receipt);
                }
            });
        }
    }

    /// <summary>
    /// Each restored product id is forwarded as the plugin reports it; no overall completion is
    /// signalled.
    /// </summary>
    public void RestorePurchases()
    {
        IAP.restoreCompletedTransactions((productId) =>
        {
            Debug.Log("Restoring purchase " + productId);

            if(onRestorePurchase != null)
            {
                onRestorePurchase(productId);
            }
        });
    }
}
