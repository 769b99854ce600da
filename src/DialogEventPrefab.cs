/*
 * Lists the game's events in a pop-up. Each row is a copy of the itemEvent template under
 * listEvent, filled with its EventInfo and this dialog, and the close button only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab(name = "Prefabs/Dialog/Event/DialogEventPrefab", siblingIndex = 100)]
public class DialogEventPrefab : BaseDialog<DialogEvent, DialogEventPrefab>
{
	private static string TAG = typeof(DialogEventPrefab).Name;
	public Button buttonClose;

	public GameObject itemEvent;

	public GameObject listEvent;

	/// <summary>
	/// One row per event of the last SC_LIST_EVENT; none before it arrives.
	/// </summary>
	protected override void Init()
	{
		buttonClose.onClick.AddListener(OnCloseClick);

		EventInfo[] eventInfos = Singleton<GameManager>.Instance.eventInfos;
		// Init runs once per instance, so events that arrive while the dialog is open are not
		// added to it.
		if (eventInfos == null)
		{
			return;
		}
		foreach (EventInfo eventInfo in eventInfos)
		{
			GameObject itemEventObject = Instantiate(itemEvent, listEvent.transform);
			itemEventObject.transform.localScale = new Vector3(1, 1, 1);
			itemEventObject.GetComponent<ItemEventPrefab>().FillData(eventInfo, this);
		}
	}

	//=================CLICK================
	public void OnCloseClick()
	{
		Close();
	}
}
