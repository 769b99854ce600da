/*
 * Checks the lobby chat panel against live messages from a second TCP client, the emoji picker
 * that sends one emoji to a table, and the emoji bubble that loads an image and hides itself.
 * OtherClient logs in as another player on the same server, so its chats reach the panel the way
 * another player's would. Sends are checked through the server's record of requests, and the UI is
 * checked after waiting on the game loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The lobby chat, the emoji picker and the emoji bubble.
public class ChatTests : TestGame
{
	// Another player's connection, in the wire format: one {"id","data"} a line.
	sealed class OtherClient : IDisposable
	{
		readonly TcpClient client;
		readonly StreamReader reader;
		readonly StreamWriter writer;

		/// <summary>
		/// Connects, opens a session and logs in, then blocks until the login reply; the 5000 ms
		/// receive timeout makes a read that never gets an answer fail instead of hang.
		/// </summary>
		public OtherClient(int port, string name)
		{
			client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 };
			reader = new StreamReader(client.GetStream());
			// AutoFlush puts each message on the wire at once, and NewLine "\n" keeps one message
			// to a line.
			writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
			Send("CS_INIT_SESSION", new { });
			Send("CS_LOGIN", new { username = name, password = "secret" });
			WaitFor("SC_LOGIN");
		}

		void Send(string id, object data) { writer.WriteLine(JsonConvert.SerializeObject(new { id = id, data = data })); }

		/// <summary>
		/// Reads and drops lines until one carries the given id, so any other messages in between
		/// are skipped.
		/// </summary>
		void WaitFor(string id) { while ((string)JObject.Parse(reader.ReadLine())["id"] != id) { } }

		public void Chat(int msgType, string text)
		{
			// Waits for the chat reply so the message is on the server before the caller goes on.
			Send("CS_CHAT2", new { chatInfo = new { msgType = msgType, chatType = 1, text = text } });
			WaitFor("SC_CHAT2");
		}

		public void Dispose() { client.Dispose(); }
	}

	static Text[] Rows(ChatPrefab chat)
	{
		return chat.listChat.GetComponentsInChildren<ChatItemPrefab>().Select(x => x.textContent).ToArray();
	}

	[Fact]
	public void LobbyChatListsSendsAndReceives()
	{
		using OtherClient bob = new OtherClient(server.Port, "bob"); // userId 1001
		bob.Chat(1, "Xin chao");
		bob.Chat(2, "Bao tri luc 22h");
		LogIn("ann"); // userId 1002

		// The Home scene's chat panel.
		ChatPrefab chat = Object.Instantiate(Resources.Load<GameObject>("Prefabs/View/Chat/ChatPrefab")).GetComponent<ChatPrefab>();
		Assert.True(Loop.RunUntil(() => Rows(chat).Length == 2));
		// The panel asks for chatType 1, the same type OtherClient posts with.
		Assert.Equal(1, (int)server.ReceivedOf("CS_GET_LIST_CHAT")[0]["data"]["chatType"]);
		Text[] rows = Rows(chat);
		// A msgType 1 message shows the colored sender name before white text; msgType 2 shows
		// centered green text with no name.
		Assert.Equal("<color=#FFA07AFF>bob:</color> <color=#FFFFFFFF>Xin chao</color>", rows[0].text);
		Assert.Equal("<color=#00FF00FF>Bao tri luc 22h</color>", rows[1].text);
		Assert.Equal(TextAnchor.MiddleCenter, rows[1].alignment);

		chat.inputChat.text = "Xin chào #1!";
		chat.buttonSendChat.Click();
		// Three in all, because bob's two chats come first in the same server record, which puts
		// ann's at index 2.
		Assert.True(Sent("CS_CHAT2", 3));
		JToken sent = server.ReceivedOf("CS_CHAT2")[2]["data"]["chatInfo"];
		// The input is cleaned before sending: "Xin chào #1!" goes out as "Xin chao 1!", with the
		// accent dropped and '#' removed, and the input is cleared.
		Assert.Equal(("Xin chao 1!", 1, 1), ((string)sent["text"], (int)sent["msgType"], (int)sent["chatType"]));
		Assert.Equal("", chat.inputChat.text);
		Assert.True(Loop.RunUntil(() => Rows(chat).Length == 3));
		Assert.Equal("<color=#FF69B4FF>ann:</color> <color=#FFFFFFFF>Xin chao 1!</color>", Rows(chat)[2].text);

		// Nothing left to send: empty, or emptied by the cleanup.
		foreach (string text in new[] { "", "@#$" }) {
			chat.inputChat.text = text;
			chat.buttonSendChat.Click();
		}
		// Runs for a while so that any stray send would show in the count.
		Loop.Run(0.3f);
		Assert.Equal(3, server.ReceivedOf("CS_CHAT2").Count);

		bob.Chat(1, "Chao ann");
		Assert.True(Loop.RunUntil(() => Rows(chat).Length == 4));
		Assert.Equal("<color=#FFA07AFF>bob:</color> <color=#FFFFFFFF>Chao ann</color>", Rows(chat)[3].text);

		// An error reply shows its msg as a notice and adds no row.
		Receive("SC_CHAT2", new { status = 1, msg = "Tin nhắn không được để trống" });
		Assert.Equal("Tin nhắn không được để trống", NotifyText());
		Assert.Equal(4, Rows(chat).Length);
	}

	[Fact]
	public void EmojiPickerSendsThePickToTheTable()
	{
		LogIn("dan");
		TableInfo table = new TableInfo { gameId = (int)GameId.BACCARAT, tableId = 1 };
		StringWriter log = new StringWriter();
		// Console output is captured so the test can check that image loads finishing after the
		// picker closed log nothing.
		TextWriter console = Console.Out;
		Console.SetOut(log);
		DialogService.Instance.ShowDialog(new EmojiView(table, new Vector2(440, 70)));
		EmojiViewPrefab view = Find<EmojiViewPrefab>();
		Loop.Step();
		// The grid sits at the position passed to EmojiView.
		Assert.Equal(new Vector3(440, 70, 0), view.gridView.transform.localPosition);
		Emoji[] items = view.list.GetComponentsInChildren<Emoji>();
		Assert.Equal(30, items.Length);

		// Item index 6 sends "7.png", one above the index, with chatType 0 and msgType 0, plus the
		// table's gameId (BACCARAT is 2) and tableId.
		items[6].GetComponent<Button>().Click();
		Assert.True(Sent("CS_CHAT2"));
		JToken data = server.ReceivedOf("CS_CHAT2")[0]["data"];
		Assert.Equal(("7.png", 0, 0), ((string)data["chatInfo"]["emoji"], (int)data["chatInfo"]["chatType"], (int)data["chatInfo"]["msgType"]));
		Assert.Equal((2, 1), ((int)data["tableInfo"]["gameId"], (int)data["tableInfo"]["tableId"]));
		Loop.Step();
		// The picker closes itself within one step of the pick.
		Assert.True(view == null);
		// The images that come after the picker closed are dropped without a word.
		Assert.True(Loop.RunUntil(() => Loop.downloads == 0));
		Console.SetOut(console);
		Assert.DoesNotContain("Cannot load image", log.ToString());
	}

	[Fact]
	public void EmojiBubbleDownloadsPunchesAndHides()
	{
		LogIn("eve");
		Emoji emoji = Object.Instantiate(Resources.Load<GameObject>("Prefabs/View/Emoji/Emoji")).GetComponent<Emoji>();
		RawImage image = emoji.GetComponent<RawImage>();
		Texture blank = image.texture;
		AudioSource.log.Clear();

		// A null emoji keeps the blank texture but still plays the message sound.
		emoji.ShowAndEffect(null);
		Loop.Run(0.5f);
		Assert.Same(blank, image.texture);
		Assert.Equal(new[] { "PlayOneShot:HAVE_MSG" }, AudioSource.log);

		// No sprite is bundled: the 1x1 image comes from the emoji URL.
		emoji.ShowAndEffect("3.png");
		Assert.True(Loop.RunUntil(() => image.texture != blank));
		Assert.Equal(1, image.texture.width);
		Assert.True(emoji.gameObject.activeSelf);
		// The bubble hides itself within 3.1 seconds, and each call played the sound once, two
		// plays in all.
		Loop.Run(3.1f);
		Assert.False(emoji.gameObject.activeSelf);
		Assert.Equal(2, AudioSource.log.Count(x => x == "PlayOneShot:HAVE_MSG"));
	}
}
