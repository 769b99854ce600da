// The game server stand-in: a plain replacement of the real game server, for local runs and tests.
// It is not the real server and not its rules. It listens on 127.0.0.1, reads one JSON object per
// line ({"id":"CS_...","data":{...}}), answers each request with its SC reply computed from the
// request and what it holds in memory, and pushes what the mini games need. This file: options,
// the held state, the TCP listener, connections, dispatch, the image HTTP listener and Main.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer;

public class ServerOptions
{
    public int Port = 0;                       // 0 = a free port
    public string[] GiftCodes = { "WELCOME" };
    public long GiftCodeCoin = 10000;
    public long StartCoin = 50000;             // coin of a user made on first login
    public double RoundSeconds = 3;            // mini sic bo: length of the waiting, dice and result states
    public double BetSeconds = 10;             // mini sic bo: length of the betting state
    public int WheelFreeSpins = 3;             // free wheel spins of a new user
    public int TableSeats = 5;                 // seats of a baccarat / roulette / sic bo table
    public long PiggyStartCoin = 20000;        // piggy balance of a new user (grows by 10% of each bet)
    public string[] ProductIds = { "coin_pack_1", "coin_pack_2", "coin_pack_3" };
    public bool WaitingReview = false;
    public int Seed = 0;                       // 0 = random dice and wheel; otherwise a fixed seed
    public bool Verbose = false;               // print every request
}

/// <summary>The game ids, as the client's GameId uses them.</summary>
public static class GameIds
{
    public const int MINI_SICBO = 1, BACCARAT = 2, ROULETTE = 3, WHEEL = 4, SICBO = 5, SLOT = 6;
}

// What the stand-in holds.
class User
{
    public int Id, Level = 1, DailyClaimed, FreeSpins;
    public string UserName, Password, Name, Avatar = "1.png", Email = "", Country = "VN", Token, RegId;
    public long Coin, Exp, Piggy, SlotBet, NextVideo;
    public DateTime LastDaily = DateTime.MinValue;
    public JObject Setting;
    public List<Mail> Inbox = new List<Mail>();
    public List<Hist> History = new List<Hist>();
    public HashSet<string> UsedCodes = new HashSet<string>();
    public List<JObject> Tickets = new List<JObject>();
    public int[] SlotLines;
}

class Mail { public int Id, Read; public string Title, Content; public long Created; }
class Hist { public int Type; public long Coin, Balance, Created; public string Des; }
class Seat { public User User; public int Sit; }
class Conn { public TcpClient Client; public Stream Stream; public User User; public string SessionId; }

class Table
{
    public int GameId, TableId = 1, RoundId = 1, State, GateWin = -1;
    public DateTime Deadline;
    public List<Seat> Seats = new List<Seat>();
    public Dictionary<int, SortedDictionary<int, List<long>>> Bets = new Dictionary<int, SortedDictionary<int, List<long>>>(); // userId -> gate -> chips
    public int[] Dice;
    public List<int> Stats = new List<int>();
}

public partial class Server
{
    public const int TYPE_PLAY_GAME = 0, TYPE_TOPUP = 1, TYPE_FREE_COIN = 2;

    readonly ServerOptions opt;
    readonly object sync = new object();
    readonly List<Conn> conns = new List<Conn>();
    readonly List<JObject> received = new List<JObject>();
    readonly Dictionary<string, Action<Conn, JObject>> handlers = new Dictionary<string, Action<Conn, JObject>>();
    readonly HashSet<string> openIds = new HashSet<string> { "CS_INIT_SESSION", "CS_LOGIN", "CS_REGISTER_GCM", "CS_LEAVE_JACKPOT" };
    readonly Dictionary<string, Conn> sessions = new Dictionary<string, Conn>();
    readonly Dictionary<string, User> users = new Dictionary<string, User>();
    readonly Dictionary<int, Table> tables = new Dictionary<int, Table>();
    readonly Random rnd;
    TcpListener listener, http;
    volatile bool running;
    int nextUserId = 1001, nextMailId = 1;

