using System;
using System.IO;
using GameServer;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// What the tests share: a fresh device and server, the launch and login that the unwritten Splash and
/// Login scenes would do, and a server message pushed through ConnectionManager's receive path.
/// </summary>
public abstract class TestGame : IDisposable
{
	protected readonly Server server;

	protected TestGame(ServerOptions options = null)
	{
		server = new Server(options);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + server.Port);
		NewDevice();
	}

	public virtual void Dispose()
	{
		Loop.Reset();
		server.Stop();
	}

	/// <summary>A fresh device: empty PlayerPrefs, no objects.</summary>
	protected static void NewDevice()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Loop.Reset();
	}

	/// <summary>What Unity does at launch in the Splash scene; returns once the start flow has left Splash.</summary>
	protected static GameManager Launch()
	{
		Loop.Reset();
		GameManager gm = GameManager.Instance;
		Assert.True(Loop.RunUntil(() => gm.currentScene != EScene.Splash));
		return gm;
	}

	/// <summary>Launches and logs in as the Login form would, then waits for Home.</summary>
	protected static GameManager LogIn(string username, string password = "secret")
	{
		GameManager gm = Launch();
		ConnectionManager.Instance.Send(new CSLogin { username = username, password = password });
		Assert.True(Loop.RunUntil(() => gm.currentScene == EScene.Home && gm.me != null));
		return gm;
	}

	/// <summary>A server message, pushed through the receive path and handled on the next frame.</summary>
	protected static void Receive(string id, object data)
	{
		ConnectionManager.Instance.OnReceived(JsonConvert.SerializeObject(new { id = id, data = data }));
		Loop.Step();
	}

	/// <summary>Steps the frame loop until the server has received a request with that id n times.</summary>
	protected bool Sent(string id, int n = 1)
	{
		return Loop.RunUntil(() => server.ReceivedOf(id).Count >= n, 5);
	}

	/// <summary>As the lobby or a table opens a dialog: through DialogService, then one frame.</summary>
	protected static T Shown<T>(AbstractDialogData d) where T : UnityEngine.Object
	{
		DialogService.Instance.ShowDialog(d);
		Loop.Step();
		return Find<T>();
	}

	protected static string NotifyText()
	{
		DialogNotifyPrefab notify = Find<DialogNotifyPrefab>();
		return notify == null ? null : notify.textContent.text;
	}

	protected static string ToastText()
	{
		ToastView toast = Find<ToastView>();
		return toast == null ? null : toast.textContent.text;
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
