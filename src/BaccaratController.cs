/*
 * Runs the client side of one baccarat table, driven by socket messages that are ignored unless
 * their table id matches. A session message rebuilds the board, bet messages put chips on gates,
 * the deal message starts a coroutine that lays out and reveals both hands, and the result message
 * settles chips and coins. scDealCard is filled by the deal or session message and is read by both
 * the deal animation and the settlement. The state notice clears the board and turns this round's
 * accepted bets into the set that a rebet click sends again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BaccaratController : BaseGameController
{
    public Button buttonRebet;
    public ToggleGroup cashContainer;

    /// <summary>
    /// Each gate object carries a BaccaratGate and a Button. Gates are looked up by their GateType
    /// with Single, so each type must appear on exactly one gate.
    /// </summary>
    public GameObject[] gates;
    public TextCountDown lbTextCountDown;
    /// <summary>
    /// Index 0 is the player hand and index 1 the banker hand, matching the order of cardDeckInfos
    /// and the first two entries of scores.
    /// </summary>
    public GameObject[] cardDecks;
    /// <summary>
    /// Cards are created under this object and then fly from it to a deck.
    /// </summary>
    public GameObject cardPool;
    public RectTransform dealer;
    public BaccaratHistory[] baccaratHistoryNumbers;
    public GameObject listStatistics;
    /// <summary>
    /// Index i matches cardDecks[i]. cardScores[i] holds the two-card total and cardScores[2 + i]
    /// the total after a third card.
    /// </summary>
    public BaccaratScore[] scores;

    /// <summary>
    /// Set by the session message. ClearGameplay and the bet helpers dereference it, so they cannot
    /// run before the first session arrives.
    /// </summary>
    private SCBaccaratTableSession currentSessionInfo;
    /// <summary>
    /// Shared by the deal coroutine, the winning-gate flash and ShowResult. It is null between
    /// rounds once ClearGameplay has run.
    /// </summary>
    private SCBaccaratDealCard scDealCard;

    /// <summary>
    /// The previous round's accepted bets, which a rebet click resends.
    /// </summary>
    private List<CSBaccaratBet> prevBets = new List<CSBaccaratBet>();
    /// <summary>
    /// Bets the server accepted this round, filled only from successful SC_BCR_BET replies.
    /// </summary>
    private List<CSBaccaratBet> currentBets = new List<CSBaccaratBet>();

    protected override void ClearGameplay()
    {
        // Stops any running deal or settlement coroutine, so it cannot keep moving cards or chips
        // after the board is emptied.
        StopAllCoroutines();
        foreach (GameObject gateGo in gates)
        {
            BaccaratGate gate = gateGo.GetComponent<BaccaratGate>();
            gate.CashBetContainer.transform.Clear();
            gate.ShowBalance(0L);
        }

        foreach (GameObject cardDeck in cardDecks)
        {
            cardDeck.transform.Clear();
        }

        foreach (Player player in players)
        {
            player.UpdateTitle(PlayerTitle.none);
        }

        lbTextCountDown.StopCountDown();

        scDealCard = null;

        currentSessionInfo.tableSession.cardDeckInfos = null;
        currentSessionInfo.tableSession.gateWins = null;

        // Two labels, one for the player hand and one for the banker hand.
        for (int i = 0; i < 2; i++)
        {
            scores[i].ShowScore(0);
            scores[i].Hide();
        }
    }

    public override void Start()
    {
        base.Start();
        foreach (GameObject gate in gates)
        {
            // All gate buttons share one handler, which finds the clicked gate through the event
            // system's selected object.
            gate.GetComponent<Button>().onClick.AddListener(OnClickBet);
        }

        buttonRebet.onClick.AddListener(OnRebetClick);
    }

    private void OnRebetClick()
    {
        // Works only during betting. It sums last round's accepted bets (for example 100 + 500 =
        // 600) and sends none of them if that total exceeds the player's coin. Otherwise it
        // resends each bet as its own request, and the server's replies add them to currentBets
        // again.
        if (currentState.state != Constant.BETTING_STATE) return;
        if (prevBets != null && prevBets.Count > 0)
        {
            long total = 0L;
            prevBets.ForEach(payload => total += payload.coin);
            if (total > GameManager.Instance.me.coin)
            {
                DialogService.Instance.ShowNotify("Không đủ BIT");
            }
            else
            {
                foreach (var prevBet in prevBets) SendMessage(prevBet);
            }

        }
    }

    /// <summary>
    /// Places already known cards without animation, for a table joined after the deal: entry i of
    /// the list goes to cardDecks[i], and each card is shown face up at once.
    /// </summary>
    private void ShowCard(List<CardDeckInfo> cardDeckInfo)
    {
        for (int i = 0; i < cardDeckInfo.Count(); i++)
        {
            foreach (var cardId in cardDeckInfo[i].cardIds)
            {
                GameObject cardDeck = cardDecks[i];
                CardInfo cardInfo = new CardInfo(cardId);

                Card card = Card.Create(cardInfo);
                card.transform.SetParent(cardDeck.transform);
                card.transform.localScale = Vector3.one;
                card.transform.localRotation = Quaternion.identity;

                Vector3 endPos = Vector3.zero;

                float originInteval = 104f;
                // Each new card sits one card width (208) further out than the last, starting half
                // a width (104) from the deck centre. The card is already a child, so the cards
                // before it are childCount - 1: children 1,2,3 give 104, 312, 520, as when dealt.
                int interval = (int)(originInteval + (cardDeck.transform.childCount - 1) * 208f);

                // A deck right of its parent's origin fans its cards to the right; a deck on the
                // left fans them to the left.
                endPos.x = cardDeck.transform.localPosition.x > 0 ? interval : -interval;

                card.transform.SetParent(cardDeck.transform);
                card.transform.localPosition = endPos;
                card.Show();
            }
        }
    }

    /// <summary>
    /// Initial deal. Each pass takes the first card off both hand lists and deals the player card,
    /// then the banker card, 0.3 s apart. There is one pass per hand entry, so two hands get two
    /// cards each. Removing the dealt ids leaves only third cards in the lists for the loop below,
    /// and the removal changes scDealCard's own lists.
    /// </summary>
    private IEnumerator DealCardAndShowCard(List<CardDeckInfo> cardDeckInfos)
    {
        for (int i = 0; i < cardDeckInfos.Count; i++)
        {
            int playerCardId = cardDeckInfos[0].cardIds[0];
            int bankerCardId = cardDeckInfos[1].cardIds[0];
            cardDeckInfos[0].cardIds.Remove(playerCardId);
            cardDeckInfos[1].cardIds.Remove(bankerCardId);
            DealCardAndShowCard(playerCardId, cardDecks[0].transform);
            yield return new WaitForSeconds(0.3f);
            DealCardAndShowCard(bankerCardId, cardDecks[1].transform);
            yield return new WaitForSeconds(0.3f);
        }

        // Dealt cards are not shown on arrival; all of them are turned together once both hands
        // hold their first cards.
        foreach (var item in cardDecks)
        {
            Card[] cards = item.GetComponentsInChildren<Card>();
            foreach (Card card in cards)
            {
                card.Show();
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Shows the two-card totals for the player and the banker.
        for (int i = 0; i < 2; i++)
        {
            scores[i].ShowScore(scDealCard.cardScores[i]);
        }

        yield return new WaitForSeconds(1f);

        // Any id still left in a hand's list is that hand's third card. A toast names the hand,
        // the code waits 2 s, then deals and turns the card and shows the new total from
        // cardScores[2 + i].
        for (int i = 0; i < cardDeckInfos.Count(); i++)
        {
            CardDeckInfo pCardDeckInfo = cardDeckInfos[i];
            if (pCardDeckInfo.cardIds.Count > 0)
            {
                if (i == 0)
                {
                    ShowToast(new Toast(Constant.ADDITIONAL_PLAYER_CARD));
                }
                else
                {
                    ShowToast(new Toast(Constant.ADDITIONAL_BANKER_CARD));
                }

                yield return new WaitForSeconds(2f);

                DealCardAndShowCard(pCardDeckInfo.cardIds[0], cardDecks[i].transform);
                yield return new WaitForSeconds(0.3f);
                // Only the newly dealt card is still unturned, so only it is shown.
                foreach (Card card in System.Array.FindAll(cardDecks[i].GetComponentsInChildren<Card>(), (crd) => !crd.cardIsShow))
                    card.Show();
                yield return new WaitForSeconds(0.3f);

                scores[i].ShowScore(scDealCard.cardScores[2 + i]);
                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return new WaitForSeconds(0.3f);

        // Gates whose type is in gateWins flash. Each is darkened, then tweened to faint yellow
        // and back 20 times of 0.3 s (6 s). Its button stays off meanwhile, and OnComplete
        // restores white and re-enables it.
        var arrGate = gates.Where(p => scDealCard.gateWins.Any(p2 => p2 == p.GetComponent<BaccaratGate>().GateType));
        foreach (GameObject gate in arrGate)
        {
            gate.GetComponent<Button>().enabled = false;
            gate.GetComponent<Image>().color = new Color(0, 0, 0, (24 / 255f));
            gate.GetComponent<Image>().DOColor(new Color(1f, 1f, 0f, 0.07f), 0.3f)
            .SetLoops(20, LoopType.Yoyo)
            .OnComplete(() =>
            {
                gate.GetComponent<Image>().color = Color.white;
                gate.GetComponent<Button>().enabled = true;

            });
        }

        // Thiết lập hiển thị trên background
        foreach (BaccaratHistory item in baccaratHistoryNumbers)
        {
            // Each counter is passed the number of times its gate appears in this deal's gateWins.
            item.UpdateScore(scDealCard.gateWins.Count(gw => item.gate == gw));
        }

        // The strip holds at most 21 results: adding the 22nd destroys the oldest, child 0.
        BaccaratHistory.Create(listStatistics, scDealCard.resType);
        if (listStatistics.transform.childCount > 21)
        {
            Destroy(listStatistics.transform.GetChild(0).gameObject);
        }
    }
    
    /// <summary>
    /// Deals one card without showing it; callers call Show later. The slot comes from the deck's
    /// child count before the card joins, so counts 0, 1 and 2 give x = 104, 312 and 520, mirrored
    /// for a left-hand deck.
    /// </summary>
    public void DealCardAndShowCard(int CardId, Transform deck){
        CardInfo cardInfo = new CardInfo(CardId);  
        Card newCard = Card.Create(cardInfo);
        newCard.transform.SetParent(cardPool.transform);
        newCard.transform.localPosition = Vector3.zero;
        newCard.transform.localScale = Vector3.one;
        newCard.transform.localRotation = Quaternion.identity;
        Vector3 endPos = Vector3.zero;
        float originInteval = 104f;
        int interval = (int)(originInteval + deck.transform.childCount * 208f);

            endPos.x = deck.localPosition.x > 0 ? interval : -interval;
            // Chuyển quân bài ra khỏi khu vực chứa bài
            newCard.transform.SetParent(deck);

            // Di chuyển quân bài
            Sequence sequence = DOTween.Sequence();
            // SetParent without a worldPositionStays argument keeps the card's world position in
            // the pool, so the 0.3 s move and rotation start from there.
            sequence
                .Append(newCard.transform.DOLocalMove(endPos, 0.3f))
                .Join(newCard.transform.DOLocalRotate(Vector3.zero, 0.3f, RotateMode.Fast))
                .Play();
        
        SoundManager.Instance.PlaySound(SoundManager.Sound.DEAL_CARD_2);
    }

    /// <summary>
    /// Builds a bet from the clicked gate and the amount of the chip switched on in the chip group.
    /// Nothing appears on the table until the server's SC_BCR_BET reply arrives.
    /// </summary>
    private void OnClickBet()
    {
        if (currentState.state != Constant.BETTING_STATE) return;

        var currentGate = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        BaccaratGate gate = currentGate.GetComponent<BaccaratGate>();
        Cash cash = cashContainer.GetActive().GetComponent<Cash>();
        CSBaccaratBet csBaccaratBet = new CSBaccaratBet();
        csBaccaratBet.tableInfo = currentSessionInfo.tableInfo;
        csBaccaratBet.gate = (int)gate.GateType;
        csBaccaratBet.coin = cash.money;
        SendMessage(csBaccaratBet);
    }

    private void InitGameplay()
    {
        // Chip buttons come first, then the seats are sorted before players and their existing
        // chips are placed.
        ShowButtonBet();
        SortPlayerSit(currentSessionInfo.tableSession.playerInfos);
        ShowInitPlayer();
    }

    private void ShowInitPlayer()
    {
        foreach (PlayerInfo playerInfo in currentSessionInfo.tableSession.playerInfos)
        {
            PlayerJoinGame(playerInfo);
            InitPlayerCashBetted(playerInfo);
        }
    }

    /// <summary>
    /// Redraws chips a seated player already has on gates: one mini chip per amount in bet.bets, at
    /// a random spot in that gate. Single throws if no gate, or more than one gate, matches the
    /// bet's gate.
    /// </summary>
    private void InitPlayerCashBetted(PlayerInfo playerInfo)
    {
        foreach (PlayerBetInfo bet in playerInfo.betInfos)
        {
            GameObject gateGo = gates.Single(go => bet.gate == (int)go.GetComponent<BaccaratGate>().GateType);
            BaccaratGate gate = gateGo.GetComponent<BaccaratGate>();
            foreach (long b in bet.bets)
            {
                Cash cash = CreateCashInGate(gate.CashBetContainer, playerInfo.userInfo.userId, b);
                cash.transform.localPosition = gate.CashBetContainer.RandomPositionInside();
            }
        }
    }

    private Cash CreateCashInGate(Transform parent, int userId, long bettedCoin)
    {
        // The chip face is the position of the amount in betConfigs; FindIndex gives -1 when the
        // amount is not a configured value.
        var idx = currentSessionInfo.tableSession.betConfigs.FindIndex(bc => bc == bettedCoin);
        var cash = Cash.Create(idx, userId);
        cash.transform.SetParent(parent);
        cash.transform.localPosition = Vector3.zero;
        cash.MakeMini();
        return cash;
    }

    /// <summary>
    /// Creates one toggle per configured amount, in betConfigs order, all in cashContainer's group.
    /// The first is switched on, so a chip is already selected before any click.
    /// </summary>
    private void ShowButtonBet()
    {
        // Tạo button bet
        cashContainer.transform.Clear();
        int idx = 0;
        foreach (long bc in currentSessionInfo.tableSession.betConfigs)
        {
            var cash = Cash.Create(idx, bc);
            cash.transform.SetParent(cashContainer.transform);
            cash.transform.localScale = Vector3.one;
            cash.toggle.group = cashContainer;
            if (idx == 0)
            {
                cash.toggle.isOn = true;
            }
            idx++;
        }
    }

    protected override void OnGameStateNotify(int state, long timeRemaining)
    {

        Toast toast = null;
        switch (state)
        {
            case Constant.WAITING_NEW_ROUND_STATE:
                prevBets.Clear();
                // The finished round's confirmed bets become the rebet set, and the new round
                // starts with none, before the screen is cleared.
                prevBets.AddRange(currentBets);                
                currentBets.Clear();
                toast = new Toast(Constant.WAIT_FOR_NEW_ROUND);
                // Besides emptying the board, ClearGameplay stops coroutines, so a settlement
                // animation still running ends here.
                ClearGameplay();
                break;
            case Constant.BETTING_STATE:
                toast = new Toast(Constant.PLACE_YOUR_BET);
                // The countdown runs in whole seconds, two fewer than the time left: 15000 ms
                // gives 13.
                lbTextCountDown.StartCountDown((int)(timeRemaining / 1000L) - 2, true, 2f);
                break;
            case Constant.DEALING_CARD_STATE:
                break;
            case Constant.RESULT_STATE:
                break;
            default:
                break;
        }

        if (toast != null)
        {
            ShowToast(toast);
        }
    }

    /// <summary>
    /// Settles chips in three steps 0.8 s apart, then applies coins. Chips on losing gates fly to
    /// the dealer and are destroyed. For each chip on a winning gate, a copy flies from the dealer
    /// into that gate. Finally every chip on winning gates, originals and copies alike, flies to
    /// its owner's info view.
    /// </summary>
    private IEnumerator ShowResult(SCBaccaratResultNotify results)
    {
        // Without deal data there is no win list to settle by, so the coroutine ends at once.
        if (scDealCard == null)
        {
            StopCoroutine("ShowResult");
            yield break;
        }

        var gateLose = gates.Where(p => !scDealCard.gateWins.Any(p2 => p2 == p.GetComponent<BaccaratGate>().GateType));

        var gateWin = gates.Where(p => scDealCard.gateWins.Any(p2 => p2 == p.GetComponent<BaccaratGate>().GateType));

        var time = 0.8f;
        bool playSound = false;

        foreach (GameObject gate in gateLose)
        {
            var cashes = gate.GetComponentsInChildren<Cash>();
            foreach (var cash in cashes)
            {
                cash.transform.SetParent(dealer);
                cash.Move(Vector2.zero, () =>
                {
                    Destroy(cash.gameObject);
                });
                playSound = true;
            }
        }

        if (playSound)
        {
            SoundManager.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
        }

        playSound = false;
        yield return new WaitForSeconds(time);
        // Chuyển cash về dealer cho ít tĩnh
        foreach (GameObject gate in gateWin)
        {
            var cashes = gate.GetComponentsInChildren<Cash>();
            RectTransform cashBetContainer = gate.GetComponent<BaccaratGate>().CashBetContainer;
            foreach (Cash cashM in cashes)
            {
                // The copy is placed at the dealer before it is reparented to the gate with its
                // world position kept, so its move starts from the dealer.
                Cash cash = cashM.Clone(cashM.userId);
                cash.transform.SetParent(dealer);
                cash.transform.localPosition = Vector3.zero;
                cash.MakeMini();
                cash.transform.SetParent(cashBetContainer);
                cash.Move(cashBetContainer.RandomPositionInside(), false);
                playSound = true;
            }
        }

        if (playSound)
        {
            SoundManager.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
        }

        playSound = false;

        yield return new WaitForSeconds(time);

        foreach (GameObject gate in gateWin)
        {
            // Fetched again here, so the list includes the copies added in the previous step.
            var cashes = gate.GetComponentsInChildren<Cash>();
            foreach (var cash in cashes)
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
            SoundManager.Instance.PlaySound(SoundManager.Sound.CASH_RECEIVER);
        }
        playSound = false;

        yield return new WaitForSeconds(time);

        // Server coin amounts and balances are applied only to players still found at the table.
        foreach (CoinCheckout coinCheckout in results.coinCheckouts)
        {
            
            Player player = GetPlayer(coinCheckout.userId);
            if (player != null)
                player.UpdateCoin(coinCheckout.coin, coinCheckout.balance);            
        }
    }

    /// <summary>
    /// Used for a session that arrives with cards already dealt. It places the cards without
    /// animation and flashes the winning gates 10 times (3 s), half the flash used after a live
    /// deal.
    /// </summary>
    private void ShowResultInTableSession()
    {
        ShowCard(scDealCard.cardDeckInfos);
        var arrGate = gates.Where(p => scDealCard.gateWins.Any(p2 => p2 == p.GetComponent<BaccaratGate>().GateType));
        foreach (GameObject gate in arrGate)
        {
            gate.GetComponent<Button>().enabled = false;
            gate.GetComponent<Image>().color = new Color(0, 0, 0, (24 / 255f));
            gate.GetComponent<Image>().DOColor(new Color(1f, 1f, 0f, 0.07f), 0.3f)
            .SetLoops(10, LoopType.Yoyo)
            .OnComplete(() =>
            {
                gate.GetComponent<Image>().color = Color.white;
                gate.GetComponent<Button>().enabled = true;
            });
        }
    }

    private void ShowStatistics()
    {
        // Rebuilds the history strip and the counters from the session, keeping only the last 21
        // results to match the limit used after each deal.
        AppUtils.RemoveAllChild(listStatistics);
        foreach (BaccaratHistory item in baccaratHistoryNumbers)
        {
            // The counter is reset before the session totals are applied.
            item.number = 0;
            // counts is indexed by the gate's integer value.
            item.UpdateScore(currentSessionInfo.tableSession.statisticInfo.counts[(int)item.gate]);
        }

        // With 25 results, for example, the loop removes the first 4 and leaves the latest 21;
        // this trims the session's own list.
        if (currentSessionInfo.tableSession.statisticInfo.resTypes.Count() > 21)
        {
            for (int i = currentSessionInfo.tableSession.statisticInfo.resTypes.Count() - 21; i > 0; i--)
                currentSessionInfo.tableSession.statisticInfo.resTypes.RemoveAt(0);
        }

        foreach (BaccaratConfig.ResType resType in currentSessionInfo.tableSession.statisticInfo.resTypes)
        {
            BaccaratHistory.Create(listStatistics, resType);
        }
    }

    #region Socket Actions

    /// <summary>
    /// Full table state, sent on join or resync. A board from an earlier session is cleared first;
    /// the first session skips this because ClearGameplay needs currentSessionInfo. When cards are
    /// already out, a deal record is built from the session so the flash and a later settlement use
    /// the same gate wins. Statistics and then the state notice are applied last, so a waiting
    /// state clears what was just drawn.
    /// </summary>
    [Message("SC_BCR_SESSION")]
    public void OnSCBaccaratSession(SCBaccaratTableSession session)
    {
        if (!this.tableInfo.tableId.Equals(session.tableInfo.tableId)) return;
        if (currentSessionInfo != null)
        {
            ClearGameplay();
        }
        currentSessionInfo = session;
        InitGameplay();
        currentState.state = session.tableSession.state;
        if (currentSessionInfo.tableSession.cardDeckInfos != null)
        {
            scDealCard = new SCBaccaratDealCard();
            scDealCard.cardDeckInfos = currentSessionInfo.tableSession.cardDeckInfos;
            scDealCard.gateWins = currentSessionInfo.tableSession.gateWins;
            ShowResultInTableSession();
        }
        // Gateway for stastistics
        ShowStatistics();

        // Gateway for state
        OnGameStateNotify(session.tableSession.state, session.tableSession.timeRemaining);
    }

    /// <summary>
    /// Reply to this client's own bet. On success a chip flies from the main player to a random
    /// spot in the gate, the balance, title and gate total update, and the bet is stored for a
    /// later rebet. On failure the server's message is shown.
    /// </summary>
    [Message("SC_BCR_BET")]
    public void OnSCBaccaratBet(SCBaccaratBet sCBaccaratBet)
    {
        if (!this.tableInfo.tableId.Equals(sCBaccaratBet.tableInfo.tableId)) return;
        if (sCBaccaratBet.IsSuccess())
        {
            GameObject gate = gates.Single(go => sCBaccaratBet.gate == (int)go.GetComponent<BaccaratGate>().GateType);
            BaccaratGate baccaratGate = gate.GetComponent<BaccaratGate>();

            Cash cash = CreateCashInGate(MainPlayer.transform, MainPlayer.player.userInfo.userId, sCBaccaratBet.coin);
            cash.transform.SetParent(baccaratGate.CashBetContainer);
            cash.Move(baccaratGate.CashBetContainer.RandomPositionInside());
            MainPlayer.UpdateBalance(sCBaccaratBet.balance);
            ShowPlayerTitle(MainPlayer, (BaccaratConfig.Gate)sCBaccaratBet.gate);
            baccaratGate.ShowBalance(sCBaccaratBet.gateCoin);
            CSBaccaratBet acceptedBet = new CSBaccaratBet();
            acceptedBet.gate = sCBaccaratBet.gate;
            acceptedBet.coin = sCBaccaratBet.coin;
            acceptedBet.tableInfo = this.tableInfo;
            currentBets.Add(acceptedBet);
        }
        else
        {
            DialogService.Instance.ShowNotify(sCBaccaratBet.msg);
        }
    }

    private void ShowPlayerTitle(Player player, BaccaratConfig.Gate gate)
    {
        // Gates other than the three listed leave the player's title unchanged.
        PlayerTitle playerTitle = PlayerTitle.none;
        switch (gate)
        {
            case BaccaratConfig.Gate.PLAYER:
                playerTitle = PlayerTitle.gate_player;
                break;
            case BaccaratConfig.Gate.TIE:
                playerTitle = PlayerTitle.gate_tie;
                break;
            case BaccaratConfig.Gate.BANKER:
                playerTitle = PlayerTitle.gate_banker;
                break;
        }
        if (playerTitle != PlayerTitle.none) player.UpdateTitle(playerTitle);
    }

    /// <summary>
    /// Another player's bet: a chip flies from that player's seat to the gate, and the gate total
    /// shown is the server's figure.
    /// </summary>
    [Message("SC_BCR_BET_NOTIFY")]
    public void OnSCOtherPlayerBet(SCBaccaratBetNotify sCBaccaratBetNotify)
    {
        if (!this.tableInfo.tableId.Equals(sCBaccaratBetNotify.tableInfo.tableId)) return;

        GameObject gate = gates.Single(go => sCBaccaratBetNotify.gate == (int)go.GetComponent<BaccaratGate>().GateType);
        BaccaratGate baccaratGate = gate.GetComponent<BaccaratGate>();

        var player = GetPlayer(sCBaccaratBetNotify.userId);
        Cash cash = CreateCashInGate(player.transform, sCBaccaratBetNotify.userId, sCBaccaratBetNotify.coin);
        cash.transform.SetParent(baccaratGate.CashBetContainer);
        cash.Move(baccaratGate.CashBetContainer.RandomPositionInside());
        ShowPlayerTitle(player, (BaccaratConfig.Gate)sCBaccaratBetNotify.gate);
        baccaratGate.ShowBalance(sCBaccaratBetNotify.gateCoin);
    }

    /// <summary>
    /// Stores the deal for the settlement and starts the card animation, which takes the initial
    /// cards out of the hand lists.
    /// </summary>
    [Message("SC_BCR_DEAL_CARD")]
    public void OnSCDealCard(SCBaccaratDealCard sCBaccaratDealCard)
    {
        if (!this.tableInfo.tableId.Equals(sCBaccaratDealCard.tableInfo.tableId)) return;
        scDealCard = sCBaccaratDealCard;
        StartCoroutine(DealCardAndShowCard(sCBaccaratDealCard.cardDeckInfos));
    }

    [Message("SC_BCR_RES")]
    public void OnSCShowResult(SCBaccaratResultNotify results)
    {
        if (!this.tableInfo.tableId.Equals(results.tableInfo.tableId)) return;
        // Settlement runs as a coroutine and reads the scDealCard set earlier by the deal or
        // session message.
        StartCoroutine(ShowResult(results));
    }

    #endregion
}
