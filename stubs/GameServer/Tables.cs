// The game server stand-in (a plain replacement of the real game server, for local runs and tests):
// joining, sessions and leaving for every game, and the table games (baccarat, roulette, sic bo:
// seats and bets, no rounds: tests push the round's messages) and the slot line choice.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer;

public partial class Server
{
    static readonly long[] BetConfigs = { 100, 500, 1000, 5000, 10000 };
    const int BACCARAT_GATES = 5, SICBO_GATES = 35, ROULETTE_GATES = 200, SLOT_LINES = 20;
    static readonly int[] WheelOrder = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
    static readonly int[] Reds = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
    // 20 paylines, each the row (0..2) of the symbol on each of the 5 reels.
    static readonly int[][] AllLines = ("11111 00000 22222 01210 21012 00100 22122 10001 12221 01010 "
        + "21212 10101 12121 00200 22022 02020 20202 11011 11211 01110").Split(' ')
        .Select(l => l.Select(ch => ch - '0').ToArray()).ToArray();

    void GameHandlers()
    {
        tables[GameIds.BACCARAT].State = tables[GameIds.ROULETTE].State = tables[GameIds.SICBO].State = 1;
        On("CS_JOIN_GAME", JoinGame);
        On("CS_GET_TABLE_SESSION", GetTableSession);
        On("CS_LEAVE_GAME", LeaveGame);
        On("CS_BCR_BET", (c, d) => TableBet(c, d, GameIds.BACCARAT, "SC_BCR_BET", BACCARAT_GATES));
        On("CS_ROU_BET", (c, d) => TableBet(c, d, GameIds.ROULETTE, "SC_ROU_BET", ROULETTE_GATES));
        On("CS_SB_BET", (c, d) => TableBet(c, d, GameIds.SICBO, "SC_SB_BET", SICBO_GATES));
        On("CS_SLOT_SET_LINES", SlotSetLines);
        On("CS_MNSB_BET", MiniSicboBet);
        On("CS_WHEEL_SPIN", WheelSpin);
    }

    static bool Seated(int gameId) { return gameId == GameIds.BACCARAT || gameId == GameIds.ROULETTE || gameId == GameIds.SICBO; }

    // Each game's name (for the history) and the id of its session reply.
    static readonly Dictionary<int, string[]> Games = new Dictionary<int, string[]>
    {
        { GameIds.MINI_SICBO, new[] { "Sic Bo mini", "SC_MNSB_SESSION" } }, { GameIds.BACCARAT, new[] { "Baccarat", "SC_BCR_SESSION" } },
        { GameIds.ROULETTE, new[] { "Roulette", "SC_ROU_SESSION" } }, { GameIds.WHEEL, new[] { "Vòng quay", "SC_WHEEL_SESSION" } },
        { GameIds.SICBO, new[] { "Sic Bo", "SC_SB_SESSION" } }, { GameIds.SLOT, new[] { "Slot", "SC_SLOT_SESSION" } }
    };

    Table FindTable(JObject ti)
    {
        Table t;
        return ti != null && tables.TryGetValue(I(ti, "gameId"), out t) && t.TableId == I(ti, "tableId") ? t : null;
    }

    static Seat SeatOf(Table t, User u) { return t == null ? null : t.Seats.FirstOrDefault(s => s.User == u); }

    void ToTable(Table t, User except, string id, JObject data)
    {
        foreach (Seat s in t.Seats.ToList()) if (s.User != except) ToUser(s.User, id, data);
    }

    /// <summary>Seats the user at the lowest free sit (joining again keeps the seat); null when a table game is full.</summary>
    Seat TakeSeat(Table t, User u)
    {
        Seat seat = SeatOf(t, u);
        if (seat != null) return seat;
        int sit = 0;
        while (t.Seats.Any(s => s.Sit == sit)) sit++;
        if (Seated(t.GameId) && sit >= opt.TableSeats) return null;
        t.Seats.Add(seat = new Seat { User = u, Sit = sit });
        if (Seated(t.GameId)) ToTable(t, u, "SC_JOIN_GAME_NOTIFY", Ok("tableInfo", TableInfo(t), "playerInfo", PlayerInfo(t, seat)));
        return seat;
    }