    public int Port { get; private set; }
    public int HttpPort { get; private set; }

    public Server(ServerOptions options = null)
    {
        opt = options ?? new ServerOptions();
        rnd = opt.Seed != 0 ? new Random(opt.Seed) : new Random();
        foreach (int id in Games.Keys)
            tables[id] = new Table { GameId = id, Deadline = DateTime.UtcNow.AddSeconds(opt.RoundSeconds) };
        AccountHandlers();
        StoreHandlers();
        ChatHandlers();
        GameHandlers();
    }

    void On(string id, Action<Conn, JObject> h) { handlers[id] = h; }

    /// <summary>The requests received with that id, in order, as {"id":..,"data":..}.</summary>
    public List<JObject> ReceivedOf(string id) { lock (received) return received.Where(m => (string)m["id"] == id).ToList(); }

    public void Start()
    {
        running = true;
        listener = new TcpListener(IPAddress.Loopback, opt.Port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        http = new TcpListener(IPAddress.Loopback, 0);
        http.Start();
        HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
        Run(AcceptLoop);
        Run(HttpLoop);
        Run(MiniSicboLoop);
    }

    public void Stop()
    {
        running = false;
        try { listener.Stop(); } catch (Exception) { }
        try { http.Stop(); } catch (Exception) { }
        DropConnections();
    }

    /// <summary>Closes every client socket; their sessions are forgotten (a reconnect gets a new one).</summary>
    public void DropConnections()
    {
        lock (sync) foreach (Conn c in conns.ToList()) Close(c);
    }

    /// <summary>Sends a message to every connection logged in as that user.</summary>
    public void Push(string userName, string id, object data)
    {
        JObject o = data == null ? new JObject() : data as JObject ?? JObject.FromObject(data);
        User u;
        lock (sync) if (users.TryGetValue(userName, out u)) ToUser(u, id, o);
    }

    static void Run(ThreadStart f) { new Thread(f) { IsBackground = true }.Start(); }

    void AcceptLoop()
    {
        while (running)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
            client.NoDelay = true;
            client.Client.SendTimeout = 3000;
            var c = new Conn { Client = client, Stream = client.GetStream() };
            lock (sync) conns.Add(c);
            Run(() => Serve(c));
        }
    }

    void Serve(Conn c)
    {
        try
        {
            var reader = new StreamReader(c.Stream, new UTF8Encoding(false));
            string line;
            while ((line = reader.ReadLine()) != null) Handle(c, line);
        }
        catch (Exception) { }
        finally { lock (sync) Close(c); }
    }

    void Close(Conn c)
    {
        if (!conns.Remove(c)) return;
        Conn owner;
        if (c.SessionId != null && sessions.TryGetValue(c.SessionId, out owner) && owner == c) sessions.Remove(c.SessionId);
        User u = c.User;
        c.User = null;
        if (u != null && !conns.Any(x => x.User == u)) LeaveAllTables(u);
        try { c.Client.Close(); } catch (Exception) { }
    }

    void Handle(Conn c, string line)
    {
        if (string.IsNullOrWhiteSpace(line)) return;
        JObject msg;
        try { msg = JObject.Parse(line); } catch (Exception) { return; }
        string id = (string)msg["id"];
        JObject data = msg["data"] as JObject ?? new JObject();
        lock (received) received.Add(new JObject { ["id"] = id, ["data"] = data.DeepClone() });
        if (opt.Verbose) Console.WriteLine("<- " + line);
        lock (sync)
        {
            Action<Conn, JObject> h;
            if (id == null || !handlers.TryGetValue(id, out h)) return;
            try
            {
                if (c.User == null && !openIds.Contains(id)) Send(c, "SC_" + id.Substring(3), Fail("Bạn chưa đăng nhập"));
                else h(c, data);
            }
            catch (Exception e) { Console.WriteLine("error on " + id + ": " + e); }
        }
    }

