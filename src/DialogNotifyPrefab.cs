/*
 * Notify dialog view: Prepare copies data.content into the text, and Init wires OK to Close, which
 * is all OK does.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/Notify/DialogNotifyPrefab", siblingIndex = 100)]
public class DialogNotifyPrefab : BaseDialog<DialogNotify, DialogNotifyPrefab>
{
	private static string TAG = typeof(DialogNotifyPrefab).Name;
	public Button buttonOk;

	public Text textContent;

	protected override void Prepare()
	{
		textContent.text = data.content;
	}

	protected override void Init()
	{
		buttonOk.onClick.AddListener(OnOkClick);
	}

	public void OnOkClick()
	{
		Close();
	}
}