    void JoinGame(Conn c, JObject d)
    {
        int gameId = I(d, "gameId");
        long bet = L(d, "bet");
        Table t;
        string err = !tables.TryGetValue(gameId, out t) ? "Trò chơi không tồn tại" : TakeSeat(t, c.User) == null ? "Bàn đã đầy" : null;
        if (err != null) { Send(c, "SC_JOIN_GAME", Fail(err, "gameId", gameId, "bet", bet)); return; }
        if (gameId == GameIds.SLOT && bet > 0) c.User.SlotBet = bet;
        Send(c, "SC_JOIN_GAME", Ok("gameId", gameId, "tableId", t.TableId, "bet", bet));
    }

    void LeaveGame(Conn c, JObject d)
    {
        var ti = d["tableInfo"] as JObject;
        Table t = FindTable(ti);
        if (t == null) { Send(c, "SC_LEAVE_GAME", Fail("Bàn không tồn tại", "tableInfo", ti)); return; }
        RemoveSeat(t, c.User);
        Send(c, "SC_LEAVE_GAME", Ok("tableInfo", TableInfo(t)));
    }

    void LeaveAllTables(User u) { foreach (Table t in tables.Values) RemoveSeat(t, u); }

    /// <summary>Frees the seat; at the table games the leaver's bets go with them (mini sic bo bets stay in the round).</summary>
    void RemoveSeat(Table t, User u)
    {
        if (t.Seats.RemoveAll(s => s.User == u) == 0) return;
        if (!Seated(t.GameId)) return;
        t.Bets.Remove(u.Id);
        ToTable(t, u, "SC_LEAVE_GAME_NOTIFY", Ok("tableInfo", TableInfo(t), "userId", u.Id));
    }

    void GetTableSession(Conn c, JObject d)
    {
        var ti = d["tableInfo"] as JObject;
        Table t = FindTable(ti);
        if (t == null) { Send(c, "SC_GET_TABLE_SESSION", Fail("Bàn không tồn tại", "tableInfo", ti)); return; }
        string id = Games[t.GameId][1];
        if (TakeSeat(t, c.User) == null) { Send(c, id, Fail("Bàn đã đầy", "tableInfo", ti)); return; }
        User u = c.User;
        long remaining = t.GameId == GameIds.MINI_SICBO ? Math.Max(0, (long)(t.Deadline - DateTime.UtcNow).TotalMilliseconds)
            : Seated(t.GameId) ? (long)(opt.BetSeconds * 1000) : 0;
        JObject s = J("roundId", t.RoundId, "state", t.State, "timeRemaining", remaining, "bet", t.GameId == GameIds.SLOT ? u.SlotBet : 0);
        JObject reply = Ok("tableInfo", TableInfo(t));
        var players = new JArray(t.Seats.Select(x => PlayerInfo(t, x)));
        switch (t.GameId)
        {
            case GameIds.MINI_SICBO:
                s.Merge(J("betConfigs", BetConfigs, "numPlayers", GatePlayers(t, 2), "coins", GateTotals(t, 2),
                    "bets", OwnBets(t, u, 2), "statistics", t.Stats, "res", t.Dice, "gateWin", t.GateWin));
                break;
            case GameIds.WHEEL:
                s.Merge(J("numItem", WheelItems.Length, "freeSpin", u.FreeSpins));
                break;
            case GameIds.BACCARAT:
                s.Merge(J("betConfigs", BetConfigs, "coins", GateTotals(t, BACCARAT_GATES), "bets", OwnBets(t, u, BACCARAT_GATES),
                    "statisticInfo", J("resInfos", new JArray(), "counts", new int[BACCARAT_GATES], "resTypes", new JArray()),
                    "playerInfos", players, "cardDeckInfos", null, "gateWins", null));
                break;
            case GameIds.ROULETTE:
                s.Merge(J("betConfigs", BetConfigs, "coins", GateTotals(t, 0), "bets", OwnBets(t, u, 0), "statistics", new JArray(),
                    "playerInfos", players, "gateWins", null, "resInfo", null));
                reply["listItem"] = new JArray(WheelOrder.Select((n, i) => J("id", i, "number", n, "color", n == 0 ? 0 : Reds.Contains(n) ? 1 : 2)));
                break;
            case GameIds.SICBO:
                s.Merge(J("playerInfos", players, "betConfigs", BetConfigs, "statistics", new JArray(), "resInfo", null, "gateWins", null));
                break;
            case GameIds.SLOT:
                s.Merge(J("betConfigs", BetConfigs, "allLines", AllLines, "lineIds", SlotLines(u), "freeSpin", 0));
                break;
        }
        reply["tableSession"] = s;
        Send(c, id, reply);
    }

    // ---- bets held at a table: userId -> gate -> chip values ----

