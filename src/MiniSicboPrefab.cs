/*
 * Drives the mini sic bo pop-up from server messages. The table session rebuilds the whole view:
 * chips, statistics, gates, state and dice. Later notifies update parts of it, each filtered
 * through BaseTable's IsTable. Clicks go out as CS messages: a chip sets betValue, a gate bets it,
 * and close leaves the table and destroys the dialog. Between state messages, Update counts the
 * shown timer down locally.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mini sic bo (game 1), opened by MiniGame(1). It joins the table on every ShowDialog and follows the
/// server's round; bets go out only in the betting state. The gate arrays are indexed by
/// MiniSicboConfig.Gate, BIG = 0 and SMALL = 1.
/// </summary>
[Prefab(name = "Prefabs/MiniGame/MiniSicbo/MiniSicboPrefab", siblingIndex = 100)]
public class MiniSicboPrefab : BaseTable<MiniGame, MiniSicboPrefab>
{
	private static string TAG = typeof(MiniSicboPrefab).Name;

	public Button buttonClose;
	public Button[] buttonGates;
	public Text[] textGateCoins;
	public Text[] textGateBets;
	public Text[] textGatePlayers;
	public GameObject[] gateWins;
	public Image[] dices;
	/// <summary>
	/// Indexed by the die face minus one.
	/// </summary>
	public Sprite[] diceSprites;
	public GameObject itemBet;
	public GameObject listBet;
	public GameObject itemStatistic;
	public GameObject listStatistic;
	public Text textState;
	public Text textTime;
	public Text textBalance;

	/// <summary>
	/// The stake a gate click sends: the first bet config on each session, then whichever chip was
	/// clicked last.
	/// </summary>
	private long betValue;
	/// <summary>
	/// Seconds left in the current state. Once it reaches zero or below, the timer label stops
	/// changing.
	/// </summary>
	private float timeRemaining;

	/// <summary>
	/// The buttons are wired once here, since Init runs again whenever the dialog is shown while open.
	/// </summary>
	public override void Start()
	{
		base.Start();
		buttonClose.onClick.AddListener(OnCloseClick);
		for (int i = 0; i < MiniSicboConfig.GATE_COUNT; i++)
		{
			// The for variable is shared across iterations, so each listener needs its own copy to
			// keep its gate number.
			int gate = i;
			buttonGates[i].onClick.AddListener(() => OnGateClick(gate));
		}
	}

	protected override void Init()
	{
		// Reads me.coin, so the player must be logged in. The session reply to the join fills in
		// the rest of the table.
		textBalance.text = AppUtils.FormatCoin(GameManager.Instance.me.coin);
		CSJoinGame cSJoinGame = new CSJoinGame();
		cSJoinGame.gameId = MiniSicboConfig.ID;
		SendMessage(cSJoinGame);
	}

	void Update()
	{
		if (timeRemaining > 0)
		{
			timeRemaining -= Time.deltaTime;
			// Rounded up and clamped at zero: 2.3 s left shows 3, and a frame that overshoots to
			// -0.01 shows 0.
			textTime.text = ((int)System.Math.Ceiling(System.Math.Max(0, timeRemaining))).ToString();
		}
	}

	public void OnBetClick(long bet)
	{
		betValue = bet;
	}

	public void OnGateClick(int gate)
	{
		// Outside the betting state (and before the session) a click sends nothing.
		if (state != MiniSicboConfig.State.BET)
		{
			return;
		}
		CSMiniSicboBet cSMiniSicboBet = new CSMiniSicboBet();
		cSMiniSicboBet.tableInfo = tableInfo;
		cSMiniSicboBet.coin = betValue;
		cSMiniSicboBet.gate = gate;
		SendMessage(cSMiniSicboBet);
	}

	public void OnCloseClick()
	{
		CSLeaveGame cSLeaveGame = new CSLeaveGame();
		cSLeaveGame.tableInfo = tableInfo;
		SendMessage(cSLeaveGame);
		Close();
	}

	private void ShowGates(long[] coins, long[] bets, int[] players)
	{
		// Each array needs at least GATE_COUNT entries, indexed as the gate buttons are.
		for (int i = 0; i < MiniSicboConfig.GATE_COUNT; i++)
		{
			textGateCoins[i].text = AppUtils.FormatCoin(coins[i]);
			textGateBets[i].text = AppUtils.FormatCoin(bets[i]);
			textGatePlayers[i].text = players[i].ToString();
		}
	}

	/// <summary>
	/// time is in milliseconds.
	/// </summary>
	private void ShowState(int state, long time)
	{
		this.state = state;
		// state must be a valid index into STATE_TEXTS.
		textState.text = MiniSicboConfig.STATE_TEXTS[state];
		// For example, 15000 ms gives 15 seconds of countdown.
		timeRemaining = time / 1000f;
	}

	private void ShowDice(int[] res, int gateWin)
	{
		for (int i = 0; i < dices.Length; i++)
		{
			// Faces arrive as 1 to 6, so a 4 shows diceSprites[3]; res needs as many entries as
			// there are dice images.
			dices[i].sprite = diceSprites[res[i] - 1];
			dices[i].gameObject.SetActive(true);
		}
		// The marker stays on until a WAITING_NEW_ROUND state hides all of them.
		gateWins[gateWin].SetActive(true);
	}

	private void AddStatistic(int gateWin)
	{
		GameObject item = Instantiate(itemStatistic, listStatistic.transform);
		item.SetActive(true);
		item.GetComponent<MiniSicboItemStatisticPrefab>().FillData(gateWin);
	}

	private void ShowBalance(long balance)
	{
		// Also updates the shared player state, so other screens that read me.coin see the new
		// balance.
		GameManager.Instance.me.coin = balance;
		textBalance.text = AppUtils.FormatCoin(balance);
	}

	[Message("SC_MNSB_SESSION", true)]
	public void OnSCMiniSicboTableSession(SCMiniSicboTableSession sCMiniSicboTableSession)
	{
		// A session for another game id is ignored and leaves tableInfo unchanged.
		if (!sCMiniSicboTableSession.IsSuccess() || sCMiniSicboTableSession.tableInfo.gameId != MiniSicboConfig.ID)
		{
			return;
		}
		MiniSicboTableSession session = sCMiniSicboTableSession.tableSession;
		tableInfo = sCMiniSicboTableSession.tableInfo;
		listBet.transform.Clear();
		foreach (long bet in session.betConfigs)
		{
			GameObject item = Instantiate(itemBet, listBet.transform);
			item.SetActive(true);
			item.GetComponent<MiniSicboItemBetPrefab>().FillData(bet, OnBetClick);
		}
		// Needs at least one bet config.
		betValue = session.betConfigs[0];
		listStatistic.transform.Clear();
		foreach (int gateWin in session.statistics)
		{
			AddStatistic(gateWin);
		}
		ShowGates(session.coins, session.bets, session.numPlayers);
		ShowState(session.state, session.timeRemaining);
		// When the session is joined at the dice state or later, the dice already thrown are
		// shown; a null res shows none.
		if (session.state >= MiniSicboConfig.State.DICE && session.res != null)
		{
			ShowDice(session.res, session.gateWin);
		}
	}

	[Message("SC_STATE_NOTIFY", true)]
	public void OnSCStateNotify(SCStateNotify sCStateNotify)
	{
		if (!IsTable(sCStateNotify.tableInfo))
		{
			return;
		}
		// Only the round id is copied; the rest of tableInfo is kept from the session.
		tableInfo.roundId = sCStateNotify.tableInfo.roundId;
		ShowState(sCStateNotify.state, sCStateNotify.time);
		// A new round starts with no bets, no dice and no winning gate.
		if (sCStateNotify.state == MiniSicboConfig.State.WAITING_NEW_ROUND)
		{
			ShowGates(new long[MiniSicboConfig.GATE_COUNT], new long[MiniSicboConfig.GATE_COUNT], new int[MiniSicboConfig.GATE_COUNT]);
			foreach (Image dice in dices)
			{
				dice.gameObject.SetActive(false);
			}
			foreach (GameObject gateWin in gateWins)
			{
				gateWin.SetActive(false);
			}
		}
	}

	[Message("SC_MNSB_BET", true)]
	public void OnSCMiniSicboBet(SCMiniSicboBet sCMiniSicboBet)
	{
		if (!IsTable(sCMiniSicboBet.tableInfo))
		{
			return;
		}
		if (sCMiniSicboBet.IsSuccess())
		{
			textGateCoins[sCMiniSicboBet.gate].text = AppUtils.FormatCoin(sCMiniSicboBet.gateCoin);
			textGateBets[sCMiniSicboBet.gate].text = AppUtils.FormatCoin(sCMiniSicboBet.gateBet);
			ShowBalance(sCMiniSicboBet.balance);
		}
		else
		{
			// A refused bet shows the server's text through DialogService.
			DialogService.Instance.ShowNotify(sCMiniSicboBet.msg);
		}
	}

	[Message("SC_MNSB_INFO_NOTIFY", true)]
	public void OnSCMiniSicboInfoNotify(SCMiniSicboInfoNotify sCMiniSicboInfoNotify)
	{
		if (!IsTable(sCMiniSicboInfoNotify.tableInfo))
		{
			return;
		}
		ShowGates(sCMiniSicboInfoNotify.coins, sCMiniSicboInfoNotify.bets, sCMiniSicboInfoNotify.players);
	}

	[Message("SC_MNSB_DICE", true)]
	public void OnSCMiniSicboDice(SCMiniSicboDice sCMiniSicboDice)
	{
		if (!IsTable(sCMiniSicboDice.tableInfo))
		{
			return;
		}
		ShowDice(sCMiniSicboDice.res, sCMiniSicboDice.gateWin);
		AddStatistic(sCMiniSicboDice.gateWin);
		// Keeps the last STATISTIC_SIZE results, oldest first.
		if (listStatistic.transform.childCount > MiniSicboConfig.STATISTIC_SIZE)
		{
			// The new result makes at most one item too many, so destroying the first child, the
			// oldest, restores the limit.
			Destroy(listStatistic.transform.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// coin is the net result of the round (negative for a loss).
	/// </summary>
	[Message("SC_MNSB_RES", true)]
	public void OnSCMiniSicboRes(SCMiniSicboRes sCMiniSicboRes)
	{
		if (!IsTable(sCMiniSicboRes.tableInfo))
		{
			return;
		}
		long coin = sCMiniSicboRes.coinCheckout.coin;
		TextEffect textEffect = TextEffect.Create();
		// +5000 shows "+5.000", and a loss of 2000 shows "-2.000", since FormatCoin keeps the
		// sign.
		textEffect.SetText((coin > 0 ? "+" : "") + AppUtils.FormatCoin(coin));
		textEffect.StartEffectAndDestroy(transform, Vector3.zero);
		// The server's balance replaces me.coin; coin is not added to it.
		ShowBalance(sCMiniSicboRes.coinCheckout.balance);
	}
}
