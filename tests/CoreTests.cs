using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start, the login and the reconnect against the server stand-in, and the dispatch rules.
public class CoreTests : TestGame
{
	// What the unwritten Login form does.
	static void SendLogIn(string username, string password)
	{
		ConnectionManager.Instance.Send(new CSLogin { username = username, password = password });
	}

	[Fact]
	public void FirstStartOpensLoginThenLogsInByPassword()
	{
		GameManager gm = Launch();
		Assert.Equal(EScene.Login, gm.currentScene);
		// A first start opens exactly one session and stays at Login with no player until a login
		// succeeds.
		Assert.Single(server.ReceivedOf("CS_INIT_SESSION"));
		Assert.Null(gm.me);

		SendLogIn("alice", "secret");
		Assert.True(Loop.RunUntil(() => gm.currentScene == EScene.Home));
		Assert.Equal("alice", gm.me.username);
		Assert.NotNull(gm.settingInfo);
		// After login the client sends CS_REGISTER_GCM exactly once and keeps an access token.
		Assert.True(Sent("CS_REGISTER_GCM"));
		Assert.Single(server.ReceivedOf("CS_REGISTER_GCM"));
		Assert.NotNull(AppUtils.GetAccessToken());

		// Another device, a wrong password: still no player, still at Login.
		NewDevice();
		gm = Launch();
		// The listener shows when the reply to the wrong password arrives, since that reply
		// changes neither the player nor the scene.
		Listener listener = new GameObject().AddComponent<Listener>();
		Loop.Step();
		SendLogIn("alice", "wrong");
		Assert.True(Loop.RunUntil(() => listener.got.Contains("login")));
		Assert.Null(gm.me);
		Assert.Equal(EScene.Login, gm.currentScene);
	}

	[Fact]
	public void SecondStartLogsInWithTheStoredToken()
	{
		GameManager gm = LogIn("bob");

		gm = Launch();
		Assert.Equal(EScene.Home, gm.currentScene);
		Assert.Equal("bob", gm.me.username);
		// With the token kept from the earlier login, the second start logs in on its own and
		// lands straight at Home.
		Assert.NotNull((string)server.ReceivedOf("CS_LOGIN").Last()["data"]["accessToken"]);
	}

	[Fact]
	public void ReconnectsAndLogsInAgainAfterADrop()
	{
		GameManager gm = LogIn("carol");
		string sessionId = gm.sessionId;

		// After a drop the client opens a session again with the old sessionId and logs in again
		// with the token, ending with a new session id and a player at Home.
		server.DropConnections();
		Assert.True(Loop.RunUntil(() => ConnectionManager.SocketDisconnected));
		Assert.True(Loop.RunUntil(() => server.ReceivedOf("CS_LOGIN").Count == 2));
		Assert.False(ConnectionManager.SocketDisconnected);
		Assert.Equal(sessionId, (string)server.ReceivedOf("CS_INIT_SESSION")[1]["data"]["sessionId"]);
		Assert.NotNull((string)server.ReceivedOf("CS_LOGIN")[1]["data"]["accessToken"]);
		Assert.True(Loop.RunUntil(() => gm.sessionId != sessionId && gm.me != null));
		Assert.Equal(EScene.Home, gm.currentScene);
	}

	[Fact]
	public void DispatchMatchesByNameToEveryLiveHandler()
	{
		Listener one = new GameObject().AddComponent<Listener>();
		Listener two = new GameObject().AddComponent<Listener>();
		Loop.Step();
		// Feeds a raw line as if it had been read from the socket, then steps once so the handlers
		// run.
		Action<string> receive = line => { ConnectionManager.Instance.OnReceived(line); Loop.Step(); };

		// A message reaches every live handler bound to its id, here both listeners.
		receive("{\"id\":\"SC_BCR_BET_NOTIFY\",\"data\":{\"userId\":7,\"coin\":100}}");
		Assert.Equal(new[] { "notify 7" }, one.got);
		Assert.Equal(new[] { "notify 7" }, two.got);

		receive("{\"id\":\"SC_BCR_BET\",\"data\":{\"coin\":100}}");
		Assert.Equal(new[] { "notify 7", "bet 100" }, two.got);

		// A destroyed listener gets nothing more, and an id with no handler passes without effect.
		UnityEngine.Object.Destroy(one.gameObject);
		Loop.Step();
		receive("{\"id\":\"SC_BCR_BET\",\"data\":{\"coin\":5}}");
		receive("{\"id\":\"SC_NO_SUCH\",\"data\":{}}");
		Assert.Equal(2, one.got.Count);
		Assert.Equal(new[] { "notify 7", "bet 100", "bet 5" }, two.got);
	}

	[Fact]
	public void LoadingIsSafeToShowAndHideTwice()
	{
		DialogService service = DialogService.Instance;
		// Hiding before any show does no harm, two shows are undone by one hide, and a further
		// hide changes nothing.
		service.HideLoading();
		service.ShowLoading();
		service.ShowLoading();
		Loop.Step();
		Assert.NotNull(Find<LoadingPrefab>());
		service.HideLoading();
		Loop.Step();
		Assert.Null(Find<LoadingPrefab>());
		service.HideLoading();
		Loop.Step();
		Assert.Null(Find<LoadingPrefab>());
	}
}

/// <summary>
/// Each Message attribute binds one method to a server id, and each call appends a short record to
/// got.
/// </summary>
public class Listener : BaseController
{
	public List<string> got = new List<string>();

	[Message("SC_BCR_BET", true)]
	public void OnBet(SCBaccaratBet msg) { got.Add("bet " + msg.coin); }

	[Message("SC_BCR_BET_NOTIFY", true)]
	public void OnBetNotify(SCBaccaratBetNotify msg) { got.Add("notify " + msg.userId); }

	[Message("SC_LOGIN")]
	public void OnLogin(SCLogin msg) { got.Add("login"); }
}
