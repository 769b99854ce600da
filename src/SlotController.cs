using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot table, as far as the line choice goes: it asks for the main table's session, keeps its
/// paylines (allLines is static, as SlotDialogLineSelect reads it through the type) and the chosen
/// lines, opens the line picker, and redraws it when the server confirms new lines, since the
/// picker has no handler of its own.
/// </summary>
public class SlotController : BaseController
{
	public static int[][] allLines = new int[0][];

	public SlotDialogLineSelect dialogLineSelect;
	public Button buttonLines;

	private int[] lineIds = new int[0];

	public override void Start()
	{
		base.Start();
		CSGetTableSession csGetTableSession = new CSGetTableSession();
		csGetTableSession.tableInfo = GameManager.Instance.mainTableInfo;
		SendMessage(csGetTableSession);
		buttonLines.onClick.AddListener(OnLinesClick);
	}

	private void OnLinesClick()
	{
		dialogLineSelect.gameObject.SetActive(true);
		dialogLineSelect.FillData(allLines, lineIds);
	}

	[Message("SC_SLOT_SESSION")]
	public void OnSCSlotSession(SCSlotSession session)
	{
		allLines = session.tableSession.allLines;
		lineIds = session.tableSession.lineIds;
	}

	[Message("SC_SLOT_SET_LINES")]
	public void OnSCSlotSetLines(SCSlotSetLines setLines)
	{
		if (!setLines.IsSuccess()) {
			DialogService.Instance.ShowNotify(setLines.msg);
			return;
		}
		lineIds = setLines.lineIds;
		dialogLineSelect.FillData(allLines, lineIds);
	}
}
