/*
 * Drives the client view of a sicbo table from server messages. A session message rebuilds
 * everything: chip buttons from betConfigs, seated players and their existing chips, result
 * history, and the dice if a result is already known. State notices either clear the table and
 * shake the bowl for a new round or start the betting countdown. Gate clicks and rebet only send
 * bet requests; chips are drawn when the server confirms a bet or reports another player's. A dice
 * message opens the bowl and flashes winning gates, and the result message then moves chips to the
 * dealer, back from it and on to the winners before updating coins.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Client side of the sicbo table: turns server messages into chip, bowl and result animations.
/// BET is the only state in which bets are sent.
/// </summary>
public class SicboController : BaseGameController
{
    #region ui

    public Button buttonRebet;
    public ToggleGroup cashContainer;
    public SicboBowl bowl;
    public GameObject table;
    public GameObject[] gates;
    public TextCountDown lbTextCountDown;
    public Text textState;
    public RectTransform dealer;
    public SicboStatistic statistic;

    #endregion

    /// <summary>
    /// Latest session snapshot; its tableInfo goes into outgoing bets and its betConfigs map a coin
    /// value to a chip index.
    /// </summary>
    SCSicboSession CurrentSessionInfo;
    /// <summary>
    /// Dice result and winning gates of the current round, set by SC_SB_DICE or rebuilt from a
    /// session that already has a result, and nulled by ClearGameplay; ShowResult needs it to tell
    /// winning gates from losing ones.
    /// </summary>
    SCSicboDice sCSicboDice;
    /// <summary>
    /// Bets the server confirmed last round, replayed by rebet; currentBets collects this round's
    /// confirmed bets and is moved here when a new round starts.
    /// </summary>
    private List<CSSicboBet> prevBets = new List<CSSicboBet>();
    private List<CSSicboBet> currentBets = new List<CSSicboBet>();

    protected override void ClearGameplay()
    {
        // Coroutines are stopped first so a running ShowResult cannot move chips or read
        // sCSicboDice after they are cleared below.
        StopAllCoroutines();
        foreach (var g in gates)
        {
            var sbgate = g.GetComponent<SicboGate>();
            sbgate.CashBetContainer.transform.Clear();
        }

        foreach (var player in players)
        {
            player.UpdateTitle(PlayerTitle.none);
        }

        lbTextCountDown.StopCountDown();
        sCSicboDice = null;
        CurrentSessionInfo.tableSession.resInfo = null;
        CurrentSessionInfo.tableSession.gateWins = null;
    }

    public override void Start()
    {
        base.Start();
        foreach (var g in gates)
        {
            g.GetComponent<Button>().onClick.AddListener(OnClickBet);
        }

        buttonRebet.onClick.AddListener(OnRebetClick);
    }

    private void OnRebetClick()
    {
        if (currentState.state != SicboConfig.State.BET)
            return;
        if (prevBets != null && prevBets.Count > 0)
        {
            // All of last round's bets are replayed or none: their total is checked against the
            // player's coin first, e.g. bets of 1000 and 5000 need at least 6000. Each bet then
            // goes out as its own message and is confirmed separately.
            long totalCoin = 0;
            foreach (var b in prevBets)
            {
                totalCoin += b.coin;
            }

            if (totalCoin > Singleton<GameManager>.Instance.me.coin)
            {
                Singleton<DialogService>.Instance.ShowNotify("Không đủ BIT");
                return;
            }

            foreach (var c in prevBets)
            {
                SendMessage(c);
            }
        }
    }

    System.Collections.IEnumerator DiceAndShow(SicboResInfo resInfo)
    {
        // The whole body runs in the first step: the callback passed to bowl.Open flashes the
        // winning gates and adds the round to the statistics.
        bowl.Open(resInfo.res, () =>
        {
            // Winners are read from the sCSicboDice field when the callback runs, not from
            // resInfo.
            var winGates = gates.Where(p => sCSicboDice.gateWins.Any(p2 => p2 == p.GetComponent<SicboGate>().GateType));
            foreach (var gate in winGates)
            {
                // While a gate blinks its button is off, so clicks on it are ignored; 20 yoyo
                // loops of 0.3 s last about 6 s, after which OnComplete restores white and
                // re-enables it.
                gate.GetComponent<Button>().enabled = false;
                gate.GetComponent<Image>().color = new Color(0, 0, 0, 0.09803922f);
                gate.GetComponent<Image>().DOColor(new Color(1, 1, 0, 0.07f), 0.3f).SetLoops(20, LoopType.Yoyo)
                    .OnComplete(() =>
                    {
                        gate.GetComponent<Image>().color = Color.white;
                        gate.GetComponent<Button>().enabled = true;
                    });
            }

            // Add skips a roundId it already holds, so the same round is not listed twice.
            statistic.Add(resInfo);
        });

        yield break;
    }

    void OnClickBet()
    {
        if (currentState.state != SicboConfig.State.BET)
        {
            return;
        }

        // Every gate shares this listener, so the gate is the one the event system has just
        // selected, and the chip value comes from the active toggle. No chip is drawn here;
        // OnSCSicboBet draws it once the server accepts.
        SicboGate gate = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<SicboGate>();
        Cash cash = cashContainer.GetActive().GetComponent<Cash>();

        CSSicboBet csSicboBet = new CSSicboBet();
        csSicboBet.tableInfo = CurrentSessionInfo.tableInfo;
        csSicboBet.gate = (int) gate.GateType;
        csSicboBet.coin = cash.money;
        SendMessage(csSicboBet);
    }

    void InitGameplay()
    {
        ShowButtonBet();
        SortPlayerSit(CurrentSessionInfo.tableSession.playerInfos);
        ShowInitPlayer();
    }

    void ShowInitPlayer()
    {
        foreach (var playerInfo in CurrentSessionInfo.tableSession.playerInfos)
        {
            PlayerJoinGame(playerInfo);
            InitPlayerCashBetted(playerInfo);
        }
    }

    void InitPlayerCashBetted(PlayerInfo playerInfo)
    {
        foreach (var bet in playerInfo.betInfos)
        {
            // Single throws unless exactly one gate has the bet's gate type. Each coin in bet.bets
            // becomes its own chip at a random spot in that gate.
            var sbgate = gates.Single(go =>
                bet.gate == (int) go.GetComponent<SicboGate>().GateType).GetComponent<SicboGate>();
            foreach (var betCoin in bet.bets)
            {
                Cash cash = CreateCashInGate(sbgate.CashBetContainer, playerInfo.userInfo.userId, betCoin);
                cash.transform.localPosition = AppUtils.RandomPositionInside(sbgate.CashBetContainer);
            }
        }
    }

    Cash CreateCashInGate(Transform parent, int userId, long bettedCoin)
    {
        // A chip's look is chosen by the position of its coin value in betConfigs: with configs
        // {1000, 5000, 10000}, 5000 gives index 1, and a value not listed gives -1.
        var betIndex = CurrentSessionInfo.tableSession.betConfigs.FindIndex((bc) => bc == bettedCoin);
        var cash = Cash.Create(betIndex, userId);
        cash.transform.SetParent(parent);
        // The chip sits at the parent's origin, so a caller that then reparents it to the table
        // keeps that world point as the start of its move.
        cash.transform.localPosition = Vector3.zero;
        cash.MakeMini();
        return cash;
    }


    void ShowButtonBet()
    {
        cashContainer.transform.Clear();
        // One toggle per bet config, tagged with its position i so the indices match
        // CreateCashInGate; the first is switched on so a chip is selected from the start.
        var i = 0;
        foreach (var item in CurrentSessionInfo.tableSession.betConfigs)
        {
            Cash cash = Cash.Create(i, item);
            cash.transform.SetParent(cashContainer.transform);
            cash.transform.localScale = Vector3.one;
            cash.toggle.group = cashContainer;
            if (i == 0)
                cash.toggle.isOn = true;
            i++;
        }
    }

    protected override void OnGameStateNotify(int state, long timeRemaining)
    {
        string stateText = string.Empty;
        Toast toast = null;
        switch (state)
        {
            // waiting
            case SicboConfig.State.WAITING_NEW_ROUND:
                // Confirmed bets of the round just ended become the rebet set; a round without
                // bets leaves rebet empty.
                prevBets.Clear();
                prevBets.AddRange(currentBets);
                currentBets.Clear();
                toast = new Toast("WAIT FOR NEXT GAME", Toast.LONG);
                stateText = "WAIT FOR NEXT GAME";
                ClearGameplay();
                // timeRemaining is in milliseconds; 10000 divides to 10 whole seconds, and the
                // shake gets 10 - 2 - 0.5 = 7.5.
                bowl.Shake((timeRemaining / 1000) - 2 - 0.5f,2);
                break;
            //betting
            case SicboConfig.State.BET:
                toast = new Toast("PLACE YOUR BET", Toast.LONG);
                stateText = "PLACE YOUR BET";
                // The countdown starts from the remaining whole seconds minus two, e.g. 10000 ms
                // gives 8.
                lbTextCountDown.StartCountDown((int)(timeRemaining / 1000) - 2,true,2,true);
                break;
            // show result
            case SicboConfig.State.DICE:
                // The result state only changes the label; no toast is shown.
                stateText = "SHOW RESULT";
                break;
            default:
                break;
        }

        if (toast != null)
            ShowToast(toast);
        if (stateText != null && stateText.Length > 0)
        {
            textState.text = stateText;
        }
    }

    System.Collections.IEnumerator ShowResult(SCSicboRes sCSicboRes)
    {
        // Without the round's winning gates there is no way to split chips into winners and
        // losers, so nothing animates.
        if (sCSicboDice == null)
        {
            StopCoroutine("ShowResult");
            yield break;
        }

        // Both queries are lazy and are evaluated against sCSicboDice each time a foreach below
        // runs them.
        var gateLose = gates.Where(p => !sCSicboDice.gateWins.Any(p2 => p2 == p.GetComponent<SicboGate>().GateType));
        var gateWin = gates.Where(p => sCSicboDice.gateWins.Any(p2 => p2 == p.GetComponent<SicboGate>().GateType));
        float time = 0.8f;
        var playSound = false;
        // Phase one: every chip on a losing gate flies to the dealer and is destroyed when its
        // move ends; a single sound covers the whole phase.
        foreach (var gate in gateLose)
        {
            Cash[] cashes = gate.GetComponentsInChildren<Cash>();
            foreach (var cash in cashes)
            {
                cash.transform.SetParent(dealer);
                cash.Move(Vector2.zero, () => { Destroy(cash.gameObject); }, false, 0.5f, false);
                playSound = true;
            }
        }

        if (playSound)
            SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER,false);
        playSound = false;
        yield return new WaitForSeconds(time);
        // Phase two pays out: each chip on a winning gate gets a clone for the same user that is
        // moved in table space to a random spot in the gate and then joins the gate's container.
        foreach (var gate in gateWin)
        {
            Cash[] cashes = gate.GetComponentsInChildren<Cash>();
            var cashContainer = gate.GetComponent<SicboGate>().CashBetContainer;
            foreach (var cash in cashes)
            {
                var clone = cash.Clone(cash.userId);
                clone.transform.SetParent(dealer);
                // Placed at the dealer's origin first, then reparented to the table with its world
                // position kept, so the move starts from the dealer.
                clone.transform.localPosition = Vector3.zero;
                clone.MakeMini();
                clone.transform.SetParent(table.transform);
                clone.Move(AppUtils.RandomPositionInside(cashContainer) + gate.transform.localPosition,
                    () => { clone.transform.SetParent(cashContainer); }, true, 0.5f, false);
                playSound = true;
            }
        }

        if (playSound)
            SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER,false);
        playSound = false;
        // The pause comes before the gate's children are collected again; a clone is carried on
        // only once its Move callback has put it in the container.
        yield return new WaitForSeconds(time);
        // Phase three: every chip on a winning gate flies to its owner's info view and is
        // destroyed on arrival.
        foreach (var gate in gateWin)
        {
            Cash[] cashes = gate.GetComponentsInChildren<Cash>();
            foreach (var cash in cashes)
            {
                // A chip whose owner has left the table has no seat to go to and is taken away.
                var player = GetPlayer(cash.userId);
                if (player == null)
                {
                    Destroy(cash.gameObject);
                    continue;
                }
                cash.transform.SetParent(player.infoView.transform);
                cash.Move(Vector2.zero, () => { Destroy(cash.gameObject); }, false, 0.5f, false);
                playSound = true;
            }
        }

        if (playSound)
            SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER,false);
        playSound = false;
        yield return new WaitForSeconds(time);
        // Coins and balances are updated only after the last phase, and only for players still
        // seated.
        foreach (var item in sCSicboRes.coinCheckouts)
        {
            Player player = GetPlayer(item.userId);
            if (player != null)
                player.UpdateCoin(item.coin, item.balance);
        }
    }

    [MessageAttribute("SC_SB_SESSION", true)]
    public void OnSCSicboSession(SCSicboSession sCSicboSession)
    {
        // Sessions for another table are ignored; an existing session is cleared before the new
        // one is built.
        if (tableInfo.tableId != sCSicboSession.tableInfo.tableId)
            return;
        if (CurrentSessionInfo != null)
        {
            ClearGameplay();
        }

        CurrentSessionInfo = sCSicboSession;
        InitGameplay();
        currentState.state = sCSicboSession.tableSession.state;
        statistic.Init(sCSicboSession.tableSession.statistics);

        // When the session already holds a result, the dice are rebuilt from it so ShowResult has
        // winning gates, and they are shown at once without the bowl animation.
        if (CurrentSessionInfo.tableSession.resInfo != null)
        {
            sCSicboDice = new SCSicboDice();
            sCSicboDice.resInfo = CurrentSessionInfo.tableSession.resInfo;
            sCSicboDice.gateWins = CurrentSessionInfo.tableSession.gateWins;
            ShowResultInTableSession();
        }

        // State is applied last; a waiting state runs ClearGameplay here and drops the result just
        // restored.
        OnGameStateNotify(sCSicboSession.tableSession.state, sCSicboSession.tableSession.timeRemaining);
    }

    private void ShowResultInTableSession()
    {
        bowl.SetDices(sCSicboDice.resInfo.res);
        var winGates = gates.Where(p => sCSicboDice.gateWins.Any(p2 => p2 == p.GetComponent<SicboGate>().GateType));
        foreach (var gate in winGates)
        {
            gate.GetComponent<Button>().enabled = false;
            gate.GetComponent<Image>().color = new Color(0, 0, 0, 0.09803922f);
            // 10 yoyo loops of 0.3 s give about 3 s of blinking, half the live flash.
            gate.GetComponent<Image>().DOColor(new Color(1, 1, 0, 0.07f), 0.3f).SetLoops(10, LoopType.Yoyo)
                .OnComplete(() =>
                {
                    gate.GetComponent<Image>().color = Color.white;
                    gate.GetComponent<Button>().enabled = true;
                });
        }
    }

    [MessageAttribute("SC_SB_BET", true)]
    public void OnSCSicboBet(SCSicboBet sCSicboBet)
    {
        if (!IsGameAndTable(sCSicboBet.tableInfo))
            return;
        if (sCSicboBet.IsSuccess())
        {
            SicboGate gate = gates.Single(go =>
                sCSicboBet.gate == (int) go.GetComponent<SicboGate>().GateType).GetComponent<SicboGate>();
            // The chip starts at the main player's position, flies to a random spot in the gate in
            // table space, and settles into the gate's container when its move ends.
            var cash = CreateCashInGate(MainPlayer.transform, MainPlayer.player.userInfo.userId, sCSicboBet.coin);

            cash.transform.SetParent(table.transform);
            cash.Move(AppUtils.RandomPositionInside(gate.CashBetContainer) + gate.transform.localPosition,
                () => { cash.transform.SetParent(gate.CashBetContainer); }, true, 0.5f, false);

            MainPlayer.UpdateBalance(sCSicboBet.balance);
            // A copy of the accepted bet goes into currentBets so the next round can replay it.
            var csSicboBet = new CSSicboBet();
            csSicboBet.gate = sCSicboBet.gate;
            csSicboBet.coin = sCSicboBet.coin;
            csSicboBet.tableInfo = tableInfo;
            currentBets.Add(csSicboBet);
        }
        else
        {
            // Rejected bets show the server's message and are not recorded.
            Singleton<DialogService>.Instance.ShowNotify(sCSicboBet.msg);
        }
    }

    [MessageAttribute("SC_SB_BET_NOTIFY", true)]
    public void OnSCOtherPlayerBet(SCSicboBetNotify sCSicboBetNotify)
    {
        if (!IsGameAndTable(sCSicboBetNotify.tableInfo))
            return;
        SicboGate gate = gates.Single(go =>
            sCSicboBetNotify.gate == (int) go.GetComponent<SicboGate>().GateType).GetComponent<SicboGate>();
        // Bets from users not seated at this table are not drawn.
        Player player = GetPlayer(sCSicboBetNotify.userId);
        if (player == null)
        {
            return;
        }

        var cash = CreateCashInGate(player.transform, sCSicboBetNotify.userId, sCSicboBetNotify.coin);
        cash.transform.SetParent(table.transform);
        cash.Move(AppUtils.RandomPositionInside(gate.CashBetContainer) + gate.transform.localPosition,
            () => { cash.transform.SetParent(gate.CashBetContainer); }, true, 0.5f, false);
    }

    [MessageAttribute("SC_SB_DICE", true)]
    public void OnSCSicboDice(SCSicboDice sCSicboDice)
    {
        if (!IsGameAndTable(sCSicboDice.tableInfo))
            return;
        // Stored before the coroutine starts, so the bowl callback and the later result message
        // see this round's winning gates.
        this.sCSicboDice = sCSicboDice;
        StartCoroutine(DiceAndShow(sCSicboDice.resInfo));
    }

    [MessageAttribute("SC_SB_RES", true)]
    public void OnSCShowResult(SCSicboRes sCSicboRes)
    {
        if (!IsGameAndTable(sCSicboRes.tableInfo))
            return;
        StartCoroutine(ShowResult(sCSicboRes));
    }
}
