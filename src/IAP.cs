/*
 * Wraps EasyMobile's InAppPurchasing. Start subscribes to the library's completed and failed
 * events and registers every id in appConfig.productIds as a consumable product; OnDestroy
 * unsubscribes. The static Purchase calls go straight to the library. Its results come back
 * through this instance's handlers, which pass only the product id on to the static events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyMobile;
using UnityEngine;

/// <summary>
/// In-app purchase: the component SCInitSession adds sets up the products of appConfig.productIds;
/// the static events report a purchase by its product id.
/// </summary>
public class IAP : MonoBehaviour
{
	public static event Action<string> PurchaseCompleted;
	public static event Action<string> PurchaseFailed;

	void Start()
	{
		InAppPurchasing.PurchaseCompleted += OnPurchaseCompleted;
		InAppPurchasing.PurchaseFailed += OnPurchaseFailed;
		// appConfig must be set before this component starts; a null id list registers no products
		// instead of throwing.
		List<string> productIds = Singleton<GameManager>.Instance.appConfig.productIds ?? new List<string>();
		InAppPurchasing.InitializePurchasing(productIds.Select(id => {
			IAPProduct product = new IAPProduct();
			product.Id = id;
			product.Type = IAPProductType.Consumable;
			return product;
		}).ToArray());
	}

	void OnDestroy()
	{
		InAppPurchasing.PurchaseCompleted -= OnPurchaseCompleted;
		InAppPurchasing.PurchaseFailed -= OnPurchaseFailed;
	}

	public static void Purchase(InAppInfo inAppInfo)
	{
		PurchaseWithId(inAppInfo.productId);
	}

	public static void PurchaseWithId(string productId)
	{
		InAppPurchasing.Purchase(productId);
	}

	public static string GetReceipt(string productId)
	{
		return InAppPurchasing.GetReceipt(productId);
	}

	private void OnPurchaseCompleted(IAPProduct product)
	{
		if (PurchaseCompleted != null) {
			PurchaseCompleted(product.Id);
		}
	}

	private void OnPurchaseFailed(IAPProduct product, string error)
	{
		AppUtils.Log("IAP", "Purchase failed: " + error);
		if (PurchaseFailed != null) {
			PurchaseFailed(product.Id);
		}
	}
}
