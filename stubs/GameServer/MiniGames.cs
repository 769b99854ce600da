// The game server stand-in (a plain replacement of the real game server, for local runs and tests):
// mini sic bo (game 1: a round on a timer for the players who joined) and the lucky wheel (game 4:
// free spins per user).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer;

public partial class Server
{
    public const int WHEEL_COIN = 0, WHEEL_FREE_SPIN = 1, WHEEL_TICKET = 2;
    // The wheel items, id = index: { type, value }.
    static readonly int[][] WheelItems =
    {
        new[] { WHEEL_COIN, 1000 }, new[] { WHEEL_COIN, 2000 }, new[] { WHEEL_FREE_SPIN, 1 }, new[] { WHEEL_COIN, 5000 },
        new[] { WHEEL_TICKET, 10000 }, new[] { WHEEL_COIN, 10000 }, new[] { WHEEL_FREE_SPIN, 2 }, new[] { WHEEL_COIN, 500 }
    };
    const int MNSB_STATISTIC_SIZE = 20;
    int nextTicketId = 1;

    void MiniSicboLoop()
    {
        while (running)
        {
            lock (sync) MiniSicboTick();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// States 0 waiting (RoundSeconds), 1 betting (BetSeconds), 2 dice (RoundSeconds), 3 result
    /// (RoundSeconds). With nobody at the table it stays waiting, so a round starts with the first join.
    /// </summary>
    void MiniSicboTick()
    {
        Table t = tables[GameIds.MINI_SICBO];
        DateTime now = DateTime.UtcNow;
        if (t.State == 0 && t.Seats.Count == 0) { t.Deadline = now.AddSeconds(opt.RoundSeconds); return; }
        if (now < t.Deadline) return;
        t.State = (t.State + 1) % 4;
        double secs = t.State == 1 ? opt.BetSeconds : opt.RoundSeconds;
        t.Deadline = now.AddSeconds(secs);
        if (t.State == 0) { t.RoundId++; t.Bets.Clear(); }
        ToTable(t, null, "SC_STATE_NOTIFY", Ok("tableInfo", TableInfo(t), "state", t.State, "time", (long)(secs * 1000)));
        if (t.State == 2)
        {
            t.Dice = new[] { rnd.Next(1, 7), rnd.Next(1, 7), rnd.Next(1, 7) };
            t.GateWin = t.Dice.Sum() >= 11 ? 0 : 1;
            t.Stats.Add(t.GateWin);
            if (t.Stats.Count > MNSB_STATISTIC_SIZE) t.Stats.RemoveAt(0);
            ToTable(t, null, "SC_MNSB_DICE", Ok("tableInfo", TableInfo(t), "res", t.Dice, "gateWin", t.GateWin));
        }
        if (t.State == 3)
        {
            // Each bettor gets twice their stake on the winning gate; coin is the net win (negative on a loss).
            foreach (var kv in t.Bets.ToList())
            {
                User u = users.Values.First(x => x.Id == kv.Key);
                long stake = kv.Value.Values.Sum(b => b.Sum());
                long payout = kv.Value.ContainsKey(t.GateWin) ? 2 * kv.Value[t.GateWin].Sum() : 0;
                if (payout > 0) Credit(u, payout, TYPE_PLAY_GAME, "Thắng " + Games[t.GameId][0]);
                ToUser(u, "SC_MNSB_RES", Ok("tableInfo", TableInfo(t),
                    "coinCheckout", J("userId", u.Id, "coin", payout - stake, "balance", u.Coin)));
            }
        }
    }

    JObject MiniInfo(Table t, User u)
    {
        return Ok("tableInfo", TableInfo(t), "coins", GateTotals(t, 2), "bets", OwnBets(t, u, 2), "players", GatePlayers(t, 2));
    }

    void MiniSicboBet(Conn c, JObject d)
    {
        var ti = d["tableInfo"] as JObject;
        Table t = tables[GameIds.MINI_SICBO];
        User u = c.User;
        int gate = I(d, "gate");
        long coin = L(d, "coin");
        string err = BetError(FindTable(ti) == t ? t : null, u, gate, 2, coin);
        if (err == null && t.State != 1) err = "Chưa đến thời gian đặt cược";
        if (err != null) { Send(c, "SC_MNSB_BET", Fail(err, "tableInfo", ti, "coin", coin, "gate", gate, "balance", u.Coin)); return; }
        long gateCoin = AddBet(t, u, gate, coin);
        Send(c, "SC_MNSB_BET", Ok("tableInfo", TableInfo(t), "coin", coin, "gate", gate, "balance", u.Coin,
            "gateCoin", gateCoin, "gateBet", BetsOf(t, u)[gate].Sum()));
        foreach (Seat s in t.Seats.ToList()) ToUser(s.User, "SC_MNSB_INFO_NOTIFY", MiniInfo(t, s.User));
    }

    /// <summary>One free spin: a random item; coin credited, spins added or a ticket kept for the store list.</summary>
    void WheelSpin(Conn c, JObject d)
    {
        var ti = d["tableInfo"] as JObject;
        Table t = tables[GameIds.WHEEL];
        User u = c.User;
        if (FindTable(ti) != t || SeatOf(t, u) == null) { Send(c, "SC_WHEEL_SPIN", Fail("Bạn chưa vào vòng quay", "tableInfo", ti, "freeSpin", u.FreeSpins)); return; }
        if (u.FreeSpins <= 0) { Send(c, "SC_WHEEL_SPIN", Fail("Bạn đã hết lượt quay", "tableInfo", ti, "freeSpin", 0)); return; }
        int id = rnd.Next(WheelItems.Length), type = WheelItems[id][0], value = WheelItems[id][1];
        u.FreeSpins--;
        Send(c, "SC_WHEEL_SPIN", Ok("tableInfo", TableInfo(t), "freeSpin", u.FreeSpins, "itemInfo", J("id", id, "type", type, "value", value)));
        long coin = 0;
        int spins = 0;
        JObject ticket = null;
        if (type == WHEEL_COIN) Credit(u, coin = value, TYPE_FREE_COIN, "Vòng quay may mắn");
        if (type == WHEEL_FREE_SPIN) u.FreeSpins += spins = value;
        if (type == WHEEL_TICKET) u.Tickets.Add(ticket = J("id", nextTicketId++, "value", value));
        Send(c, "SC_WHEEL_RES", Ok("tableInfo", TableInfo(t), "coinCheckout", J("userId", u.Id, "coin", coin, "balance", u.Coin),
            "freeSpin", u.FreeSpins, "getFreeSpin", spins, "ticketInfo", ticket));
    }
}
