using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The socket to the game server, at GAME_SERVER=host:port (default 127.0.0.1:7000): one JSON object a
/// line both ways, {"id":"CS_LOGIN","data":{...}}. Lines are read on a background thread and handled in
/// Update on the frame loop. Every connection starts with CS_INIT_SESSION; after a drop it retries every
/// second.
/// </summary>
public class ConnectionManager : Singleton<ConnectionManager>
{
	private static string TAG = typeof(ConnectionManager).Name;
	private const float RETRY_SECONDS = 1f;

	public static bool SocketDisconnected = true;

	// Message classes by id, and the live handler methods by the id they listen to: matched by name,
	// never by parameter type.
	private static Dictionary<string, Type> messageTypes;
	private static readonly Dictionary<string, List<KeyValuePair<MonoBehaviour, MethodInfo>>> handlers =
		new Dictionary<string, List<KeyValuePair<MonoBehaviour, MethodInfo>>>();

	private volatile TcpClient client;
	private StreamWriter writer;
	// Lines from the reader thread; null marks a dropped connection.
	private readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();
	private float retryAt = -1;

	public bool Connect()
	{
		Close();
		string address = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (string.IsNullOrEmpty(address)) {
			address = "127.0.0.1:7000";
		}
		try {
			int colon = address.LastIndexOf(':');
			TcpClient c = new TcpClient();
			c.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
			writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
			client = c;
			new Thread(() => Read(c)) { IsBackground = true }.Start();
			SocketDisconnected = false;
			retryAt = -1;
		} catch (Exception e) {
			AppUtils.Log(TAG, "Cannot connect to " + address + ": " + e.Message);
			Dropped();
			return false;
		}
		CSInitSession csInitSession = new CSInitSession();
		csInitSession.sessionId = Singleton<GameManager>.Instance.sessionId;
		Send(csInitSession);
		return true;
	}

	private void Read(TcpClient c)
	{
		try {
			StreamReader reader = new StreamReader(c.GetStream());
			string line;
			while ((line = reader.ReadLine()) != null) {
				OnReceived(line);
			}
		} catch (Exception) {
		}
		if (c == client) {
			received.Enqueue(null);
		}
	}

	/// <summary>
	/// Queues one line from the server, to be handled on the frame loop.
	/// </summary>
	public void OnReceived(string line)
	{
		received.Enqueue(line);
	}

	void Update()
	{
		// Only the lines already queued: a reply to a request sent while handling them waits for the
		// next frame, when the object that sent it has started and listens.
		string line;
		for (int n = received.Count; n > 0 && received.TryDequeue(out line); n--) {
			if (line == null) {
				AppUtils.Log(TAG, "Disconnected");
				Dropped();
			} else {
				Handle(line);
			}
		}
		if (retryAt >= 0 && Time.time >= retryAt) {
			Connect();
		}
	}

	private void Handle(string line)
	{
		MessageIn message;
		string id;
		try {
			JObject json = JObject.Parse(line);
			id = (string)json["id"];
			Type type;
			if (!MessageTypes().TryGetValue(id, out type)) {
				AppUtils.Log(TAG, "Unknown message " + id);
				return;
			}
			message = (MessageIn)(json["data"] ?? new JObject()).ToObject(type);
		} catch (Exception e) {
			AppUtils.Error(e);
			return;
		}
		try {
			message.Execute();
		} catch (Exception e) {
			AppUtils.Error(e);
		}
		List<KeyValuePair<MonoBehaviour, MethodInfo>> list;
		if (!handlers.TryGetValue(id, out list)) {
			return;
		}
		foreach (KeyValuePair<MonoBehaviour, MethodInfo> handler in list.ToArray()) {
			if (handler.Key == null) {
				list.Remove(handler);
				continue;
			}
			try {
				handler.Value.Invoke(handler.Key, new object[] { message });
			} catch (TargetInvocationException e) {
				AppUtils.Error(e.InnerException);
			} catch (Exception e) {
				AppUtils.Error(e);
			}
		}
	}

	private static Dictionary<string, Type> MessageTypes()
	{
		if (messageTypes == null) {
			messageTypes = new Dictionary<string, Type>();
			foreach (Type type in typeof(MessageIn).Assembly.GetTypes()) {
				MessageAttribute attribute = (MessageAttribute)Attribute.GetCustomAttribute(type, typeof(MessageAttribute), false);
				if (attribute != null && typeof(MessageIn).IsAssignableFrom(type)) {
					messageTypes[attribute.name] = type;
				}
			}
		}
		return messageTypes;
	}

	/// <summary>
	/// Registers every [Message] method of the object, inherited ones too.
	/// </summary>
	public static void Register(MonoBehaviour target)
	{
		foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			MessageAttribute attribute = method.GetCustomAttribute<MessageAttribute>();
			if (attribute == null) {
				continue;
			}
			List<KeyValuePair<MonoBehaviour, MethodInfo>> list;
			if (!handlers.TryGetValue(attribute.name, out list)) {
				handlers[attribute.name] = list = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
			}
			KeyValuePair<MonoBehaviour, MethodInfo> handler = new KeyValuePair<MonoBehaviour, MethodInfo>(target, method);
			if (!list.Contains(handler)) {
				list.Add(handler);
			}
		}
	}

	public static void Unregister(MonoBehaviour target)
	{
		foreach (List<KeyValuePair<MonoBehaviour, MethodInfo>> list in handlers.Values) {
			list.RemoveAll(handler => ReferenceEquals(handler.Key, target));
		}
	}

	public void Send(MessageOut message)
	{
		string id = ((MessageAttribute)Attribute.GetCustomAttribute(message.GetType(), typeof(MessageAttribute), false)).name;
		if (writer == null) {
			AppUtils.Log(TAG, "Not connected, dropped " + id);
			return;
		}
		try {
			writer.WriteLine(JsonConvert.SerializeObject(new { id = id, data = message }));
		} catch (Exception e) {
			AppUtils.Error(e);
			Dropped();
		}
	}

	private void Dropped()
	{
		Close();
		SocketDisconnected = true;
		retryAt = Time.time + RETRY_SECONDS;
	}

	private void Close()
	{
		TcpClient c = client;
		client = null;
		writer = null;
		if (c != null) {
			c.Close();
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		retryAt = -1;
		Close();
		SocketDisconnected = true;
	}
}
