/*
 * Drives one roulette table from server messages, and each handler first drops messages meant for
 * another table. A session message rebuilds the chip bar, the seats and the chips already on the
 * table, then replays the state notification. A state change either rotates the bets and clears
 * the table or opens the countdown. A spin message stores currentSpin and slides the wheel in, and
 * the wheel's stop callback highlights the winning cell. The result message then animates chips
 * away, to the winners and into balances; bets are sent only in BET.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using System;

/// <summary>
/// Table controller for the roulette game. It turns server messages into chip, wheel and balance
/// animations, and a bet is only sent while the state is BET.
/// </summary>
public class RoulletteController : BaseGameController
{
    public GameObject gatesContainer;
    public GameObject buttonBet;

    public ToggleGroup cashContainer;
    public TextCountDown lbTextCountDown;
    public RoulletteWheel wheel;

    public Button buttonRebet;

    /// <summary>
    /// Set by the session message and read when clearing, creating chips and sending bets, so those
    /// paths need a session to have arrived first.
    /// </summary>
    private ScRoulletteSession CurrentSessionInfo;
    /// <summary>
    /// Holds the result number and the winning gate IDs of the round, and is read by the wheel's
    /// stop callback and by ShowResult.
    /// </summary>
    private ScRoulletteSpin currentSpin;

    #region Override BaseGameplay

    /// <summary>
    /// Resets the view between rounds: it empties every bet cell, hides the countdown, forgets the
    /// spin and its winning gates, slides the wheel's parent to x = -840 and hides the ball. It
    /// dereferences CurrentSessionInfo, so it needs a session to exist.
    /// </summary>
    protected override void ClearGameplay()
    {
        // Halts a running StartSpin or ShowResult, so an old round's animation does not keep
        // moving chips after the reset.
        StopAllCoroutines();
        foreach (RoulletteGate gate in buttonBet.GetComponentsInChildren<RoulletteGate>().Where(gate => gate.Type == RoulletteConfig.Gate.GATE_BET))
        {
            gate.transform.Clear();
        }

        lbTextCountDown.StopCountDown();
        lbTextCountDown.transform.parent.DOScale(0, 0.5f).OnComplete(() =>
        {
            lbTextCountDown.transform.parent.gameObject.SetActive(false);
        });

        currentSpin = null;

        CurrentSessionInfo.tableSession.gateWins = null;

        wheel.transform.parent.DOLocalMove(new Vector3(-840, wheel.transform.parent.localPosition.y, 0), 0.2f);

        wheel.ball.gameObject.SetActive(false);

    }

    /// <summary>
    /// currentBets gathers only the bets the server accepted this round; on a new round they move
    /// to prevBets, which OnRebetClick resends.
    /// </summary>
    private List<CSRoulletteBet> prevBets = new List<CSRoulletteBet>();
    private List<CSRoulletteBet> currentBets = new List<CSRoulletteBet>();
    
    protected override void OnGameStateNotify(int state, long timeRemaining)
    {
        Toast toast = null;
        switch (state)
        {
            // WAITING_NEW_ROUND starts a new round. The confirmed bets are rotated into prevBets
            // before clearing, so Rebet can replay them.
            case RoulletteConfig.State.WAITING_NEW_ROUND:
                prevBets.Clear();
                prevBets.AddRange(currentBets);
                currentBets.Clear();

                toast = new Toast(Constant.WAIT_FOR_NEW_ROUND);
                ClearGameplay();
                break;
            case RoulletteConfig.State.BET:
                lbTextCountDown.transform.parent.gameObject.SetActive(true);
                lbTextCountDown.transform.parent.localScale = Vector3.zero;
                lbTextCountDown.transform.parent.DOScale(1, 0.5f);
                toast = new Toast(Constant.PLACE_YOUR_BET);
                // The cast applies before the division, so milliseconds become whole seconds:
                // 15000 ms gives 15 - 2 = 13 as the first argument.
                lbTextCountDown.StartCountDown((int)timeRemaining / 1000 - 2, true, 2, true);
                break;
            case RoulletteConfig.State.RESULT:
                toast = new Toast(Constant.SHOW_RESULT);
                break;
        }
        if(toast != null)
        {
            ShowToast(toast);
        }
        
    }


    /// <summary>
    /// Runs after the base setup. The pointer-down of each GATE_BET cell goes to OnClickBet, the
    /// wheel's stop goes to onStopAnimationWheel and the end of the countdown hides its label.
    /// </summary>
    public override void Start()
    {
        base.Start();

        foreach (RoulletteGate gate in buttonBet.GetComponentsInChildren<RoulletteGate>().Where(gate => gate.Type == RoulletteConfig.Gate.GATE_BET))
        {
            gate.OnClick += OnClickBet;
        }

        wheel.onStopWheel += onStopAnimationWheel;
        lbTextCountDown.finish += OnTimerCountDownFinish;
        buttonRebet.onClick.AddListener(OnRebetClick);
    }

    /// <summary>
    /// Resends the previous round's bets, but only in BET and only if their summed stakes fit the
    /// player's coins. Bets of 100 and 500 total 600, so with 550 coins a notice is shown and
    /// nothing is sent. Otherwise each bet goes out as its own message.
    /// </summary>
    void OnRebetClick()
    {
        if(currentState.state != RoulletteConfig.State.BET)
            return;

        if (prevBets != null && prevBets.Count > 0)
        {
            long total = 0;
            foreach (var prevBet in prevBets)
            {
                total += prevBet.coin;
            }

            if (total > GameManager.Instance.me.coin)
            {
                DialogService.Instance.ShowNotify("Không đủ BIT");
                return;
            }
            
            foreach (var prevBet in prevBets)
            {
                SendMessage(prevBet);
            }
        }
    }

    void OnTimerCountDownFinish()
    {
        lbTextCountDown.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The cell's GameObject name must parse as its integer gate ID, or int.Parse throws. The stake
    /// is the money of the active toggle in cashContainer, which ShowButtonBet turns on for the
    /// first chip.
    /// </summary>
    void OnClickBet(GameObject obj)
    {
        if(currentState.state != RoulletteConfig.State.BET)
            return;
        Cash cash = cashContainer.GetActive().GetComponent<Cash>();
        var bet = new CSRoulletteBet();
        bet.tableInfo = CurrentSessionInfo.tableInfo;
        bet.gate = int.Parse(obj.name);
        bet.coin = cash.money;
        SendMessage(bet);
    }

    /// <summary>
    /// Shows a result that was already decided before joining. The winning cell is found by
    /// matching its child Text to the number, so exactly one normal or zero cell must carry that
    /// label or Single throws.
    /// </summary>
    private void ShowResultInTableSession()
    {
        var gates = gatesContainer.GetComponentsInChildren<RoulletteGate>().Where(gt => gt.Type == RoulletteConfig.Gate.GATE_NORMAL || gt.Type == RoulletteConfig.Gate.GATE_0).ToList();
        var gate = gates.Single(g => g.GetComponentInChildren<Text>().text == currentSpin.resInfo.res.number.ToString());
        gate.HighLight();
        lbTextCountDown.transform.parent.gameObject.SetActive(true);
        lbTextCountDown.SetText(currentSpin.resInfo.res.number.ToString());
    }

    /// <summary>
    /// Runs when the wheel stops: the wheel slides back to x = -840, then the winning cell is
    /// highlighted and the number is shown in the countdown label.
    /// </summary>
    void onStopAnimationWheel()
    {
        wheel.transform.parent.DOLocalMove(new Vector3(-840, wheel.transform.parent.localPosition.y, 0), 0.5f);
        var gates = gatesContainer.GetComponentsInChildren<RoulletteGate>().Where(gt => gt.Type == RoulletteConfig.Gate.GATE_NORMAL || gt.Type == RoulletteConfig.Gate.GATE_0).ToList();
        var gate = gates.Single(g => g.GetComponentInChildren<Text>().text == currentSpin.resInfo.res.number.ToString());
        gate.HighLight();
        lbTextCountDown.transform.parent.gameObject.SetActive(true);
        lbTextCountDown.SetText(currentSpin.resInfo.res.number.ToString());
    }

    /// <summary>
    /// Waits 1 s so the 0.5 s slide to x = -575 finishes, then passes the state time, which
    /// RoulletteWheel reads as milliseconds.
    /// </summary>
    private IEnumerator StartSpin(ScRoulletteSpin spin)
    {
        wheel.transform.parent.DOLocalMove(new Vector3(-575, wheel.transform.parent.localPosition.y, 0), 0.5f);

        yield return new WaitForSeconds(1f);
        
        wheel.StartWheel(spin.resInfo.res.number, currentState.time);
    }
    
    /// <summary>
    /// Plays the payout in four steps separated by 0.8 s waits, and does nothing while no spin is
    /// known. A bet cell wins when its parsed name is in currentSpin.gateWins.
    /// </summary>
    private IEnumerator ShowResult(ScRoulletteResultNotify result)
    {
        if (currentSpin != null)
        {
            List<RoulletteGate> betGates = buttonBet.GetComponentsInChildren<RoulletteGate>().Where(gt => gt.Type == RoulletteConfig.Gate.GATE_BET).ToList();

            // Both are lazy queries, evaluated anew at each foreach, and the chips inside a cell
            // are read afresh each time.
            var gateLose = betGates.Where(p => !currentSpin.gateWins.Any(p2 => p2 == int.Parse(p.name)));
            var gateWin = betGates.Where(p => currentSpin.gateWins.Any(p2 => p2 == int.Parse(p.name)));

            float time = 0.8f;
            
            // gate lose
            bool playSound = false;
            foreach (var gate in gateLose)
            {
                Cash[] cashInRoulettes = gate.GetComponentsInChildren<Cash>();
                foreach (Cash cash in cashInRoulettes)
                {
                    cash.transform.SetParent(wheel.transform);
                    cash.Move(Vector2.zero, () =>
                    {
                        Destroy(cash.gameObject);
                    });
                    playSound = true;
                }
            }

            // The sound plays once per step, and only if at least one chip moved.
            if (playSound)
            {
                SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
            }

            playSound = false;
            
            yield return new WaitForSeconds(time);
            // gate win
            foreach (var gate in gateWin)
            {
                Cash[] cashInRoulettes = gate.GetComponentsInChildren<Cash>();
                foreach (Cash cash in cashInRoulettes)
                {
                    // Each winning chip gets a clone for the same owner. The clone starts shrunk
                    // at the wheel centre and is then tweened into the cell, so the cell holds the
                    // stake and the payout together.
                    Cash cashNew = cash.CloneWithMoney(cash.userId);
                    cashNew.transform.SetParent(wheel.transform);
                    cashNew.transform.localPosition = Vector3.zero;
                    cashNew.MakeMini();
                    cashNew.transform.SetParent(gate.transform);
                    cashNew.transform.DOLocalMove(Vector3.zero, 0.5f);
                    cashNew.Move(Vector3.zero, false);
                    playSound = true;
                }
            }
            if (playSound)
            {
                SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
            }
            playSound = false;
            
            yield return new WaitForSeconds(time);
            // gate win bring cash to player
            foreach (var gate in gateWin)
            {
                // This pass runs after the clones were added, so stakes and payout copies both fly
                // to their owners' info views.
                Cash[] cashInRoulettes = gate.GetComponentsInChildren<Cash>();
                foreach (Cash cash in cashInRoulettes)
                {
                    // A chip whose owner has left the table has no seat to go to and is taken away.
                    Player player = GetPlayer(cash.userId);
                    if (player == null)
                    {
                        Destroy(cash.gameObject);
                        continue;
                    }
                    cash.transform.SetParent(player.infoView.transform);
                    cash.Move(Vector2.zero, () =>
                    {
                        Destroy(cash.gameObject);
                    });
                    
                    playSound = true;
                }
            }
            if (playSound)
            {
                SingletonPrefab<SoundManager>.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
            }
            playSound = false;
            
            yield return new WaitForSeconds(time);
            // update coin
            foreach (CoinCheckout item in result.coinCheckouts)
            {
                // Balances change only now, after the chip flights, from the server's coin and
                // balance per user; users who are not seated are skipped.
                Player player = GetPlayer(item.userId);
                if (player != null)
                    player.UpdateCoin(item.coin, item.balance);
            } 
        }
    }
    #endregion

    #region Init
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

    /// <summary>
    /// Draws a joining player's existing chips, one chip per amount in each bet. A bet whose gate
    /// matches no single cell throws inside the try and is logged, so the player's other bets are
    /// still drawn.
    /// </summary>
    void InitPlayerCashBetted(PlayerInfo playerInfo)
    {
        List<RoulletteGate> betGates = buttonBet.GetComponentsInChildren<RoulletteGate>().Where(gt => gt.Type == RoulletteConfig.Gate.GATE_BET).ToList();

        foreach (var bet in playerInfo.betInfos)
        {
            try
            {
                var gate = betGates.Single(go => bet.gate == int.Parse(go.name));
                foreach (long bettedCoin in bet.bets)
                {
                    CreateCashInGate(gate.transform, playerInfo.userInfo.userId, bettedCoin);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("exception ====> " + e.Message);
                Debug.LogError("gate ====> " + bet.gate);
            }


        }
    }

    /// <summary>
    /// The chip's look comes from the amount's position in betConfigs: with [100, 500, 1000], a
    /// stake of 500 gives index 1.
    /// </summary>
    Cash CreateCashInGate(Transform parent, int userId, long bettedCoin)
    {
        int index = CurrentSessionInfo.tableSession.betConfigs.FindIndex(bc => bc == bettedCoin);
        Cash cash = Cash.Create(index, userId);
        cash.transform.SetParent(parent);
        cash.transform.localPosition = Vector3.zero;
        cash.MakeMini();
        return cash;
    }

    /// <summary>
    /// Empties the bar first so a new session does not stack chips, then puts one toggle per bet
    /// value in the shared group. The first is switched on so OnClickBet has a selection from the
    /// start.
    /// </summary>
    void ShowButtonBet()
    {
        cashContainer.transform.Clear();
        
        int index = 0;
        foreach (long betValue in CurrentSessionInfo.tableSession.betConfigs)
        {
            Cash cash = Cash.Create(index, betValue);
            cash.transform.SetParent(cashContainer.transform);
            cash.transform.localScale = Vector3.one;
            cash.toggle.group = cashContainer;
            if (index == 0)
            {
                cash.toggle.isOn = true;
            }
            index++;
        }
    }
    #endregion

    #region Handle Message Event

    [Message("SC_ROU_SESSION")]
    public void onSCTableSession(ScRoulletteSession session)
    {
        if (tableInfo.tableId != session.tableInfo.tableId)
            return;
        // An earlier session's view is cleared before the snapshot replaces it.
        if (CurrentSessionInfo != null)
        {
            ClearGameplay();
        }

        CurrentSessionInfo = session;

        InitGameplay();

        currentState.state = session.tableSession.state;

        // A snapshot taken after the spin carries the result. A spin is rebuilt from it and its
        // winning cell shown at once, so ShowResult also works for this round.
        if (CurrentSessionInfo.tableSession.resInfo != null)
        {
            currentSpin = new ScRoulletteSpin();
            currentSpin.resInfo = CurrentSessionInfo.tableSession.resInfo;
            currentSpin.gateWins = CurrentSessionInfo.tableSession.gateWins.ToArray();
            ShowResultInTableSession();
        }

        // Replays the notification with the snapshot's remaining time, which starts the countdown
        // or shows the toast for the state in progress.
        OnGameStateNotify(session.tableSession.state, session.tableSession.timeRemaining);
    }

    [Message("SC_ROU_BET")]
    public void onSCMainPlayerBet(SCRoulletteBet sCRouletteBet)
    {
        if (tableInfo.tableId != sCRouletteBet.tableInfo.tableId)
            return;
        
        if (sCRouletteBet.IsSuccess())
        {
            RoulletteGate gate = buttonBet.GetComponentsInChildren<RoulletteGate>().Single(g => g.gameObject.name == sCRouletteBet.gate.ToString());

            // The chip is created at the main player's seat and then reparented to the cell, so it
            // flies from the seat to the cell's centre.
            Cash cash = CreateCashInGate(MainPlayer.transform, MainPlayer.player.userInfo.userId, sCRouletteBet.coin);
            cash.transform.SetParent(gate.transform);
            cash.Move(Vector3.zero, true);

            MainPlayer.UpdateBalance(sCRouletteBet.balance);

            // Only bets the server accepted are recorded for Rebet, and they are tagged with this
            // table.
            var acceptedBet = new CSRoulletteBet();
            acceptedBet.gate = sCRouletteBet.gate;
            acceptedBet.coin = sCRouletteBet.coin;
            acceptedBet.tableInfo = tableInfo;
            currentBets.Add(acceptedBet);
        }
        else
        {
            DialogService.Instance.ShowNotify(sCRouletteBet.msg);
        }
    }

    [Message("SC_ROU_BET_NOTIFY")]
    public void onSCOtherPlayerBet(ScRoulletteBetNotify sCRouletteBetNotify)
    {
        if (tableInfo.tableId != sCRouletteBetNotify.tableInfo.tableId)
            return;
        // This lookup sits outside the try, so an unknown gate throws out of the handler.
        RoulletteGate gate = buttonBet.GetComponentsInChildren<RoulletteGate>().Single(g => g.gameObject.name == sCRouletteBetNotify.gate.ToString());
        try
        {
            // A null player makes the next line throw; the exception is logged and no chip is
            // drawn.
            Player player = GetPlayer(sCRouletteBetNotify.userId);
            player.UpdateBalance(sCRouletteBetNotify.balance);
            Cash cash = CreateCashInGate(player.transform, sCRouletteBetNotify.userId, sCRouletteBetNotify.coin);
            cash.transform.SetParent(gate.transform);
            cash.Move(Vector3.zero, true);
        }
        catch (Exception e)
        {
            AppUtils.Error(e);
        }
    }

    [Message("SC_ROU_SPIN")]
    public void onSCSpin(ScRoulletteSpin spin)
    {
        if (tableInfo.tableId != spin.tableInfo.tableId)
            return;
        // Stored before the animation starts, because the wheel's stop callback and ShowResult
        // read currentSpin.
        currentSpin = spin;
        StartCoroutine(StartSpin(spin));
    }

    [Message("SC_ROU_RES")]
    public void onScResult(ScRoulletteResultNotify result)
    {
        if (tableInfo.tableId != result.tableInfo.tableId)
            return;

        StartCoroutine(ShowResult(result));
    }
    #endregion
}
