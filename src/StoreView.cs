/*
 * Store tab with an in-app purchase panel and a phone-card top-up panel. InitTab starts both
 * loads. The IAP list comes from GameManager's cached copy when present and from the server
 * otherwise, while the card list is always requested. Each reply fills its own panel and hides
 * loading. Start subscribes to IAP purchase events and OnDestroy removes them. A completed
 * purchase sends its receipt for server validation, and a card submit sends the serial, pin, telco
 * code and amount taken from the stored card list.
 */
using System.Collections.Generic;
using FentaLio.Protocol;
using UnityEngine;
using UnityEngine.UI;
using MyProtocol;
using UnityEngine.Purchasing;
using BeldaVik.Common.Util;

public class StoreView : TabViewBase
{
    private static string TAG = typeof(StoreView).Name;
    public GameObject listInApp;
    public GameObject IAPView;
    public GameObject CardView;
    public GameObject itemInApp;
    public GameObject ticketView;
    public Text textNumTicket;
    public Button buttonGuildTelecom;

    public Button buttonSubmitCard;
    public GridLayoutGroup gridRatio;
    public InputField ipSeri;
    public InputField ipCode;
    public Dropdown dropdownCard;
    public Dropdown dropdownTelco;
    /// <summary>
    /// The last card list from the server. OnSelectTelco and OnSubmitCard index into it, so both
    /// need its reply to have arrived first.
    /// </summary>
    private SCGetListCardAvailable scCardsAvailable;

    public override void Start()
    {
        base.Start();
        // IAP's events are static and outlive this view, so OnDestroy must unsubscribe to stop a
        // destroyed view from handling purchases.
        IAP.PurchaseCompleted += OnPurchaseCompleted;
        IAP.PurchaseFailed += OnPurchaseFailed;
        // The guide button does nothing unless a telecom guide URL is configured.
        buttonGuildTelecom.onClick.AddListener(() =>
        {
            if (Singleton<GameManager>.Instance.appConfig.guildTelecomUrl != null)
                Application.OpenURL(Singleton<GameManager>.Instance.appConfig.guildTelecomUrl);
        });
        buttonSubmitCard.onClick.AddListener(OnSubmitCard);
        dropdownTelco.onValueChanged.AddListener(OnSelectTelco);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        IAP.PurchaseCompleted -= OnPurchaseCompleted;
        IAP.PurchaseFailed -= OnPurchaseFailed;
        buttonSubmitCard.onClick.RemoveListener(OnSubmitCard);
        dropdownTelco.onValueChanged.RemoveListener(OnSelectTelco);
    }

    private void OnSelectTelco(int telcoIndex)
    {
        // telcoIndex is a dropdownTelco position. ShowCards builds that dropdown in
        // amountAvaliable order, so the index selects that telco's amounts.
        dropdownCard.ClearOptions();
        List<Dropdown.OptionData> data = new List<Dropdown.OptionData>();
        foreach (long amount in scCardsAvailable.amountAvaliable[telcoIndex].amounts)
        {
            Dropdown.OptionData opt = new Dropdown.OptionData();
            opt.text = AppUtils.FormatCoin(amount);
            data.Add(opt);
        }
        dropdownCard.AddOptions(data);
        // After the amounts are replaced, the selection returns to the first amount.
        dropdownCard.value = 0; 
    }

    public void ShowTabIAP()
    {
        bool show = true;
        IAPView.SetActive(show);
        CardView.SetActive(!show);
    }

    public void ShowTabCard()
    {
        bool show = true;
        IAPView.SetActive(!show);
        CardView.SetActive(show);
    }



    public override void InitTab()
    {
        // The ticket panel stays hidden until the IAP list shows tickets exist. Both loads start
        // together, and each shows loading.
        ticketView.SetActive(false);
        InitializeIAP();
        InitializeCard();
    }

    private void OnSubmitCard()
    {
        if (!validateCardInput())
            return;
          
        // The two dropdown positions pick the entry. For example, telco option 1 with amount
        // option 2 sends amountAvaliable[1].telcoCode and amountAvaliable[1].amounts[2].
        CardTopUpInfo card = scCardsAvailable.amountAvaliable[dropdownTelco.value];
        CSTopup msg = new CSTopup();
        msg.seri = ipSeri.text;
        msg.pin = ipCode.text;
        msg.telco = card.telcoCode;
        msg.amount = card.amounts[dropdownCard.value];
        SendMessage(msg);
    }

    private bool validateCardInput()
    {
        // Only empty serial or pin is rejected; a toast reports it and nothing is sent.
        if (string.IsNullOrEmpty(ipSeri.text) || string.IsNullOrEmpty(ipCode.text))
        {
           Singleton<DialogService>.Instance.ShowDialog(new Toast(Constant.TOP_UP_INPUT_ERROR));
           return false;
        }
        return true;
    }

