/*
 * Plays the floating mini game button, one full mini sic bo round and the daily lucky wheel
 * through their prefabs. The server options shorten the timings and start each player with 600
 * coin to keep the balance math small, and the fixed seed makes the wheel results known in
 * advance. Each test waits on the loop for the phases the server drives, then checks the text, the
 * player's coin and the recorded requests.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mini game button, mini sic bo and the lucky wheel against the server stand-in, with a
// short round, little coin and a seed that fixes the wheel (items 6, 4, 7: two spins, a ticket, 500).
public class MiniGameTests : TestGame
{
	/// <summary>
	/// With 600 coin one 500 bet leaves 100; the one free spin plus the +2 won on the first spin
	/// gives the three spins played below.
	/// </summary>
	public MiniGameTests() : base(new ServerOptions { RoundSeconds = 0.5, BetSeconds = 1.5, StartCoin = 600, WheelFreeSpins = 1, Seed = 6 })
	{
	}

	// What the lobby does: it shows the floating button; the player taps it.
	static MiniGameButtonPrefab ShowButton()
	{
		DialogService.Instance.ShowDialog(new MiniGameButton());
		Loop.Step();
		return Find<MiniGameButtonPrefab>();
	}

	static MiniSicboItemBetPrefab[] Chips(MiniSicboPrefab d)
	{
		return d.listBet.GetComponentsInChildren<MiniSicboItemBetPrefab>();
	}

	[Fact]
	public void MiniGameButtonOpensMiniSicboUnlessTheClickEndsADrag()
	{
		LogIn("mg1");
		MiniGameButtonPrefab button = ShowButton();
		// A press, a 10-unit move and a drag make the following click the end of a drag, so
		// nothing opens; a plain click then opens the game and joins gameId 1.
		button.OnMouseDown();
		button.transform.localPosition += new Vector3(10, 0, 0);
		button.OnMouseDrag();
		button.GetComponent<Button>().Click();
		Loop.Step();
		Assert.Null(Find<MiniSicboPrefab>());

		button.GetComponent<Button>().Click();
		Assert.NotNull(Find<MiniSicboPrefab>());
		Assert.True(Sent("CS_JOIN_GAME"));
		Assert.Equal(1, (int)server.ReceivedOf("CS_JOIN_GAME")[0]["data"]["gameId"]);
	}

	[Fact]
	public void MiniSicboPlaysARoundFromJoinToPayout()
	{
		GameManager gm = LogIn("mg2");
		MiniGameButtonPrefab button = ShowButton();
		button.GetComponent<Button>().Click();
		MiniSicboPrefab d = Find<MiniSicboPrefab>();
		Assert.True(Loop.RunUntil(() => Chips(d).Length > 0));
		Assert.Equal(new[] { "100", "500", "1.000", "5.000", "10.000" }, Chips(d).Select(c => c.textBet.text));
		Assert.Equal("WAITING NEW ROUND", d.textState.text);
		Assert.Equal(new[] { "0", "0" }, d.textGateCoins.Select(t => t.text));
		Assert.Equal("600", d.textBalance.text);
		Assert.Empty(d.listStatistic.GetComponentsInChildren<MiniSicboItemStatisticPrefab>());

		// Betting: 500 on BIG; then 500 on SMALL is beyond the 100 left.
		Assert.True(Loop.RunUntil(() => d.textState.text == "BETTING"));
		// With BetSeconds 1.5 the countdown shows 1 or 2.
		Assert.InRange(int.Parse(d.textTime.text), 1, 2);
		// Chip index 1 is 500 and is picked through its first child's button; the BIG gate then
		// takes the bet.
		Chips(d)[1].transform.GetChild(0).GetComponent<Button>().Click();
		d.buttonGates[MiniSicboConfig.Gate.BIG].Click();
		Assert.True(Loop.RunUntil(() => d.textGatePlayers[0].text == "1"));
		Assert.Equal(500, (long)server.ReceivedOf("CS_MNSB_BET")[0]["data"]["coin"]);
		// After the bet the BIG pot and own BIG bet both read 500, and 600 - 500 = 100 is left
		// both on screen and on the player.
		Assert.Equal(new[] { "500", "500", "100" }, new[] { d.textGateCoins[0].text, d.textGateBets[0].text, d.textBalance.text });
		Assert.Equal(100, gm.me.coin);
		d.buttonGates[MiniSicboConfig.Gate.SMALL].Click();
		Assert.True(Loop.RunUntil(() => Find<DialogNotifyPrefab>() != null));
		Assert.Equal("Không đủ BIT", NotifyText());

		// Dice: no bets; the winning gate by the dice sum, and one result in the history.
		Assert.True(Loop.RunUntil(() => d.dices[0].gameObject.activeSelf));
		Assert.Equal("DICE", d.textState.text);
		// A gate click during the dice phase adds no bet request; the count stays at two.
		d.buttonGates[0].Click();
		// Each die sprite is named by its face, so the sum picks the gate: 4+5+3 = 12 is at least
		// 11, giving BIG; 1+2+3 = 6 gives SMALL. The test takes BIG as index 0 and SMALL as 1.
		int sum = d.dices.Sum(x => int.Parse(x.sprite.name));
		int win = sum >= 11 ? MiniSicboConfig.Gate.BIG : MiniSicboConfig.Gate.SMALL;
		Assert.True(d.gateWins[win].activeSelf);
		Assert.False(d.gateWins[1 - win].activeSelf);
		Assert.Equal(win == 0 ? "BIG" : "SMALL", d.listStatistic.GetComponentsInChildren<Image>().Single().sprite.name);

		// Result: the net payout pops up and the balance follows; the next round clears the table.
		Assert.True(Loop.RunUntil(() => Find<TextEffect>() != null));
		// The net result is shown: a BIG win reads "+500" and the balance becomes 100 + 1000 =
		// 1100, while a loss reads "-500" and the 100 stays.
		Assert.Equal(win == 0 ? "+500" : "-500", Find<TextEffect>().GetComponent<Text>().text);
		Assert.Equal(win == 0 ? "1.100" : "100", d.textBalance.text);
		Assert.Equal(2, server.ReceivedOf("CS_MNSB_BET").Count);
		Assert.True(Loop.RunUntil(() => d.textState.text == "WAITING NEW ROUND"));
		// The new round hides the dice and the win mark and clears the own bet.
		Assert.False(d.dices[0].gameObject.activeSelf || d.gateWins[win].activeSelf);
		Assert.Equal("0", d.textGateBets[0].text);

		// Closing leaves the table; opening again shows the last result from the session.
		d.buttonClose.Click();
		Assert.True(Sent("CS_LEAVE_GAME"));
		Assert.Equal(1, (int)server.ReceivedOf("CS_LEAVE_GAME")[0]["data"]["tableInfo"]["gameId"]);
		Loop.Step();
		Assert.Null(Find<MiniSicboPrefab>());
		button.GetComponent<Button>().Click();
		d = Find<MiniSicboPrefab>();
		// The reopened dialog shows the one result from this session.
		Assert.True(Loop.RunUntil(() => d.listStatistic.transform.childCount == 1));
	}

	[Fact]
	public void DailySpinWheelStopsOnTheServersItemThenShowsTheReward()
	{
		GameManager gm = LogIn("mg3");
		// The server push opens the wheel, and the test waits until its spin button can be
		// pressed.
		server.Push("mg3", "SC_SHOW_DAILY_SPIN", null);
		Assert.True(Loop.RunUntil(() => Find<WheelPrefab>() != null && Find<WheelPrefab>().buttonSpin.interactable));
		WheelPrefab w = Find<WheelPrefab>();
		Assert.Equal("1", w.textFreeSpin.text);

		// Seed 6 fixes the items 6, 4 and 7; free spins go from 1 to 1 - 1 + 2 = 2, then 1, then
		// 0.
		var spins = new[] { (6, "+2 lượt quay", "2"), (4, "+1 vé 10.000 BIT", "1"), (7, "+500 BIT", "0") };
		foreach (var (item, reward, left) in spins)
		{
			Assert.True(Loop.RunUntil(() => Find<TextEffect>() == null));
			// Each spin locks the button and turns the wheel, shows no reward before SPIN_TIME is
			// nearly over, then rests at item × 45 degrees, 6 giving 270, within 0.1 and shows the
			// reward text.
			float angle = w.wheel.localEulerAngles.z;
			w.buttonSpin.Click();
			Assert.False(w.buttonSpin.interactable);
			Assert.True(Loop.RunUntil(() => w.wheel.localEulerAngles.z != angle));
			Loop.Run(WheelPrefab.SPIN_TIME - 0.5f);
			Assert.Null(Find<TextEffect>());
			Loop.Run(0.6f);
			Assert.InRange(Math.Abs(w.wheel.localEulerAngles.z - item * 45f), 0, 0.1f);
			Assert.Equal(reward, Find<TextEffect>().GetComponent<Text>().text);
			Assert.Equal(left, w.textFreeSpin.text);
		}
		// With no spins left the button stays off, and the +500 item lifted 600 to 1100.
		Assert.False(w.buttonSpin.interactable);
		Assert.Equal(1100, gm.me.coin);

		w.buttonClose.Click();
		Assert.True(Sent("CS_LEAVE_GAME"));
		// Closing the wheel leaves game id 4.
		Assert.Equal(4, (int)server.ReceivedOf("CS_LEAVE_GAME")[0]["data"]["tableInfo"]["gameId"]);
		Loop.Step();
		Assert.Null(Find<WheelPrefab>());
	}
}
