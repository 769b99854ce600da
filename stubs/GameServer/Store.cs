// The game server stand-in (a plain replacement of the real game server, for local runs and tests):
// in-app list, card list, top-up and receipts (always refused: the stand-in cannot ask a store or a
// telco, so no purchase ever credits coin), piggy bank, jackpots.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer;

public partial class Server
{
    static readonly double[] PackPrices = { 0.99, 4.99, 9.99, 19.99, 49.99 };
    static readonly string[][] Telcos = { new[] { "VTT", "Viettel" }, new[] { "VMS", "Mobifone" }, new[] { "VNP", "Vinaphone" } };
    static readonly long[] CardAmounts = { 10000, 20000, 50000, 100000, 200000, 500000 };
    const string PIGGY_PRODUCT = "piggy_bank";
    const double PIGGY_PRICE = 0.99;
    readonly Dictionary<string, long> jackpots = new Dictionary<string, long>();

    void StoreHandlers()
    {
        On("CS_GET_LIST_INAPP", GetListInApp);
        On("CS_GET_LIST_CARD_AVALIABLE", GetListCard);
        On("CS_TOPUP", (c, d) => Send(c, "SC_TOPUP", Fail("Máy chủ thử không thể kiểm tra thẻ cào, thẻ chưa được nạp")));
        On("CS_VALIDATE_INAPP", (c, d) => Send(c, "SC_VALIDATE_INAPP", Fail("Máy chủ thử không thể xác minh giao dịch với cửa hàng", "coin", 0)));
        On("CS_GET_PIGGY_BANK", (c, d) => Send(c, "SC_GET_PIGGY_BANK", Ok("productId", PIGGY_PRODUCT, "coin", c.User.Piggy, "price", PIGGY_PRICE)));
        On("CS_BREAK_PIGGY_BANK", (c, d) => Send(c, "SC_BREAK_PIGGY_BANK",
            Fail("Máy chủ thử không thể xác minh giao dịch, heo đất chưa được đập", "coin", 0, "piggyBalance", c.User.Piggy, "price", PIGGY_PRICE)));
        On("CS_JOIN_JACKPOT", JoinJackpot);
        On("CS_LEAVE_JACKPOT", (c, d) => { });
    }

    /// <summary>One pack per product id of appConfig: pack n costs PackPrices[n-1] and gives a coin amount with a growing promotion.</summary>
    void GetListInApp(Conn c, JObject d)
    {
        var packs = new JArray();
        for (int i = 0; i < opt.ProductIds.Length; i++)
        {
            double price = PackPrices[Math.Min(i, PackPrices.Length - 1)];
            float promotion = i * 10;
            long coin = (long)(Math.Round(price) * 10000 * (1 + promotion / 100));
            packs.Add(J("id", i + 1, "productId", opt.ProductIds[i], "price", price, "coin", coin, "promotion", promotion,
                "name", coin.ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + " BIT"));
        }
        Send(c, "SC_GET_LIST_INAPP", Ok("inAppInfos", packs, "ticketInfos", new JArray(c.User.Tickets.Select(t => t.DeepClone()))));
    }

    void GetListCard(Conn c, JObject d)
    {
        var telcos = new JArray(Telcos.Select(t => J("telcoCode", t[0], "telcoName", t[1], "amounts", CardAmounts)));
        var rates = new JArray(CardAmounts.Select(a => J("amount", a, "coin", a)));
        Send(c, "SC_GET_LIST_CARD_AVALIABLE", Ok("valueAmount", rates, "amountAvaliable", telcos));
    }

    /// <summary>The jackpot held for a game and bet starts at 100000 + bet * 100.</summary>
    void JoinJackpot(Conn c, JObject d)
    {
        int gameId = I(d, "gameId");
        long bet = L(d, "bet"), coin;
        string key = gameId + ":" + bet;
        if (!jackpots.TryGetValue(key, out coin)) jackpots[key] = coin = 100000 + bet * 100;
        var info = J("jackpotId", J("gameId", gameId, "bet", bet), "coin", coin);
        Send(c, "SC_JOIN_JACKPOT", Ok("gameId", gameId, "bet", bet, "jackpotInfos", new JArray(info)));
    }
}
