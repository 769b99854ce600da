using UnityEngine;
using UnityEngine.UI;

[Prefab(name = "Prefabs/Dialog/Confirm/DialogConfirmPrefab", siblingIndex = 100)]
public class DialogConfirmPrefab : BaseDialog<DialogConfirm, DialogConfirmPrefab>
{
	private static string TAG = typeof(DialogConfirmPrefab).Name;
	public Button buttonOk;
	public Button buttonCancel;

	public Text textContent;

	protected override void Prepare()
	{
		textContent.text = data.content;
	}

	protected override void Init()
	{
		buttonOk.onClick.AddListener(OnOkClick);
		buttonCancel.onClick.AddListener(OnCancelClick);
	}

	/// <summary>
	/// The dialog closes before the callback runs, so a dialog the callback opens is not closed
	/// with it.
	/// </summary>
	public void OnOkClick()
	{
		Close();
		if (data.ButtonCallback != null)
		{
			data.ButtonCallback.Invoke(DialogConfirm.ACTION_OK);
		}
	}

	public void OnCancelClick()
	{
		Close();
		if (data.ButtonCallback != null)
		{
			data.ButtonCallback.Invoke(DialogConfirm.ACTION_CANCEL);
		}
	}
}