    public void ShowItem(SCGetListInApp sCGetListInApp)
    {
        // The offer list is rebuilt from scratch on every call.
        AppUtils.RemoveAllChild(listInApp);
        foreach (InAppInfo inAppInfo in sCGetListInApp.inAppInfos)
        {
            GameObject go = Instantiate(itemInApp, listInApp.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            ItemInAppPrefab inAppItem = go.GetComponent<ItemInAppPrefab>();
            inAppItem.FillData(inAppInfo);
        }
        Singleton<DialogService>.Instance.HideLoading();
        // Tickets are shown only for a non-empty list, and the count is the number of entries, so
        // three entries show FormatCoin of 3.
        ticketView.SetActive(sCGetListInApp.ticketInfos != null && sCGetListInApp.ticketInfos.Length > 0);
        if (sCGetListInApp.ticketInfos != null)
        {
            textNumTicket.text = AppUtils.FormatCoin(sCGetListInApp.ticketInfos.Length);
        }
    }

    private void OnPurchaseCompleted(string productId)
    {

        // purchaseType is 1 on iOS and 0 on every other platform. It is sent with the access token
        // and this product's receipt.
        int purchaseType = 0;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            purchaseType = 1;
        }
        CSValidateIAP csValidateIAP = new CSValidateIAP(AppUtils.GetAccessToken(), IAP.GetReceipt(productId), purchaseType);
        SendMessage(csValidateIAP); 
    }
    
    private void OnPurchaseFailed(string productId)
    {
       Singleton<DialogService>.Instance.ShowDialog(new Toast(Constant.PURCHASE_ERROR));
    }

    public void InitializeIAP()
    {
        // A list cached by an earlier reply is shown at once through the same handler, with no
        // request or loading.
        if (Singleton<GameManager>.Instance.sCListInApp != null)
        {
            OnSCGetListInApp(Singleton<GameManager>.Instance.sCListInApp);
        }
        else
        {
            Singleton<DialogService>.Instance.ShowLoading();
            CSGetListInApp csGetListInApp = new CSGetListInApp();
            SendMessage(csGetListInApp);
        }
    }
    
    public void InitializeCard()
    {
        Singleton<DialogService>.Instance.ShowLoading();
        CSGetListCardAvailable msg = new CSGetListCardAvailable();
        SendMessage(msg);
    }

    private void ShowCards()
    {
        // Both dropdowns and the ratio grid are emptied before refilling, so repeated replies do
        // not pile up options or rows.
        dropdownTelco.ClearOptions();
        dropdownCard.ClearOptions();
        AppUtils.RemoveAllChild(gridRatio.gameObject);
        CardTopUpInfo[] cards = scCardsAvailable.amountAvaliable;
        List<Dropdown.OptionData> telcoData = new List<Dropdown.OptionData>();
        List<Dropdown.OptionData> cardData = new List<Dropdown.OptionData>();
        for (int i = 0; i < cards.Length; i++)
        {
            CardTopUpInfo cardInfo = cards[i];
            Dropdown.OptionData opt = new Dropdown.OptionData();
            opt.text = cardInfo.telcoName;
            telcoData.Add(opt);
        }
     
        // The amount dropdown starts with the first telco's amounts to match the telco dropdown's
        // first entry. This needs at least one telco in the reply.
        foreach (long amount in cards[0].amounts)
        {
            Dropdown.OptionData opt = new Dropdown.OptionData();
            opt.text = AppUtils.FormatCoin(amount);
            cardData.Add(opt);
        }
        
        Singleton<DialogService>.Instance.HideLoading(); 
        dropdownTelco.AddOptions(telcoData);
        dropdownCard.AddOptions(cardData);
        // One ratio row is created directly under the grid for each valueAmount entry.
        foreach (CardValueInfo value in scCardsAvailable.valueAmount)
        {
            ItemCardRatioPrefab.Create(value, gridRatio.transform);
        }
    }

    [Message("SC_GET_LIST_INAPP", true)]
    public void OnSCGetListInApp(SCGetListInApp sCGetListInApp)
    {
        // Caching the reply in GameManager lets later InitializeIAP calls skip the server request.
        Singleton<GameManager>.Instance.sCListInApp = sCGetListInApp;
        ShowItem(Singleton<GameManager>.Instance.sCListInApp);
        Singleton<DialogService>.Instance.HideLoading(); 
    }

    [Message("SC_GET_LIST_CARD_AVALIABLE", true)]
    public void OnSCGetListCardAvailable(SCGetListCardAvailable cardsAvailable)
    {
        // This is stored before ShowCards runs, because ShowCards, the telco handler and card
        // submit all read it.
        scCardsAvailable = cardsAvailable;
        ShowCards();
        Singleton<DialogService>.Instance.HideLoading(); 
    }

    [Message("SC_TOPUP", true)]
    public void OnSCTopup(SCTopup topup)
    {
    }
}