    SortedDictionary<int, List<long>> BetsOf(Table t, User u)
    {
        SortedDictionary<int, List<long>> b;
        return t.Bets.TryGetValue(u.Id, out b) ? b : new SortedDictionary<int, List<long>>();
    }

    JObject PlayerInfo(Table t, Seat seat)
    {
        var bets = new JArray(BetsOf(t, seat.User).Select(g => J("gate", g.Key, "bets", g.Value)));
        return J("userInfo", UserInfo(seat.User), "sit", seat.Sit, "playing", true, "betInfos", bets);
    }

    int GateCount(Table t, int min) { return Math.Max(min, t.Bets.Values.SelectMany(b => b.Keys).DefaultIfEmpty(-1).Max() + 1); }

    long[] GateTotals(Table t, int min)
    {
        var a = new long[GateCount(t, min)];
        foreach (var b in t.Bets.Values) foreach (var g in b) a[g.Key] += g.Value.Sum();
        return a;
    }

    long[] OwnBets(Table t, User u, int min)
    {
        var a = new long[GateCount(t, min)];
        foreach (var g in BetsOf(t, u)) a[g.Key] += g.Value.Sum();
        return a;
    }

    int[] GatePlayers(Table t, int min)
    {
        var a = new int[GateCount(t, min)];
        foreach (var b in t.Bets.Values) foreach (var g in b) if (g.Value.Sum() > 0) a[g.Key]++;
        return a;
    }

    /// <summary>Takes the coin from the user (history, piggy +10%) and returns the new total on that gate.</summary>
    long AddBet(Table t, User u, int gate, long coin)
    {
        Credit(u, -coin, TYPE_PLAY_GAME, "Đặt cược " + Games[t.GameId][0]);
        u.Piggy += coin / 10;
        var b = t.Bets[u.Id] = BetsOf(t, u);
        if (!b.ContainsKey(gate)) b[gate] = new List<long>();
        b[gate].Add(coin);
        return t.Bets.Values.Sum(x => x.ContainsKey(gate) ? x[gate].Sum() : 0);
    }

    string BetError(Table t, User u, int gate, int gates, long coin)
    {
        if (t == null || SeatOf(t, u) == null) return "Bạn chưa vào bàn";
        if (gate < 0 || gate >= gates) return "Cửa đặt không hợp lệ";
        if (coin <= 0) return "Số BIT đặt không hợp lệ";
        if (coin > u.Coin) return "Không đủ BIT";
        return null;
    }

    void TableBet(Conn c, JObject d, int gameId, string replyId, int gates)
    {
        var ti = d["tableInfo"] as JObject;
        Table t = FindTable(ti);
        if (t != null && t.GameId != gameId) t = null;
        User u = c.User;
        int gate = I(d, "gate");
        long coin = L(d, "coin");
        string err = BetError(t, u, gate, gates, coin);
        if (err != null) { Send(c, replyId, Fail(err, "tableInfo", ti, "coin", coin, "gate", gate, "balance", u.Coin)); return; }
        long gateCoin = AddBet(t, u, gate, coin);
        JObject reply = Ok("tableInfo", TableInfo(t), "coin", coin, "gate", gate, "balance", u.Coin, "gateCoin", gateCoin);
        if (gameId == GameIds.ROULETTE) reply["totalBet"] = BetsOf(t, u).Values.Sum(x => x.Sum());
        Send(c, replyId, reply);
        JObject note = Ok("tableInfo", TableInfo(t), "userId", u.Id, "coin", coin, "gate", gate, "balance", u.Coin, "gateCoin", gateCoin);
        ToTable(t, u, replyId + "_NOTIFY", note);
    }

    // ---- slot lines ----

    int[] SlotLines(User u) { return u.SlotLines ?? Enumerable.Range(0, SLOT_LINES).ToArray(); }

    void SlotSetLines(Conn c, JObject d)
    {
        var ti = d["tableInfo"] as JObject;
        int[] ids = (d["lineIds"] as JArray ?? new JArray()).Select(x => (int)x).ToArray();
        if (ids.Any(x => x < 0 || x >= SLOT_LINES)) { Send(c, "SC_SLOT_SET_LINES", Fail("Dòng cược không hợp lệ", "tableInfo", ti, "lineIds", SlotLines(c.User))); return; }
        c.User.SlotLines = ids.Distinct().OrderBy(x => x).ToArray();
        Send(c, "SC_SLOT_SET_LINES", Ok("tableInfo", TableInfo(tables[GameIds.SLOT]), "lineIds", c.User.SlotLines));
    }
}
