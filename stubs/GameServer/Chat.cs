// The game server stand-in (a plain replacement of the real game server, for local runs and tests):
// chat. It keeps the recent messages of each chat type, answers the sender with SC_CHAT2 and pushes
// SC_CHAT_NOTIFY2 to the other logged-in connections (a table chat only to that table's players).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer;

public partial class Server
{
    const int CHAT_KEPT = 30;
    readonly Dictionary<int, List<JObject>> chats = new Dictionary<int, List<JObject>>();

    void ChatHandlers()
    {
        On("CS_GET_LIST_CHAT", (c, d) =>
        {
            int type = I(d, "chatType");
            List<JObject> list;
            chats.TryGetValue(type, out list);
            Send(c, "SC_GET_LIST_CHAT", Ok("chatType", type, "chatInfos", new JArray((list ?? new List<JObject>()).Select(x => x.DeepClone()))));
        });
        On("CS_CHAT2", Chat);
    }

    void Chat(Conn c, JObject d)
    {
        var info = d["chatInfo"] as JObject;
        var ti = d["tableInfo"] as JObject;
        int msgType = I(info, "msgType"), chatType = I(info, "chatType");
        string text = S(info, "text"), emoji = S(info, "emoji");
        if (info == null || string.IsNullOrWhiteSpace(msgType == 0 ? emoji : text))
        {
            Send(c, "SC_CHAT2", Fail("Tin nhắn không được để trống", "tableInfo", ti, "chatInfo", info));
            return;
        }
        var chat = J("msgType", msgType, "chatType", chatType, "text", text, "emoji", emoji, "userInfo", UserInfo(c.User));
        List<JObject> list;
        if (!chats.TryGetValue(chatType, out list)) chats[chatType] = list = new List<JObject>();
        list.Add(chat);
        if (list.Count > CHAT_KEPT) list.RemoveAt(0);
        Send(c, "SC_CHAT2", Ok("tableInfo", ti, "chatInfo", chat));
        IEnumerable<Conn> to = conns.Where(x => x != c && x.User != null);
        Table t = chatType == 0 && ti != null ? FindTable(ti) : null;
        if (chatType == 0 && ti != null)
            to = to.Where(x => t != null && t.Seats.Any(s => s.User == x.User));
        foreach (Conn x in to.ToList()) Send(x, "SC_CHAT_NOTIFY2", Ok("tableInfo", ti, "chatInfo", chat));
    }
}
