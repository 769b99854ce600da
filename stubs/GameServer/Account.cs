// The game server stand-in (a plain replacement of the real game server, for local runs and tests):
// session, login, logout, settings, profile, avatars, daily reward, history, ranks, inbox, gift code, video reward.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer;

public partial class Server
{
    static readonly string[] Avatars = { "1.png", "2.png", "3.png", "4.png", "5.png", "6.png", "7.png", "8.png" };
    const int DAILY_DAYS = 7;
    const long VIDEO_COIN = 1000, VIDEO_WAIT_MS = 5 * 60 * 1000;

    void AccountHandlers()
    {
        On("CS_INIT_SESSION", InitSession);
        On("CS_LOGIN", Login);
        On("CS_REGISTER_GCM", (c, d) => { if (c.User != null) c.User.RegId = S(d, "regId"); });
        On("CS_LOGOUT", Logout);
        On("CS_UPDATE_SETTING", UpdateSetting);
        On("CS_UPDATE_INFO", UpdateInfo);
        On("CS_GET_LIST_AVATAR_DEF", (c, d) => Send(c, "SC_GET_LIST_AVATAR_DEF", Ok("avatars", Avatars)));
        On("CS_GET_DAILY_REWARD", (c, d) => Send(c, "SC_GET_DAILY_REWARD", Ok("dailyRewardInfos", DailyDays(c.User))));
        On("CS_CLAMP_REWARD", ClampReward);
        On("CS_GET_HISTORY", GetHistory);
        On("CS_GET_TOP_RANK", GetTopRank);
        On("CS_GET_LIST_INBOX", GetInbox);
        On("CS_READ_INBOX", ReadInbox);
        On("CS_DELETE_INBOX", DeleteInbox);
        On("CS_ENTER_GIFT_CODE", EnterGiftCode);
        On("CS_RECEIVE_COIN_VIDEO_REWARD", ReceiveVideoReward);
    }

    JObject AppConfig()
    {
        return J("appName", "Casino (server stand-in)", "avatarUrl", Url("avatar/"), "flagUrl", Url("flag/"),
            "emojiUrl", Url("emoji/"), "fbPageUrl", Url("fanpage"), "supportEmail", "support@localhost",
            "supportPhone", "0000000000", "termUrl", Url("term"), "aboutUrl", Url("about"),
            "androidStore", Url("store/android"), "iosStore", Url("store/ios"), "inAppUrl", Url("inapp"),
            "ruleUrl", Url("rule/"), "guildTelecomUrl", Url("card-guide"), "bundleUrl", Url("bundle/"),
            "productIds", opt.ProductIds, "waitingReview", opt.WaitingReview);
    }

    /// <summary>A known session id (of a live connection) is "current" (1) and carries its login; else a new one (0).</summary>
    void InitSession(Conn c, JObject d)
    {
        string sid = S(d, "sessionId");
        Conn owner;
        int status = 0;
        if (!string.IsNullOrEmpty(sid) && sessions.TryGetValue(sid, out owner))
        {
            status = 1;
            if (c.User == null) c.User = owner.User;
        }
        else sid = Guid.NewGuid().ToString("N");
        if (c.SessionId != null && c.SessionId != sid && sessions.TryGetValue(c.SessionId, out owner) && owner == c)
            sessions.Remove(c.SessionId);
        c.SessionId = sid;
        sessions[sid] = c;
        Send(c, "SC_INIT_SESSION", Ok("sessionStatus", status, "sessionId", sid, "appConfig", AppConfig()));
    }

    User CreateUser(string name, string pass)
    {
        var u = new User
        {
            Id = nextUserId++, UserName = name, Password = pass, Name = name, Coin = opt.StartCoin,
            FreeSpins = opt.WheelFreeSpins, Piggy = opt.PiggyStartCoin,
            Setting = J("language", "vi", "sound", true, "music", true, "notification", true, "rate", 0)
        };
        u.History.Add(new Hist { Type = TYPE_FREE_COIN, Coin = u.Coin, Balance = u.Coin, Des = "Tặng BIT tài khoản mới", Created = Now() });
        u.Inbox.Add(new Mail
        {
            Id = nextMailId++, Title = "Chào mừng", Created = Now(),
            Content = "Chào mừng " + name + " đến với trò chơi! Bạn được tặng " + u.Coin + " BIT để bắt đầu."
        });
        users[name] = u;
        return u;
    }

