/*
 * Gift-code entry dialog: OK reads the input field, rejects an empty code with a notice, and
 * otherwise sends CSEnterGiftCode; the SC_ENTER_GIFT_CODE reply is shown in a notify dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/GiftCode/DialogGiftCodePrefab", siblingIndex = 99)]
public class DialogGiftCodePrefab : BaseDialog<DialogGiftCode, DialogGiftCodePrefab>
{
	private static string TAG = typeof(DialogGiftCodePrefab).Name;
	public Button buttonOk;
	public Button buttonClose;

	public InputField inputGiftCode;

	protected override void Init()
	{
		buttonOk.onClick.AddListener(OnOkClick);
		buttonClose.onClick.AddListener(OnCloseClick);

	}

	public void OnOkClick()
	{
		AppUtils.Log(TAG, "OnOkClick");
		string code = inputGiftCode.text;

		// Null or zero-length text stops here; a code made only of spaces is still sent.
		if (code == null || code.Length == 0)
		{
			DialogService.Instance.ShowDialog(new DialogNotify("Trường không được để trống"));
			return;
		}

		CSEnterGiftCode csEnterGiftCode = new CSEnterGiftCode();
		csEnterGiftCode.code = code;
		SendMessage(csEnterGiftCode);
	}

	public void OnCloseClick()
	{
		AppUtils.Log(TAG, "OnCloseClick");
		Close();
	}

	[Message("SC_ENTER_GIFT_CODE", true)]
	public void OnSCEnterGiftCode(SCEnterGiftCode sCEnterGiftCode)
	{
		// Both outcomes show msg; if msg is null, DialogNotify's one-argument constructor shows
		// "Error" instead.
		if (sCEnterGiftCode.IsSuccess())
		{

			DialogService.Instance.ShowDialog(new DialogNotify(sCEnterGiftCode.msg));
		}
		else
		{
			DialogService.Instance.ShowDialog(new DialogNotify(sCEnterGiftCode.msg));
		}
	}

}