    void Send(Conn c, string id, JObject data)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(new JObject { ["id"] = id, ["data"] = data }.ToString(Formatting.None) + "\n");
        try { lock (c) c.Stream.Write(bytes, 0, bytes.Length); } catch (Exception) { }
    }

    void ToUser(User u, string id, JObject data)
    {
        foreach (Conn c in conns.Where(x => x.User == u).ToList()) Send(c, id, data);
    }

    // ---- JSON helpers ----

    static JObject J(params object[] kv)
    {
        var o = new JObject();
        for (int i = 0; i + 1 < kv.Length; i += 2)
            o[(string)kv[i]] = kv[i + 1] == null ? JValue.CreateNull() : kv[i + 1] as JToken ?? JToken.FromObject(kv[i + 1]);
        return o;
    }

    // A reply: status 0 (success) or 1 (refused, with msg), then the message's fields.
    static JObject Ok(params object[] kv) { return Fail(null, kv); }

    static JObject Fail(string msg, params object[] kv)
    {
        JObject o = J("status", msg == null ? 0 : 1, "msg", msg ?? "");
        o.Merge(J(kv));
        return o;
    }

    static string S(JObject d, string k)
    {
        JToken t = d == null ? null : d[k];
        return t == null || t.Type == JTokenType.Null ? null : t.ToString();
    }

    static long L(JObject d, string k)
    {
        JToken t = d == null ? null : d[k];
        try { return t == null || t.Type == JTokenType.Null ? 0 : t.Value<long>(); } catch (Exception) { return 0; }
    }

    static int I(JObject d, string k) { return (int)L(d, k); }

    static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

    // ---- shared shapes ----

    static JObject UserInfo(User u) { return J("userId", u.Id, "name", u.Name, "avatar", u.Avatar, "coin", u.Coin); }

    static JObject Detail(User u)
    {
        long need = u.Level * 1000L;
        return J("userId", u.Id, "username", u.UserName, "name", u.Name, "type", 0, "coin", u.Coin, "avatar", u.Avatar,
            "email", u.Email, "active", 1, "country", u.Country, "exp", u.Exp, "needExp", need,
            "level", u.Level, "progressLevel", (float)u.Exp / need);
    }

    static JObject TableInfo(Table t) { return J("gameId", t.GameId, "tableId", t.TableId, "roundId", t.RoundId); }

    /// <summary>Changes the user's coin and records it in the history.</summary>
    void Credit(User u, long coin, int type, string des)
    {
        u.Coin += coin;
        u.History.Add(new Hist { Type = type, Coin = coin, Balance = u.Coin, Des = des, Created = Now() });
    }

    void PushCoin(User u) { ToUser(u, "SC_UPDATE_COIN", Ok("coin", u.Coin)); }

    // ---- the image HTTP listener: a 1x1 PNG for any GET ----

    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

    void HttpLoop()
    {
        while (running)
        {
            TcpClient client;
            try { client = http.AcceptTcpClient(); } catch (Exception) { return; }
            Run(() =>
            {
                try
                {
                    using (client)
                    {
                        NetworkStream s = client.GetStream();
                        var reader = new StreamReader(s, Encoding.ASCII);
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nConnection: close\r\nContent-Type: image/png\r\nContent-Length: " + Png.Length + "\r\n\r\n");
                        s.Write(head.Concat(Png).ToArray(), 0, head.Length + Png.Length);
                    }
                }
                catch (Exception) { }
            });
        }
    }

    string Url(string path) { return "http://127.0.0.1:" + HttpPort + "/" + path; }
}

public static class Program
{
    public static void Main(string[] args)
    {
        int port = 7000;
        string env = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (args.Length > 0) port = int.Parse(args[0]);
        else if (!string.IsNullOrEmpty(env) && env.Contains(":")) port = int.Parse(env.Substring(env.LastIndexOf(':') + 1));
        var server = new Server(new ServerOptions { Port = port, Verbose = true });
        server.Start();
        Console.WriteLine("listening on 127.0.0.1:" + server.Port);
        Console.WriteLine("images on http://127.0.0.1:" + server.HttpPort + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
