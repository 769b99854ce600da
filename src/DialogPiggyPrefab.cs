/*
 * Piggy-bank dialog: Init asks the server for the bank's coin, price and product id, and the break
 * button then starts an in-app purchase of that product. A completed purchase of the same product
 * goes to the server with its receipt, and a successful SC_BREAK_PIGGY_BANK reply closes the
 * dialog and opens a reward. IAP events are subscribed in Start and removed in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/Piggy/DialogPiggyPrefab", siblingIndex = 100)]
public class DialogPiggyPrefab : BaseDialog<DialogPiggy, DialogPiggyPrefab>
{
	private static string TAG = typeof(DialogPiggyPrefab).Name;
	public Button buttonClose;

	public Button buttonBreak;

	public Text textCoin;
	public GameObject piggy;

	public Text textPrice;

	private string productId;

	public override void Start()
	{
		base.Start();
		IAP.PurchaseCompleted += PurchaseCompleted;
		IAP.PurchaseFailed += PurchaseFailed;
	}



	private void PurchaseFailed(string obj)
	{
		DialogService.Instance.ShowDialog(new Toast(Constant.PURCHASE_ERROR));
	}

	private void PurchaseCompleted(string productId)
	{
		// The IAP events report any product, so completions for other ids are ignored here.
		if (this.productId != productId)
		{
			return;
		}
		// Store code is 1 on iPhone and 0 on every other platform.
		int store = 0;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			store = 1;
		}
		CSBreakPiggyBank csBreakPiggyBank = new CSBreakPiggyBank(AppUtils.GetAccessToken(), IAP.GetReceipt(productId), store);
		SendMessage(csBreakPiggyBank);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Unsubscribing stops the IAP events from calling into this destroyed dialog.
		IAP.PurchaseCompleted -= PurchaseCompleted;
		IAP.PurchaseFailed -= PurchaseFailed;
	}

	protected override void Init()
	{
		buttonBreak.onClick.AddListener(OnBreakClick);
		buttonClose.onClick.AddListener(OnCloseClick);
		CSGetPiggyBank cSGetPiggyBank = new CSGetPiggyBank();
		SendMessage(cSGetPiggyBank);
	}

	//=================CLICK================
	public void OnBreakClick()
	{
		// productId stays null until a successful SC_GET_PIGGY_BANK reply, so presses before then
		// do nothing.
		if (productId == null)
		{
			return;
		}
		SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.PIGGY_BREAK, false);
		piggy.GetComponent<Toggle>().interactable = false;
		IAP.PurchaseWithId(productId);
	}

	public void OnCloseClick()
	{
		Close();
	}

	[Message("SC_GET_PIGGY_BANK", true)]
	public void OnSCGetPiggyBank(SCGetPiggyBank sCGetPiggyBank)
	{
		if (sCGetPiggyBank.IsSuccess())
		{
			textCoin.text = AppUtils.FormatCoin(sCGetPiggyBank.coin);
			textPrice.text = String.Format(Constant.BREAK_PIGGY_WITH, sCGetPiggyBank.price);
			productId = sCGetPiggyBank.productId;
		}
	}

	[Message("SC_BREAK_PIGGY_BANK", true)]
	public void OnSCBreakPiggyBank(SCBreakPiggyBank sCBreakPiggyBank)
	{
		if (sCBreakPiggyBank.IsSuccess())
		{
			textCoin.text = AppUtils.FormatCoin(sCBreakPiggyBank.piggyBalance);
			Close();
			DialogService.Instance.ShowDialog(new RewardData("Đập lợn", sCBreakPiggyBank.coin));
		}
		else
		{
			DialogService.Instance.ShowNotify(sCBreakPiggyBank.msg);
		}
	}
}
