using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lucky wheel (game 4), opened by MiniGame(4) when the server pushes SC_SHOW_DAILY_SPIN. The
/// numItem sectors are drawn in the prefab, sector i at i * 360 / numItem degrees from the pointer, so
/// turning the wheel to that angle stops it on item i. The reward waits until the wheel stops.
/// </summary>
[Prefab(name = "Prefabs/MiniGame/Wheel/WheelPrefab", siblingIndex = 100)]
public class WheelPrefab : BaseTable<MiniGame, WheelPrefab>
{
	private static string TAG = typeof(WheelPrefab).Name;
	public const float SPIN_TIME = 4;

	public Transform wheel;
	public Button buttonSpin;
	public Button buttonClose;
	public Text textFreeSpin;

	private int numItem;
	private bool spinning;
	private SCWheelRes result;

	/// <summary>
	/// The buttons are wired once here, since Init runs again whenever the dialog is shown while open.
	/// </summary>
	public override void Start()
	{
		base.Start();
		buttonSpin.onClick.AddListener(OnSpinClick);
		buttonClose.onClick.AddListener(OnCloseClick);
	}

	protected override void Init()
	{
		buttonSpin.interactable = false;
		CSJoinGame cSJoinGame = new CSJoinGame();
		cSJoinGame.gameId = (int)GameId.WHEEL;
		SendMessage(cSJoinGame);
	}

	public void OnSpinClick()
	{
		// Disabled until the reward is shown.
		buttonSpin.interactable = false;
		CSWheelSpin cSWheelSpin = new CSWheelSpin();
		cSWheelSpin.tableInfo = tableInfo;
		SendMessage(cSWheelSpin);
	}

	public void OnCloseClick()
	{
		CSLeaveGame cSLeaveGame = new CSLeaveGame();
		cSLeaveGame.tableInfo = tableInfo;
		SendMessage(cSLeaveGame);
		Close();
	}

	private void ShowFreeSpin(int freeSpin)
	{
		textFreeSpin.text = freeSpin.ToString();
		buttonSpin.interactable = freeSpin > 0;
	}

	private void ShowResult()
	{
		SCWheelRes res = result;
		result = null;
		string text;
		if (res.ticketInfo != null)
		{
			text = string.Format("+1 vé {0} BIT", AppUtils.FormatCoin(res.ticketInfo.value));
		}
		else if (res.getFreeSpin > 0)
		{
			text = string.Format("+{0} lượt quay", res.getFreeSpin);
		}
		else
		{
			text = string.Format("+{0} BIT", AppUtils.FormatCoin(res.coinCheckout.coin));
		}
		GameManager.Instance.me.coin = res.coinCheckout.balance;
		ShowFreeSpin(res.freeSpin);
		TextEffect textEffect = TextEffect.Create();
		textEffect.SetText(text);
		textEffect.StartEffectAndDestroy(transform, Vector3.zero);
	}

	[Message("SC_WHEEL_SESSION", true)]
	public void OnSCWheelTableSession(SCWheelTableSession sCWheelTableSession)
	{
		if (!sCWheelTableSession.IsSuccess() || sCWheelTableSession.tableInfo.gameId != (int)GameId.WHEEL)
		{
			return;
		}
		tableInfo = sCWheelTableSession.tableInfo;
		numItem = sCWheelTableSession.tableSession.numItem;
		ShowFreeSpin(sCWheelTableSession.tableSession.freeSpin);
	}

	[Message("SC_WHEEL_SPIN", true)]
	public void OnSCWheelSpin(SCWheelSpin sCWheelSpin)
	{
		if (!IsTable(sCWheelSpin.tableInfo))
		{
			return;
		}
		if (!sCWheelSpin.IsSuccess())
		{
			DialogService.Instance.ShowNotify(sCWheelSpin.msg);
			ShowFreeSpin(sCWheelSpin.freeSpin);
			return;
		}
		textFreeSpin.text = sCWheelSpin.freeSpin.ToString();
		spinning = true;
		// Five whole turns, then the chosen item under the pointer.
		float angle = 360 * 5 + sCWheelSpin.itemInfo.id * 360f / numItem;
		wheel.DOLocalRotate(new Vector3(0, 0, angle), SPIN_TIME, RotateMode.FastBeyond360).OnComplete(() =>
		{
			spinning = false;
			if (result != null)
			{
				ShowResult();
			}
		});
	}

	[Message("SC_WHEEL_RES", true)]
	public void OnSCWheelRes(SCWheelRes sCWheelRes)
	{
		if (!IsTable(sCWheelRes.tableInfo) || !sCWheelRes.IsSuccess())
		{
			return;
		}
		result = sCWheelRes;
		if (!spinning)
		{
			ShowResult();
		}
	}
}
