// Stands in for the Prime31 in-app billing plug-in (no store here): products are made up for the
// requested ids, every purchase answers unpaid and restore finds nothing. Only tests set testPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string price;
		public string currencyCode;
		public string currencySymbol;

		public IAPProduct(string productId, string title, string price, string description, string currencyCode, string currencySymbol)
		{
			this.productId = productId;
			this.price = price;
			this.currencyCode = currencyCode;
			this.currencySymbol = currencySymbol;
		}
	}

	public static class IAP
	{
		public static bool testPaid;

		public static void init(string publicKey)
		{
			Debug.Log("IAP: billing started");
		}

		public static void requestProductData(string[] iosProductIds, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			var products = new List<IAPProduct>();
			foreach (var id in androidSkus)
				products.Add(new IAPProduct(id, id, "0.99", string.Empty, "AUD", "$"));
			completionHandler(products);
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string, string> completionHandler)
		{
			Purchase(productId, completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string, string> completionHandler)
		{
			Purchase(productId, completionHandler);
		}

		static void Purchase(string productId, Action<bool, string, string> completionHandler)
		{
			Debug.Log("IAP: purchase " + productId + (testPaid ? " paid" : " not paid"));
			if (testPaid)
				completionHandler(true, null, "receipt-" + productId);
			else
				completionHandler(false, "Billing is not available on this device", null);
		}

		/// <summary>
		/// completionHandler is never called in this stub, while the plug-in calls it back with
		/// restored products, so a caller waiting on it gets no answer.
		/// </summary>
		public static void restoreCompletedTransactions(Action<string> completionHandler)
		{
			Debug.Log("IAP: no purchases to restore");
		}
	}
}
