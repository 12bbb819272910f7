/*
 * In-app purchase backend: initialise, fetch products by id, purchase and restore. Fetch and
 * purchase report through per-call callbacks and through events with matching signatures.
 */
using System;
using System.Collections.Generic;
using Prime31;

public interface IBillingProvider
{
    event Action<bool, string, IAPProduct, string> onPurchaseComplete;
    event Action<bool, List<IAPProduct>> onFetchComplete;
    event Action<string> onRestorePurchase;

    void Init();
    void Fetch(List<string> ids, Action<bool, List<IAPProduct>> callback);
    void Purchase(IAPProduct product, bool consumable, Action<bool, string, IAPProduct, string> callback);
    void RestorePurchases();
}
