/*
 * Describes one purchasable product and converts it to an EasyMobile IAPProduct that registers the
 * same product id for both Google Play and the Apple App Store.
 */
using System.Collections.Generic;
using EasyMobile;

[System.Serializable]
public class InAppInfo {

	public InAppInfo() {
	}

	public int id { get; set; }

	public string productId { get; set; }

	public double price { get; set; }

	public long coin { get; set; }

	public float promotion { get; set; }

	public string name { get; set; }

	/// <summary>
	/// Builds a consumable product whose Name is the coin count and whose Price is the price as
	/// text; for example, coin 5000 and price 2 give Name "5000" and Price "2". The promotion and
	/// name fields are not copied.
	/// </summary>
	public IAPProduct ToInAppProduct() {
		IAPProduct iAPProduct = new IAPProduct();
		iAPProduct.Id = productId;
		iAPProduct.Name = coin.ToString();
		iAPProduct.Price = price.ToString();
		iAPProduct.Type = IAPProductType.Consumable;
		// Both store entries use productId unchanged, so the product must have that same id in
		// both stores.
		List<IAPProduct.StoreSpecificId> list = new List<IAPProduct.StoreSpecificId>();
		IAPProduct.StoreSpecificId googlePlayId = new IAPProduct.StoreSpecificId();
		googlePlayId.id = productId;
		googlePlayId.store = IAPStore.GooglePlay;
		list.Add(googlePlayId);
		IAPProduct.StoreSpecificId appStoreId = new IAPProduct.StoreSpecificId();
		appStoreId.id = productId;
		appStoreId.store = IAPStore.AppleAppStore;
		list.Add(appStoreId);
		iAPProduct.StoreSpecificIds = list.ToArray();
		return iAPProduct;
	}
}
