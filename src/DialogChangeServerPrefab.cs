/*
 * A two-button pop-up for DialogChangeServer data. Init wires OK and Cancel once, and each click
 * closes the dialog, then passes ACTION_OK or ACTION_CANCEL to data.ButtonCallback when one is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab(name = "Prefabs/Dialog/ChangeServer/DialogChangeServerPrefab", siblingIndex = 100)]
public class DialogChangeServerPrefab : BaseDialog<DialogChangeServer, DialogChangeServerPrefab>
{
	private static string TAG = typeof(DialogChangeServerPrefab).Name;
	public Button buttonOk;
	public Button buttonCancel;

	protected override void Init()
	{
		buttonOk.onClick.AddListener(OnOkClick);
		buttonCancel.onClick.AddListener(OnCancelClick);
	}

	public void OnOkClick()
	{
		// Close comes first, so a dialog the callback opens is not destroyed with this one; data
		// stays readable after it.
		Close();
		if (data.ButtonCallback != null)
		{
			data.ButtonCallback.Invoke(DialogChangeServer.ACTION_OK);
		}
	}

	public void OnCancelClick()
	{
		Close();
		if (data.ButtonCallback != null)
		{
			data.ButtonCallback.Invoke(DialogChangeServer.ACTION_CANCEL);
		}
	}
}
