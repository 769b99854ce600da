/*
 * Runs baccarat, roulette and sic bo through shared theory bodies, and checks the slot line
 * picker. Enter logs in, joins the table, loads the scene and instantiates the object description
 * that SceneOf builds for that game. Tests then reach controller fields through the dynamic D, bet
 * with Click, and drive rounds with Push, which stamps each message with the joined table's info.
 * The helpers G, P, Gate, In and Cell pick the per-game variant, so one body fits all three games.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The table games (baccarat, roulette, sic bo) on the objects their scenes would hold, and
// the slot line picker. The scenes are not written: each test loads a test-side description of one.
public class TableTests : TestGame
{
	/// <summary>
	/// These are the game ids of the three table games; the theories pass them as data and Enter
	/// stores the chosen one.
	/// </summary>
	const int BCR = 2, ROU = 3, SB = 5;
	/// <summary>
	/// Set by Enter and read by the helpers below, so each test calls Enter, or sets gm itself,
	/// before using them.
	/// </summary>
	GameManager gm;
	BaseGameController game;
	int gameId;

	/// <summary>
	/// Builds a JSON-style array of n items from f, e.g. Arr(3, i =&gt; "" + i) gives "[0,1,2]".
	/// </summary>
	static string Arr(int n, Func<int, string> f) { return "[" + string.Join(",", Enumerable.Range(0, n).Select(f)) + "]"; }

	// What each table scene holds: five seats, the gates, and the table's own parts.
	static string SceneOf(int id)
	{
		// Five seats, each with an emoji object that starts hidden.
		string seats = "players:" + Arr(5, i => "{components:['Player'],fields:{emoji:{components:['Emoji','RawImage'],active:false}}}");
		string count = "{components:['TextCountDown','Text']}";
		// Baccarat has five gates typed 0 to 4, each with its coin label at child t/l, plus two
		// card decks, two score labels and five history counters.
		if (id == BCR)
			return "{components:['BaccaratController'],fields:{" + seats + ",gates:" + Arr(5, i => "{components:['BaccaratGate','Button','Image'],fields:{GateType:" + i
				+ ",lblCoinBalance:{ref:'t/l'}},children:[{name:'t',children:[{name:'l',components:['Text']}]}]}") + ",cardDecks:[{},{}],scores:"
				+ Arr(2, i => "{components:['BaccaratScore']}") + ",baccaratHistoryNumbers:" + Arr(5, i => "{components:['BaccaratHistory'],fields:{gate:" + i + "}}")
				+ ",lbTextCountDown:" + count + "}}";
		// Roulette has 200 bet buttons named by index, which Gate finds by name, and 37 number
		// cells with cell 0 as GATE_0. The countdown is nested at p/c so it has a parent panel,
		// and the wheel has a ball and 37 slots.
		if (id == ROU)
			return "{components:['RoulletteController'],fields:{" + seats + ",buttonBet:{children:" + Arr(200, i => "{name:'" + i + "',components:['RoulletteGate','Image'],fields:{gateType:'GATE_BET'}}")
				+ "},gatesContainer:{children:" + Arr(37, i => "{components:['RoulletteGate','Image'],fields:{gateType:'GATE_" + (i == 0 ? "0" : "NORMAL") + "'},children:[{components:['Text'],fields:{text:'" + i + "'}}]}")
				+ "},lbTextCountDown:{ref:'p/c'},wheel:{ref:'w/wheel'}},children:[{name:'p',children:[{name:'c',components:['TextCountDown','Text']}]},"
				+ "{name:'w',children:[{name:'wheel',components:['RoulletteWheel'],fields:{ball:{components:['RoulletteBall']},gates:" + Arr(37, i => "{}") + "}}]}]}";
		// Sic bo has 35 gates created under the table child and referenced by path, a bowl of
		// three dice with faces d1 to d6, and a statistic item template.
		return "{components:['SicboController'],fields:{" + seats + ",table:{ref:'table'},gates:" + Arr(35, i => "{ref:'table/g" + i + "'}")
			+ ",bowl:{components:['SicboBowl'],fields:{dices:" + Arr(3, i => "{components:['Dice','Image'],fields:{faces:['d1','d2','d3','d4','d5','d6']}}")
			+ "}},statistic:{components:['SicboStatistic'],fields:{item:{components:['SicboStatisticItem'],fields:{dices:[{},{},{}],diceSprites:['1','2','3','4','5','6']}}}},lbTextCountDown:"
			+ count + "},children:[{name:'table',children:" + Arr(35, i => "{name:'g" + i + "',components:['SicboGate','Button','Image'],fields:{GateType:" + i + "}}") + "}]}";
	}

	static GameObject Load(string name, string json)
	{
		// Writes the description to Resources/Test under the app directory, creating the folder if
		// needed and overwriting any earlier file, then loads it by name and instantiates it.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Test", name + ".json");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, json);
		return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Test/" + name));
	}

	// Logs in, joins the table (SCJoinGame sets mainTableInfo), then the lobby opens the table scene.
	void Enter(int id)
	{
		gameId = id;
		gm = LogIn("ann");
		// Push reads gm.mainTableInfo, so the join reply must set it before anything else. Enter
		// returns only once the five chips exist.
		ConnectionManager.Instance.Send(new CSJoinGame { gameId = id });
		Assert.True(Loop.RunUntil(() => gm.mainTableInfo != null));
		SceneManager.LoadScene("Table" + id);
		game = Load("T" + id, SceneOf(id)).GetComponent<BaseGameController>();
		Assert.True(Loop.RunUntil(() => Chips.Length == 5));
	}

	/// <summary>
	/// dynamic lets one test reach fields that only a given controller has, such as cardDecks or
	/// wheel, without a cast per type.
	/// </summary>
	dynamic D { get { return game; } }
	/// <summary>
	/// This is the prefix of the per-game message ids, as in CS_BCR_BET or SC_SB_DICE.
	/// </summary>
	string P { get { return gameId == BCR ? "BCR" : gameId == ROU ? "ROU" : "SB"; } }
	// The gate bet on: PLAYER, roulette gate 5, SMALL.
	int G { get { return gameId == BCR ? 1 : gameId == ROU ? 5 : 0; } }
	Player Me { get { return game.MainPlayer; } }
	Cash[] Chips { get { return ((ToggleGroup)D.cashContainer).GetComponentsInChildren<Cash>(); } }
	string CountText { get { return ((TextCountDown)D.lbTextCountDown).GetComponent<Text>().text; } }
	GameObject Cell(int n) { return ((GameObject)D.gatesContainer).transform.GetChild(n).gameObject; }
	/// <summary>
	/// Roulette bets go on the named button under buttonBet; the other games index their gates
	/// array.
	/// </summary>
	GameObject Gate(int g) { return gameId == ROU ? ((GameObject)D.buttonBet).transform.Find("" + g).gameObject : ((GameObject[])D.gates)[g]; }
	Cash[] In(int g) { return Gate(g).GetComponentsInChildren<Cash>(); }
	/// <summary>
	/// Runs the loop for the given time: the condition never holds, so RunUntil stops only at its
	/// time limit.
	/// </summary>
	static void Wait(float seconds) { Loop.RunUntil(() => false, seconds); }

	void Click(int g)
	{
		// Roulette gates react to a pointer press, given a null event, instead of a Button click.
		if (gameId == ROU) Gate(g).GetComponent<RoulletteGate>().OnPointerDown(null);
		else Gate(g).GetComponent<Button>().Click();
	}

	void Rebet() { ((Button)D.buttonRebet).Click(); }

	void Push(string id, object data)
	{
		// Every push carries a copy of the joined table's info.
		JObject o = JObject.FromObject(data);
		o["tableInfo"] = JObject.FromObject(gm.mainTableInfo);
		Receive(id, o);
	}

	/// <summary>
	/// As the tests below use them, state 0 waits, 1 takes bets and 2 shows the result; time is in
	/// milliseconds.
	/// </summary>
	void State(int state, long ms) { Push("SC_STATE_NOTIFY", new { state, time = ms }); }
	/// <summary>
	/// Builds player info named "U" plus the id, with 1000 coin and optionally some bets.
	/// </summary>
	static object Info(int userId, int sit, params object[] betInfos) { return new { userInfo = new { userId, name = "U" + userId, coin = 1000 }, sit, betInfos }; }
	void Join(int userId, int sit) { Push("SC_JOIN_GAME_NOTIFY", new { playerInfo = Info(userId, sit) }); }

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void EnterAsksTheSessionAndShowsIt(int id)
	{
		Enter(id);
		// Entering sends CS_GET_TABLE_SESSION for this game, and the default chips are 100 to
		// 10000 with the first one chosen.
		Assert.Equal(id, (int)server.ReceivedOf("CS_GET_TABLE_SESSION")[0]["data"]["tableInfo"]["gameId"]);
		Assert.Equal(new long[] { 100, 500, 1000, 5000, 10000 }, Chips.Select(c => c.money));
		Assert.True(Chips[0].toggle.isOn);
		Assert.Same(Me, game.players[0]);

		// Joined mid-round: the user at sit 2, U9 at sit 3 with two chips on a gate, the result out.
		JObject s = JObject.FromObject(new { state = 1, timeRemaining = 10000, betConfigs = new[] { 100, 500, 1000, 5000, 10000 },
			playerInfos = new[] { Info(gm.me.userId, 2), Info(9, 3, new { gate = G, bets = new[] { 500, 100 } }) } });
		object result = id switch {
			BCR => new { statisticInfo = new { counts = new[] { 0, 4, 1, 2, 0 }, resTypes = Enumerable.Repeat(6, 25) },
				cardDeckInfos = new[] { new { cardIds = new[] { 0, 5 } }, new { cardIds = new[] { 8, 13 } } }, gateWins = new[] { 1 } },
			ROU => new { resInfo = new { res = new { number = 17 } }, gateWins = new[] { G } },
			_ => new { resInfo = new { res = new[] { 2, 3, 4 } }, gateWins = new[] { G }, statistics = Enumerable.Range(0, 12).Select(r => new { roundId = r, res = new[] { 1, 1, 2 } }) }
		};
		s.Merge(JObject.FromObject(result));
		// Seats rotate so the user comes first. With the user at sit 2 the seats show sits 2, 3,
		// 4, 0, 1, which puts U9's sit 3 at index 1.
		Push("SC_" + P + "_SESSION", new { tableSession = s });
		Assert.Equal(new[] { 2, 3, 4, 0, 1 }, game.players.Select(p => p.sit));
		Assert.Same(Me, game.players[0]);
		Assert.Equal("U9", game.players[1].lblName.text);
		// Both of U9's chips, 500 and 100, sit on the gate, each tagged with its owner.
		Assert.Equal(new[] { 9, 9 }, In(G).Select(c => c.userId));
		if (id == BCR) {
			Assert.Equal(2, ((GameObject[])D.cardDecks)[1].GetComponentsInChildren<Card>().Length);
			Assert.Equal(21, ((GameObject)D.listStatistics).transform.childCount);
			// Gate 1's history counter shows counts[1], which is 4.
			Assert.Equal("4", ((BaccaratHistory[])D.baccaratHistoryNumbers)[1].lblScore.text);
			// A session again (as on every resume) shows its totals, not twice them.
			Push("SC_BCR_SESSION", new { tableSession = s });
			Assert.Equal("4", ((BaccaratHistory[])D.baccaratHistoryNumbers)[1].lblScore.text);
		} else if (id == ROU) {
			// Roulette marks the winning cell 17 with a fire effect.
			Assert.NotNull(Cell(17).GetComponent<_2dxFX_Fire>());
		} else {
			// Sic bo shows die 3 as face d4 for the result 2 3 4, and the 12 statistic rounds fill
			// 10 rows.
			Assert.Equal("d4", ((SicboBowl)D.bowl).dices[2].GetComponent<Image>().sprite.name);
			Assert.Equal(10, ((SicboStatistic)D.statistic).list.transform.childCount);
		}
		// State 1 toasts the betting prompt, and 10000 ms remaining reads "8" here.
		Assert.Equal("PLACE YOUR BET", ToastText());
		Assert.Equal("8", CountText);
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void WaitingClearsTheTableAndBettingCountsDown(int id)
	{
		Enter(id);
		Click(G);
		// The chip lands on the gate only after some frames, hence the wait.
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		AudioSource.log.Clear();
		State(0, 5000);
		Assert.Equal("WAIT FOR NEXT GAME", ToastText());
		// Within 0.6 s of waiting the gate's chips are gone.
		Loop.Run(0.6f);
		Assert.Empty(In(G));
		GameObject panel = ((TextCountDown)D.lbTextCountDown).transform.parent.gameObject;
		// Per game, waiting hides the baccarat gate total and the user's title, hides the roulette
		// countdown panel, and sets the sic bo state text.
		if (id == BCR) Assert.False(Gate(G).transform.Find("t").gameObject.activeSelf || Me.title.gameObject.activeSelf);
		if (id == ROU) Assert.False(panel.activeSelf);
		if (id == SB) Assert.Equal("WAIT FOR NEXT GAME", ((Text)D.textState).text);

		State(1, 10000);
		Assert.Equal("PLACE YOUR BET", ToastText());
		// At 1.1 s into betting the count reads "7" and the panel is back.
		Loop.Run(1.1f);
		Assert.Equal("7", CountText);
		Assert.True(panel.activeSelf);
		// Sic bo: the bowl starts shaking 2.5 s after waiting began.
		Loop.Run(0.9f);
		// The time since waiting began is 0.6 + 1.1 + 0.9 = 2.6 s, past the 2.5 s mark, and only
		// sic bo has logged DICE_SHAKE.
		Assert.Equal(id == SB, AudioSource.log.Contains("PlayOneShot:DICE_SHAKE"));
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void BetSendsTheChosenChipAndShowsTheReplies(int id)
	{
		Enter(id);
		string bet = "CS_" + P + "_BET";
		// A click while waiting sends nothing. The one bet sent is therefore the click after
		// betting opens, with chip 1 (500).
		State(0, 5000);
		Click(G);
		State(1, 10000);
		Chips[1].toggle.isOn = true;
		Click(G);
		Assert.True(Sent(bet));
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		JToken sent = Assert.Single(server.ReceivedOf(bet))["data"];
		Assert.Equal(G, (int)sent["gate"]);
		Assert.Equal(500, (long)sent["coin"]);
		// The user's coin drops by the chip, so 50000 less 500 reads 49.500.
		Assert.Equal("49.500", Me.lblCoin.text);

		// Another player's bet: their chip comes from their seat.
		Join(9, 3);
		// gateCoin 600 is the gate's total, shown on the baccarat gate label, and both bettors on
		// the player gate get the gate_player title.
		Push("SC_" + P + "_BET_NOTIFY", new { userId = 9, gate = G, coin = 100, balance = 900, gateCoin = 600 });
		Assert.True(Loop.RunUntil(() => In(G).Length == 2));
		Assert.Contains(In(G), c => c.userId == 9);
		if (id == BCR) {
			Assert.Equal("gate_player", Me.title.sprite.name);
			Assert.Equal("gate_player", game.players[3].title.sprite.name);
			Assert.Equal("600", Gate(G).GetComponent<BaccaratGate>().lblCoinBalance.text);
		}

		// A bet reply with status 1 shows its msg as a notice.
		Push("SC_" + P + "_BET", new { status = 1, msg = "Không đủ BIT", gate = G });
		Assert.Equal("Không đủ BIT", NotifyText());
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void RebetResendsTheLastRoundOnlyWhileBetting(int id)
	{
		Enter(id);
		string bet = "CS_" + P + "_BET";
		Click(G);
		Assert.True(Sent(bet));
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		// In rounds 2 and 3 a rebet while waiting sends nothing and the rebet after betting opens
		// sends, so the count of bets sent equals the round.
		for (int round = 2; round <= 3; round++) {
			State(0, 5000);
			Rebet();
			State(1, 10000);
			Rebet();
			Assert.True(Sent(bet, round));
			Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		}
		// One bet a round: waiting sends nothing, and each rebet is the last round's bets only.
		Wait(0.3f);
		Assert.Equal(3, server.ReceivedOf(bet).Count);
		Assert.Single(In(G));

		// With 50 coin the last round's 100 chip can't be covered, and the rebet shows the same
		// notice as the refused bet above.
		Receive("SC_UPDATE_COIN", new { coin = 50 });
		State(0, 5000);
		State(1, 10000);
		Rebet();
		Assert.Equal("Không đủ BIT", NotifyText());
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void RoundResultShowsTheOutcomeThenPaysOut(int id)
	{
		Enter(id);
		Click(G);
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		// U9 bets on the same gate and leaves before the result, which still pays them out.
		Join(9, 3);
		Push("SC_" + P + "_BET_NOTIFY", new { userId = 9, gate = G, coin = 100, balance = 900, gateCoin = 600 });
		Assert.True(Loop.RunUntil(() => In(G).Length == 2));
		Push("SC_LEAVE_GAME_NOTIFY", new { userId = 9 });
		// State 2 opens the result phase, before the game's own result push.
		State(2, 5000);
		if (id == BCR) {
			Push("SC_BCR_DEAL_CARD", new { cardDeckInfos = new[] { new { cardIds = new[] { 0, 5, 9 } }, new { cardIds = new[] { 8, 13 } } },
				cardScores = new[] { 5, 3, 8 }, gateWins = new[] { G }, resType = 6 });
			// The third player card's toast is up at 3.2 s. By 6.4 s the decks hold 3 and 2 cards
			// and the scores read 8 and 3.
			Loop.Run(3.2f);
			Assert.Equal(Constant.ADDITIONAL_PLAYER_CARD, ToastText());
			Loop.Run(3.2f);
			Assert.Equal(new[] { 3, 2 }, ((GameObject[])D.cardDecks).Select(d => d.GetComponentsInChildren<Card>().Length));
			Assert.Equal(new[] { "8", "3" }, ((BaccaratScore[])D.scores).Select(s => s.lblScore.text));
			Assert.Equal("1", ((BaccaratHistory[])D.baccaratHistoryNumbers)[1].lblScore.text);
			// Without an earlier session, the history and statistics hold this round only.
			Assert.Equal(1, ((GameObject)D.listStatistics).transform.childCount);
		} else if (id == ROU) {
			Push("SC_ROU_SPIN", new { resInfo = new { res = new { number = 17 } }, gateWins = new[] { G } });
			RoulletteWheel wheel = D.wheel;
			Loop.Run(1.1f);
			// The wheel's parent slides to x −575 within 1.1 s while spinning, then to −840 after
			// 4 s more.
			Assert.Equal(-575, wheel.transform.parent.localPosition.x, 1);
			Assert.True(wheel.startWheel);
			Loop.Run(4);
			Assert.Equal(-840, wheel.transform.parent.localPosition.x, 1);
			Assert.NotNull(Cell(17).GetComponent<_2dxFX_Fire>());
		} else {
			Push("SC_SB_DICE", new { resInfo = new { roundId = 5, res = new[] { 6, 2, 1 } }, gateWins = new[] { G } });
			Loop.Run(3.2f);
			// After 3.2 s the bowl shows the dice faces in result order, and the round adds one
			// statistic row.
			Assert.Equal(new[] { "d6", "d2", "d1" }, ((SicboBowl)D.bowl).dices.Select(d => d.GetComponent<Image>().sprite.name));
			Assert.Equal(1, ((SicboStatistic)D.statistic).list.transform.childCount);
		}
		// Gate buttons are disabled in the result phase; roulette gates have no Button in their
		// description.
		if (id != ROU) Assert.False(Gate(G).GetComponent<Button>().enabled);

		// Payouts reach U9 even after leaving. 3.3 s later the gate is cleared, the user's coin
		// reads 50.400 and a +500 text effect shows.
		Push("SC_" + P + "_RES", new { coinCheckouts = new[] { new { userId = 9, coin = 100, balance = 1000 }, new { userId = gm.me.userId, coin = 500, balance = 50400 } } });
		Loop.Run(3.3f);
		Assert.Empty(In(G));
		Assert.Equal("50.400", Me.lblCoin.text);
		Assert.Equal("+500", Find<TextEffect>().GetComponent<Text>().text);
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void SeatsAndEmojisFollowTheTable(int id)
	{
		Enter(id);
		Join(9, 3);
		Player u9 = game.players[3];
		Assert.Equal("U9", u9.lblName.text);
		Assert.True(u9.infoView.activeSelf);
		// Another player's emoji shows on their seat only, while SC_CHAT2, which names no user,
		// shows on the user's seat.
		Receive("SC_CHAT_NOTIFY2", new { chatInfo = new { chatType = 0, msgType = 0, emoji = "3.png", userInfo = new { userId = 9 } } });
		Assert.True(u9.emoji.gameObject.activeSelf);
		Assert.False(Me.emoji.gameObject.activeSelf);
		Receive("SC_CHAT2", new { chatInfo = new { chatType = 0, msgType = 0, emoji = "5.png" } });
		Assert.True(Me.emoji.gameObject.activeSelf);
		// Leaving clears the seat's player and hides its info.
		Push("SC_LEAVE_GAME_NOTIFY", new { userId = 9 });
		Assert.Null(u9.player);
		Assert.False(u9.infoView.activeSelf);
	}

	[Theory, InlineData(BCR), InlineData(ROU), InlineData(SB)]
	public void ResumeReloadsAndBackLeavesAfterAsking(int id)
	{
		Enter(id);
		Click(G);
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));
		// Pausing plus one frame clears the table. Resuming asks for the session again, and its
		// reply puts the chip back.
		Loop.Pause(true);
		Loop.Step();
		Assert.Empty(In(G));
		Loop.Pause(false);
		Assert.True(Sent("CS_GET_TABLE_SESSION", 2));
		Assert.True(Loop.RunUntil(() => In(G).Length == 1));

		// Back asks first; OK sends CS_LEAVE_GAME and the Home scene loads.
		game.btnBack.Click();
		DialogConfirmPrefab confirm = Find<DialogConfirmPrefab>();
		Assert.Equal("Bạn chắc chắn muốn thoát game?", confirm.textContent.text);
		confirm.buttonOk.Click();
		Assert.True(Sent("CS_LEAVE_GAME"));
		Assert.True(Loop.RunUntil(() => SceneManager.GetActiveScene().name == "Home"));
	}

	[Fact]
	public void SlotLinePickerSendsTheChosenLinesAndMarksThem()
	{
		gm = LogIn("ann");
		// Joins slot game 6 directly. The description holds a hidden line dialog whose item
		// template has 15 cells, five columns by three rows.
		ConnectionManager.Instance.Send(new CSJoinGame { gameId = 6 });
		Assert.True(Loop.RunUntil(() => gm.mainTableInfo != null));
		SlotController slot = Load("Slot", "{components:['SlotController'],fields:{dialogLineSelect:{active:false,components:['SlotDialogLineSelect'],"
			+ "fields:{item:{active:false,components:['SlotLineSelectItem'],fields:{cells:" + Arr(15, i => "{}") + "}}}}}}").GetComponent<SlotController>();
		// The slot session from the server brings 20 lines, and opening the picker shows all 20
		// marked.
		Assert.True(Loop.RunUntil(() => SlotController.allLines.Length == 20));
		SlotDialogLineSelect d = slot.dialogLineSelect;
		slot.buttonLines.Click();
		Loop.Step();
		SlotLineSelectItem[] items = d.background.GetComponentsInChildren<SlotLineSelectItem>();
		Func<int[]> marked = () => Enumerable.Range(0, 20).Where(i => items[i].highLight.activeSelf).ToArray();
		Assert.Equal(20, marked().Length);
		// Line 3 is rows 0 1 2 1 0.
		Assert.Equal("4", items[3].lblLineId.text);
		// The cell index is row * 5 + column, so rows 0 1 2 1 0 over columns 0 to 4 give 0, 6, 12,
		// 8, 4, here listed in order.
		Assert.Equal(new[] { 0, 4, 6, 8, 12 }, Enumerable.Range(0, 15).Where(c => items[3].cells[c].activeSelf));

		// Each picker button sends CS_SLOT_SET_LINES for game 6 with its ids: even 0 to 18, odd 1
		// to 19, none, then all 20. The highlights then match those ids.
		int[] even = Enumerable.Range(0, 10).Select(i => 2 * i).ToArray();
		int n = 0;
		foreach (var (button, ids) in new[] { (d.buttonEvenLines, even), (d.buttonOddLines, even.Select(i => i + 1).ToArray()),
			(d.buttonRemoveAll, new int[0]), (d.buttonChooseAll, Enumerable.Range(0, 20).ToArray()) }) {
			button.Click();
			Assert.True(Sent("CS_SLOT_SET_LINES", ++n));
			JToken sent = server.ReceivedOf("CS_SLOT_SET_LINES")[n - 1]["data"];
			Assert.Equal(6, (int)sent["tableInfo"]["gameId"]);
			Assert.Equal(ids, sent["lineIds"].Select(x => (int)x));
			Assert.True(Loop.RunUntil(() => marked().SequenceEqual(ids)));
		}

		// An odd number of lines: Even sends every even id, 11 of 21.
		Receive("SC_SLOT_SESSION", new { tableSession = new { allLines = Enumerable.Repeat(new[] { 1, 1, 1, 1, 1 }, 21), lineIds = new int[0] } });
		d.buttonEvenLines.Click();
		Assert.True(Sent("CS_SLOT_SET_LINES", 5));
		Assert.Equal(Enumerable.Range(0, 11).Select(i => 2 * i), server.ReceivedOf("CS_SLOT_SET_LINES")[4]["data"]["lineIds"].Select(x => (int)x));
	}
}