    void Login(Conn c, JObject d)
    {
        string token = S(d, "accessToken");
        User u;
        if (!string.IsNullOrEmpty(token))
        {
            u = users.Values.FirstOrDefault(x => x.Token == token);
            if (u == null) { Send(c, "SC_LOGIN", Fail("Phiên đăng nhập đã hết hạn, vui lòng đăng nhập lại")); return; }
        }
        else
        {
            string name = S(d, "username"), pass = S(d, "password");
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(pass))
            {
                Send(c, "SC_LOGIN", Fail("Vui lòng nhập tên đăng nhập và mật khẩu"));
                return;
            }
            if (!users.TryGetValue(name, out u)) u = CreateUser(name, pass);
            else if (u.Password != pass) { Send(c, "SC_LOGIN", Fail("Sai mật khẩu")); return; }
            if (u.Token == null) u.Token = Guid.NewGuid().ToString("N");
        }
        User old = c.User;
        c.User = u;
        if (old != null && old != u && !conns.Any(x => x.User == old)) LeaveAllTables(old);
        Send(c, "SC_LOGIN", Ok("accessToken", u.Token, "detailUserInfo", Detail(u), "settingInfo", u.Setting));
        PushUnread(u);
        PushVideo(u);
    }

    void Logout(Conn c, JObject d)
    {
        User u = c.User;
        u.Token = null;
        c.User = null;
        Send(c, "SC_LOGOUT", Ok("userId", u.Id));
        if (!conns.Any(x => x.User == u)) LeaveAllTables(u);
    }

    void UpdateSetting(Conn c, JObject d)
    {
        var s = d["settingInfo"] as JObject;
        if (s == null) { Send(c, "SC_UPDATE_SETTING", Fail("Thiếu thông tin cài đặt")); return; }
        foreach (var p in s.Properties())
            if (c.User.Setting.ContainsKey(p.Name)) c.User.Setting[p.Name] = p.Value.DeepClone();
        Send(c, "SC_UPDATE_SETTING", Ok("settingInfo", c.User.Setting));
    }

    static readonly string[] InfoFields = { "newPass", "name", "email", "avatar" }; // by CSUpdateInfo action

    /// <summary>Actions 0 password (the old one checked), 1 name, 2 email, 3 avatar; all checked before any applies.</summary>
    void UpdateInfo(Conn c, JObject d)
    {
        User u = c.User;
        int[] actions = (d["actions"] as JArray ?? new JArray()).Select(t => (int)t).ToArray();
        string err = actions.Length == 0 || actions.Any(a => a < 0 || a > 3) ? "Thao tác không hợp lệ"
            : actions.Contains(0) && S(d, "oldPass") != u.Password ? "Mật khẩu cũ không đúng"
            : actions.Any(a => string.IsNullOrWhiteSpace(S(d, InfoFields[a]))) ? "Thông tin mới không được để trống" : null;
        if (err != null) { Send(c, "SC_UPDATE_INFO", Fail(err, "actions", actions)); return; }
        foreach (int a in actions)
        {
            string v = S(d, InfoFields[a]);
            if (a == 0) u.Password = v;
            if (a == 1) u.Name = v.Trim();
            if (a == 2) u.Email = v.Trim();
            if (a == 3) u.Avatar = v;
        }
        Send(c, "SC_UPDATE_INFO", Ok("actions", actions, "detailUserInfo", Detail(u)));
    }

    // ---- daily reward: seven days, one claim a day, day n gives n * 1000 ----

    bool CanClaimToday(User u)
    {
        if (u.DailyClaimed >= DAILY_DAYS && u.LastDaily.Date != DateTime.Now.Date) u.DailyClaimed = 0;
        return u.DailyClaimed < DAILY_DAYS && u.LastDaily.Date != DateTime.Now.Date;
    }

    static long DailyCoin(int day) { return day * 1000L; }

    JArray DailyDays(User u)
    {
        bool can = CanClaimToday(u);
        var a = new JArray();
        for (int day = 1; day <= DAILY_DAYS; day++)
        {
            int state = day <= u.DailyClaimed ? 0 : (day == u.DailyClaimed + 1 && can ? 1 : 2);
            a.Add(J("day", day, "coin", DailyCoin(day), "state", state));
        }
        return a;
    }

    void ClampReward(Conn c, JObject d)
    {
        User u = c.User;
        int action = I(d, "action");
        if (action != 0) { Send(c, "SC_CLAMP_REWARD", Fail("Không có phần thưởng để nhận", "action", action, "coin", 0)); return; }
        if (!CanClaimToday(u)) { Send(c, "SC_CLAMP_REWARD", Fail("Bạn đã nhận thưởng hôm nay rồi", "action", action, "coin", 0)); return; }
        int day = u.DailyClaimed + 1;
        long coin = DailyCoin(day);
        u.DailyClaimed = day;
        u.LastDaily = DateTime.Now;
        Credit(u, coin, TYPE_FREE_COIN, "Thưởng đăng nhập ngày " + day);
        Send(c, "SC_CLAMP_REWARD", Ok("action", action, "coin", coin));
        PushCoin(u);
    }

    // ---- paging ----

    static List<T> Page<T>(List<T> all, ref int page, ref int pageSize, out int pageCount)
    {
        if (pageSize <= 0) pageSize = 6;
        pageCount = Math.Max(1, (all.Count + pageSize - 1) / pageSize);
        page = Math.Min(Math.Max(page, 1), pageCount);
        return all.Skip((page - 1) * pageSize).Take(pageSize).ToList();
    }

    void GetHistory(Conn c, JObject d)
    {
        int type = I(d, "type"), page = I(d, "page"), size = I(d, "pageSize"), count;
        var all = c.User.History.Where(h => h.Type == type).Reverse().ToList();
        var rows = Page(all, ref page, ref size, out count)
            .Select(h => J("coin", h.Coin, "balance", h.Balance, "des", h.Des, "created", h.Created));
        Send(c, "SC_GET_HISTORY", Ok("type", type, "page", page, "pageSize", size, "pageCount", count, "historyInfos", new JArray(rows)));
    }

    /// <summary>Type 0 by coin, 1 by level (then exp); nearMe 1 gives the page holding the caller.</summary>
    void GetTopRank(Conn c, JObject d)
    {
        int type = I(d, "type"), page = I(d, "page"), size = I(d, "pageSize"), count;
        var all = (type == 1
            ? users.Values.OrderByDescending(u => u.Level).ThenByDescending(u => u.Exp).ThenBy(u => u.Id)
            : users.Values.OrderByDescending(u => u.Coin).ThenBy(u => u.Id)).ToList();
        Func<User, JObject> rank = u => J("rank", all.IndexOf(u) + 1, "userInfo", UserInfo(u),
            "value", type == 1 ? u.Level.ToString() : u.Coin.ToString(), "country", u.Country);
        if (size <= 0) size = 6;
        if (I(d, "nearMe") == 1) page = all.IndexOf(c.User) / size + 1;
        var rows = Page(all, ref page, ref size, out count).Select(rank);
        Send(c, "SC_GET_TOP_RANK", Ok("type", type, "page", page, "pageSize", size, "pageCount", count,
            "rankInfos", new JArray(rows), "myRank", rank(c.User)));
    }

    // ---- inbox ----

    void PushUnread(User u) { ToUser(u, "SC_UNREAD", Ok("unread", u.Inbox.Count(m => m.Read == 0))); }

    void GetInbox(Conn c, JObject d)
    {
        int page = I(d, "page"), size = I(d, "pageSize"), count;
        var all = c.User.Inbox.OrderByDescending(m => m.Created).ThenByDescending(m => m.Id).ToList();
        var rows = Page(all, ref page, ref size, out count)
            .Select(m => J("inboxId", m.Id, "title", m.Title, "content", m.Content, "read", m.Read, "created", m.Created));
        Send(c, "SC_GET_LIST_INBOX", Ok("inboxInfos", new JArray(rows), "page", page, "pageSize", size, "pageCount", count));
    }

    void ReadInbox(Conn c, JObject d)
    {
        int id = I(d, "inboxId");
        Mail m = c.User.Inbox.FirstOrDefault(x => x.Id == id);
        if (m == null) { Send(c, "SC_READ_INBOX", Fail("Thư không tồn tại", "inboxId", id)); return; }
        m.Read = 1;
        Send(c, "SC_READ_INBOX", Ok("inboxId", id));
        PushUnread(c.User);
    }

    void DeleteInbox(Conn c, JObject d)
    {
        int id = I(d, "inboxId");
        if (c.User.Inbox.RemoveAll(x => x.Id == id) == 0) { Send(c, "SC_DELETE_INBOX", Fail("Thư không tồn tại", "inboxId", id)); return; }
        Send(c, "SC_DELETE_INBOX", Ok("inboxId", id));
        PushUnread(c.User);
    }

    // ---- gift code: a code of the options credits GiftCodeCoin once per user ----

    void EnterGiftCode(Conn c, JObject d)
    {
        string code = (S(d, "code") ?? "").Trim();
        string known = opt.GiftCodes.FirstOrDefault(g => string.Equals(g, code, StringComparison.OrdinalIgnoreCase));
        if (known == null) { Send(c, "SC_ENTER_GIFT_CODE", Fail("Mã quà tặng không hợp lệ", "code", code, "coin", 0)); return; }
        if (!c.User.UsedCodes.Add(known.ToUpperInvariant()))
        {
            Send(c, "SC_ENTER_GIFT_CODE", Fail("Bạn đã sử dụng mã quà tặng này rồi", "code", code, "coin", 0));
            return;
        }
        Credit(c.User, opt.GiftCodeCoin, TYPE_FREE_COIN, "Mã quà tặng " + known);
        Send(c, "SC_ENTER_GIFT_CODE", Ok("code", code, "coin", opt.GiftCodeCoin, "msg", "Nhập mã thành công, bạn nhận được " + opt.GiftCodeCoin.ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + " BIT"));
        PushCoin(c.User);
    }

    /// <summary>The video button's state: the coin of a video and the milliseconds until one may be watched.</summary>
    void PushVideo(User u) { ToUser(u, "SC_VIDEO_REWARD", Ok("state", 1, "coin", VIDEO_COIN, "expired", Math.Max(0, u.NextVideo - Now()))); }

    /// <summary>A watched video earns its coin once the wait is over; the next one waits again.</summary>
    void ReceiveVideoReward(Conn c, JObject d)
    {
        User u = c.User;
        if (Now() >= u.NextVideo)
        {
            Credit(u, VIDEO_COIN, TYPE_FREE_COIN, "Xem video");
            u.NextVideo = Now() + VIDEO_WAIT_MS;
            PushCoin(u);
        }
        PushVideo(u);
    }
}
