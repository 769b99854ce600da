/*
 * One in-app purchase offer. FillData shows the coin amount, promotion percentage and dollar
 * price, and wires the purchase button. A click hands the stored offer to IAP.Purchase. StoreView
 * handles the purchase result through IAP events.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ItemInAppPrefab : BaseController
{
   
    private static String  TAG = typeof (ItemInAppPrefab).Name;
    private InAppInfo inAppInfo { get; set; }
    public Text textCoin;
    public GameObject extra;
    public Text textExtra;
    public Text textPrice;
    public Button btnPurchase;

    public void FillData(InAppInfo inAppInfo)
    {
        this.inAppInfo = inAppInfo;

        textCoin.text = AppUtils.FormatCoin(inAppInfo.coin);
        // The promotion number gets a percent sign appended, so 20 shows as "20%".
        textExtra.text = inAppInfo.promotion + "%";
        textPrice.text = AppUtils.FormatDollar(inAppInfo.price);
        btnPurchase.onClick.AddListener(Purchase);
    }

    public void Purchase() {
        IAP.Purchase(inAppInfo);
    }
}
