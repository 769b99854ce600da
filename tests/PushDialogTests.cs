/*
 * Checks how the client answers server pushes and how its common dialogs behave. Each test feeds
 * messages through Receive and advances frames with Loop.Step, Loop.Run or Loop.RunUntil. It then
 * gets the spawned prefab with Find or Shown, presses buttons through Click, and asserts on texts,
 * on AudioSource.log, on Application.openedURLs and on what the test server received. Tests that
 * read the sound or URL lists clear them first, so only entries caused by their own steps count.
 * The last test serves replies from a local HTTP listener to check the API helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The server's pushes and the common dialogs.
public class PushDialogTests : TestGame
{
	/// <summary>
	/// Presses the button and then runs one frame, so work deferred to the frame end, such as
	/// Object.Destroy on the closed dialog, has happened before the next assertion.
	/// </summary>
	static void Click(Button button)
	{
		button.Click();
		Loop.Step();
	}

	/// <summary>
	/// Pushes SC_SHOW_CONFIRM with a fixed prefix plus the type as content, so a test can tell
	/// which push a dialog came from, and returns the confirm dialog it opened; link stays null
	/// unless given.
	/// </summary>
	static DialogConfirmPrefab Confirm(int type, string link = null)
	{
		Receive("SC_SHOW_CONFIRM", new { type = type, content = "Nội dung " + type, link = link });
		return Find<DialogConfirmPrefab>();
	}

	[Fact]
	public void NoticesAndConfirmsFromTheServer()
	{
		LogIn("dana");
		// Cleared after login so the Single and Empty checks below see only the links these
		// dialogs open.
		Application.openedURLs.Clear();
		Receive("SC_SHOW_NOTIFY", new { type = 0, content = "Bảo trì lúc 23h" });
		DialogNotifyPrefab notify = Find<DialogNotifyPrefab>();
		Assert.Equal("Bảo trì lúc 23h", notify.textContent.text);
		Click(notify.buttonOk);
		// Closed dialogs are checked with == rather than Assert.Null: the C# reference survives
		// Destroy, but Unity's overloaded == makes a destroyed object compare equal to null.
		Assert.True(notify == null);
		Receive("SC_SHOW_NOTIFY", new { type = 1, content = "Khác" });
		Assert.Null(Find<DialogNotifyPrefab>());

		DialogConfirmPrefab confirm = Confirm(0);
		Assert.Equal("Nội dung 0", confirm.textContent.text);
		Click(confirm.buttonOk);
		Assert.True(confirm == null);

		// Type 2 carries a link: Cancel closes the dialog without opening it, while OK opens
		// exactly that link.
		confirm = Confirm(2, "http://127.0.0.1/khuyen-mai");
		Click(confirm.buttonCancel);
		Assert.True(confirm == null);
		Assert.Empty(Application.openedURLs);
		Click(Confirm(2, "http://127.0.0.1/khuyen-mai").buttonOk);
		Assert.Equal("http://127.0.0.1/khuyen-mai", Application.openedURLs.Single());

		// Type 1: Cancel opens nothing, while OK closes the confirm and opens the feature dialog
		// without any URL, so the list still holds only the type-2 link.
		Click(Confirm(1).buttonCancel);
		Assert.Null(Find<DialogFeaturePrefab>());
		Click(Confirm(1).buttonOk);
		Assert.Null(Find<DialogConfirmPrefab>());
		// The card top-up (tab 3) of the account dialog; only its opening is checked here.
		Assert.NotNull(Find<DialogFeaturePrefab>());
		Assert.Single(Application.openedURLs);

		// DialogConfirm hands its callback 1 for OK and 0 for Cancel; the list records both
		// answers in click order.
		List<int?> got = new List<int?>();
		Click(Shown<DialogConfirmPrefab>(new DialogConfirm("Chắc chưa?", a => got.Add(a))).buttonOk);
		Click(Shown<DialogConfirmPrefab>(new DialogConfirm("Chắc chưa?", a => got.Add(a))).buttonCancel);
		Assert.Equal(new int?[] { 1, 0 }, got);
	}

	[Fact]
	public void PlayerStatePushesAreKept()
	{
		GameManager gm = LogIn("eve");
		// The server's own pushes after login (SC_UNREAD, then SC_VIDEO_REWARD) come first.
		Assert.True(Loop.RunUntil(() => gm.sCVideoReward != null));
		// The coin and experience pushes land on gm.me. The boxed comparison uses 300L, 2000L and
		// 0.15f because exp and needExp are long and progress is float, and object equality fails
		// across numeric types.
		Receive("SC_UPDATE_COIN", new { coin = 1234 });
		Receive("SC_UPDATE_EXP", new { exp = 300, needExp = 2000, progress = 0.15f });
		Assert.Equal(1234, gm.me.coin);
		Assert.Equal(new object[] { 300L, 2000L, 0.15f }, new object[] { gm.me.exp, gm.me.needExp, gm.me.progressLevel });

		// The level-1 push opens no level-up dialog and the level-3 push opens one and sets level
		// 3. The later level-2 push sets level 2 without a dialog.
		Receive("SC_UPDATE_LEVEL", new { level = 1, coin = 0 });
		Assert.Null(Find<LevelUpPrefab>());
		Receive("SC_UPDATE_LEVEL", new { level = 3, coin = 2000 });
		Assert.Equal(3, gm.me.level);
		Click(Find<LevelUpPrefab>().buttonClose);
		Receive("SC_UPDATE_LEVEL", new { level = 2, coin = 0 });
		Assert.Null(Find<LevelUpPrefab>());
		Assert.Equal(2, gm.me.level);

		// The jackpot push opens a reward dialog whose coin is grouped with dots, so 1500000 shows
		// as 1.500.000.
		Receive("SC_EXPLOSIVE_JACKPOT", new { jackpotId = new { gameId = 6, bet = 100 }, coin = 1500000 });
		Assert.Equal("1.500.000", Find<RewardPrefab>().textCoin.text);

		// Expiries arrive as durations in milliseconds and are kept as absolute times. Each stored
		// time must therefore lie between the clock read before and after the pushes plus its
		// duration, e.g. [before + 60000, after + 60000].
		long before = AppUtils.CurrentTimeMiliseconds();
		Receive("SC_FREE_COIN_IN", new { expired = 60000, coin = 500 });
		Receive("SC_VIDEO_REWARD", new { expired = 30000, coin = 1000, state = 1 });
		long after = AppUtils.CurrentTimeMiliseconds();
		Assert.InRange(gm.sCFreeCoinIn.timeExpired, before + 60000, after + 60000);
		Assert.InRange(gm.sCVideoReward.timeExpired, before + 30000, after + 30000);
		Assert.Equal(1, gm.sCVideoReward.state);

		// Free spins are kept per game id. The second push for game 6 replaces the first (2
		// becomes 5), game 4 gets its own entry, and the dictionary ends with two entries.
		Receive("SC_FREE_SPIN", new { gameId = 6, freeSpin = 2 });
		Receive("SC_FREE_SPIN", new { gameId = 4, freeSpin = 1 });
		Receive("SC_FREE_SPIN", new { gameId = 6, freeSpin = 5 });
		Assert.Equal(new[] { 5, 1 }, new[] { 6, 4 }.Select(id => gm.sCFreeSpinDic[id].freeSpin));
		Assert.Equal(2, gm.sCFreeSpinDic.Count);

		Receive("SC_UNREAD", new { unread = 4 });
		Assert.Equal(4, gm.sCUnread.unread);
		// SC_LIST_EVENT: see the events dialog test.
	}

	[Fact]
	public void DialogsWaitTheirTurnAndToastsCloseThemselves()
	{
		AudioSource.log.Clear();
		DialogService service = DialogService.Instance;
		service.ShowDialog(new LevelUp("Level: 2", 100));
		service.ShowDialog(new BonusGame(3, null));
		service.ShowDialog(new DialogEvent());
		service.ShowDialog(new DialogConfirm("Tiếp tục?"));
		// After one frame the level-up and the confirm are both up, while the bonus game and the
		// events dialog wait. Closing the level-up brings the bonus game, and closing that brings
		// the events dialog.
		Loop.Step();
		Assert.NotNull(Find<DialogConfirmPrefab>());
		Assert.Null(Find<BonusGamePrefab>());
		Assert.Equal(new[] { "PlayOneShot:UP_LEVEL", "PlayOneShot:POPUP" }, AudioSource.log);

		Click(Find<LevelUpPrefab>().buttonClose);
		Assert.Null(Find<LevelUpPrefab>());
		Click(Find<BonusGamePrefab>().buttonClose);
		// The events dialog opens last, with its sound.
		Assert.NotNull(Find<DialogEventPrefab>());
		// GET_COIN_1 comes from closing the level-up, as in the next test, and the last POPUP from
		// the events dialog; the bonus game's opening adds no entry.
		Assert.Equal(new[] { "UP_LEVEL", "POPUP", "GET_COIN_1", "POPUP" }.Select(s => "PlayOneShot:" + s), AudioSource.log);

		ToastView toast = Shown<ToastView>(new Toast("Đã gửi"));
		Loop.Run(0.5f);
		// A second toast on the live one gets its whole time.
		Assert.Same(toast, Shown<ToastView>(new Toast("Đã lưu")));
		Assert.Equal("Đã lưu", toast.textContent.text);
		// Counted from the second toast, it is still alive 0.9 s later and gone after 1.1 s. Its
		// life restarted at the second call and ends between those two marks.
		Loop.Run(0.9f);
		Assert.False(toast == null);
		Loop.Run(0.2f);
		Assert.True(toast == null);
	}

	[Fact]
	public void LevelUpRewardAndBonusGameDialogs()
	{
		AudioSource.log.Clear();
		// Titles are upper-cased and coins dot-grouped: "Level: 7" becomes "LEVEL: 7" and 25000
		// becomes 25.000.
		LevelUpPrefab levelUp = Shown<LevelUpPrefab>(new LevelUp("Level: 7", 25000));
		Assert.Equal(new[] { "LEVEL: 7", "25.000" }, new[] { levelUp.textContent.text, levelUp.textCoin.text });
		Click(levelUp.buttonClose);
		Assert.True(levelUp == null);
		RewardPrefab reward = Shown<RewardPrefab>(new RewardData("Quà của bạn", 1234567));
		Assert.Equal(new[] { "QUÀ CỦA BẠN", "1.234.567" }, new[] { reward.textContent.text, reward.textCoin.text });
		Click(reward.buttonClose);
		Assert.True(reward == null);
		Assert.Equal(new[] { "UP_LEVEL", "GET_COIN_1", "GET_REWARD", "GET_COIN_1" }.Select(s => "PlayOneShot:" + s), AudioSource.log);

		List<int?> got = new List<int?>();
		// The bonus text embeds the count 5. OK answers 1, and the close button, pressed on a
		// second dialog, answers 0.
		BonusGamePrefab bonus = Shown<BonusGamePrefab>(new BonusGame(5, a => got.Add(a)));
		Assert.Equal("BẠN ĐƯỢC CHƠI MIỄN PHÍ 5 LƯỢT GAME BONUS", bonus.textContent.text);
		Click(bonus.buttonOk);
		Assert.True(bonus == null);
		Click(Shown<BonusGamePrefab>(new BonusGame(5, a => got.Add(a))).buttonClose);
		Assert.Null(Find<BonusGamePrefab>());
		Assert.Equal(new int?[] { 1, 0 }, got);
	}

	[Fact]
	public void SettingsSwitchesVoteAboutAndLogout()
	{
		GameManager gm = LogIn("finn");
		AudioSource.log.Clear();
		Application.openedURLs.Clear();
		DialogSettingPrefab setting = Shown<DialogSettingPrefab>(new DialogSetting());
		// Reads the sprite name on a button's Image, which is how the switches and stars show
		// their state.
		Func<Button, string> sprite = b => b.GetComponent<Image>().sprite.name;

		// The first music press turns music off in both AppUtils and gm.settingInfo, swaps the
		// sprite and stops the audio source, logged as "Stop:" with no clip. The second press
		// plays MUSIC again.
		Click(setting.buttonMusic);
		Assert.Equal(new object[] { false, false, "toggleOff", "Stop:" }, new object[] { AppUtils.IsOnMusic(), gm.settingInfo.music, sprite(setting.buttonMusic), AudioSource.log.Last() });
		Click(setting.buttonMusic);
		Assert.Equal(new object[] { true, "toggleOn", "Play:MUSIC" }, new object[] { AppUtils.IsOnMusic(), sprite(setting.buttonMusic), AudioSource.log.Last() });
		Click(setting.buttonSound);
		Click(setting.buttonNotification);
		Assert.Equal(new object[] { false, false, "toggleOff", "toggleOff" }, new object[] { AppUtils.IsOnSound(), AppUtils.IsOnNotification(), sprite(setting.buttonSound), sprite(setting.buttonNotification) });
		// Each of the four switch presses sends a full settings snapshot. The sent music flags
		// therefore read off, on, on, on and the sound flags on, on, off, off, and the last
		// snapshot also carries notification off.
		Assert.True(Sent("CS_UPDATE_SETTING", 4));
		var sent = server.ReceivedOf("CS_UPDATE_SETTING").Select(r => r["data"]["settingInfo"]).ToList();
		Assert.Equal(new[] { false, true, true, true }, sent.Select(s => (bool)s["music"]));
		Assert.Equal(new[] { true, true, false, false }, sent.Select(s => (bool)s["sound"]));
		Assert.False((bool)sent[3]["notification"]);

		// Star 3 lights stars 1 to 3, stores 3 as the vote and sends a fifth update whose rate is
		// 3.
		Click(setting.buttonStar3);
		Button[] stars = { setting.buttonStar1, setting.buttonStar2, setting.buttonStar3, setting.buttonStar4, setting.buttonStar5 };
		Assert.Equal(new[] { "starEnable", "starEnable", "starEnable", "starDisable", "starDisable" }, stars.Select(sprite));
		Assert.Equal(3, AppUtils.GetVoteStar());
		Assert.True(Sent("CS_UPDATE_SETTING", 5));
		Assert.Equal(3, (int)server.ReceivedOf("CS_UPDATE_SETTING")[4]["data"]["settingInfo"]["rate"]);
		// Opened again, it shows the vote without sending it: the next update is the music switch.
		Click(setting.buttonClose);
		setting = Shown<DialogSettingPrefab>(new DialogSetting());
		stars = new[] { setting.buttonStar1, setting.buttonStar2, setting.buttonStar3, setting.buttonStar4, setting.buttonStar5 };
		Assert.Equal(new[] { "starEnable", "starEnable", "starEnable", "starDisable", "starDisable" }, stars.Select(sprite));
		Click(setting.buttonMusic);
		Assert.True(Sent("CS_UPDATE_SETTING", 6));
		Assert.False((bool)server.ReceivedOf("CS_UPDATE_SETTING")[5]["data"]["settingInfo"]["music"]);

		Click(setting.buttonAboutUs);
		Assert.Equal(gm.appConfig.aboutUrl, Application.openedURLs.Single());

		// Logout asks first. OK closes the settings, sends CS_LOGOUT, clears the access token and
		// moves to the login scene, and a fresh Launch afterwards also starts there.
		Click(setting.buttonLogout);
		Assert.Equal("Bạn chắc chắn muốn đăng xuất?", Find<DialogConfirmPrefab>().textContent.text);
		Click(Find<DialogConfirmPrefab>().buttonOk);
		Assert.True(setting == null);
		Assert.True(Sent("CS_LOGOUT"));
		Assert.Null(AppUtils.GetAccessToken());
		Assert.Equal(EScene.Login, gm.currentScene);
		Assert.Equal(EScene.Login, Launch().currentScene);
	}

	[Fact]
	public void GameMenuOpensTheRulesOrTheSettings()
	{
		GameManager gm = Launch();
		Application.openedURLs.Clear();
		TableInfo table = new TableInfo { gameId = (int)GameId.ROULETTE, tableId = 1 };
		// The menu's dialog is placed at the given point, with the Vector2 becoming a local
		// position whose z is 0.
		GameMenuPrefab menu = Shown<GameMenuPrefab>(new GameMenu(table, new Vector2(640, 200)));
		Assert.Equal(new Vector3(640, 200, 0), menu.dialog.transform.localPosition);
		// Info closes the menu and opens the rule URL with "3" appended for this roulette table.
		Click(menu.buttonInfo);
		Assert.True(menu == null);
		Assert.Equal(gm.appConfig.ruleUrl + "3", Application.openedURLs.Single());

		menu = Shown<GameMenuPrefab>(new GameMenu(table, new Vector2(640, 200)));
		Click(menu.buttonSetting);
		Assert.True(menu == null);
		Assert.NotNull(Find<DialogSettingPrefab>());
	}

	[Fact]
	public void GuideHasATabPerGameWithItsGameOn()
	{
		DialogGuildPrefab guide = Shown<DialogGuildPrefab>(new DialogGuild(GameId.ROULETTE));
		Loop.Step();
		// There is one tab per GameId name, in enum order. Only the tab for the game passed in is
		// on, and every toggle belongs to the tabContainer group, which keeps one tab on at a
		// time.
		GuildTab[] tabs = guide.tabContainer.GetComponentsInChildren<GuildTab>();
		Assert.Equal(Enum.GetNames(typeof(GameId)), tabs.Select(t => t.name));
		Assert.Equal(new[] { "ROULETTE" }, tabs.Where(t => t.toggle.isOn).Select(t => t.name));
		Assert.All(tabs, t => Assert.Same(guide.tabContainer, t.toggle.group));
		Click(guide.buttonClose);
		Assert.True(guide == null);
	}

	[Fact]
	public void EventsOpenTheirLinkOrTheCardTopUp()
	{
		GameManager gm = LogIn("hana");
		Application.openedURLs.Clear();
		Receive("SC_LIST_EVENT", new { eventInfos = new object[] {
			new { eventId = 1, title = "Nạp thẻ x2", content = "Hôm nay", action = 1 },
			new { eventId = 2, title = "Fanpage", content = "Theo dõi", url = "http://127.0.0.1/fanpage", action = 0 } } });
		Assert.Equal(2, gm.eventInfos.Length);
		DialogEventPrefab dialog = Shown<DialogEventPrefab>(new DialogEvent());
		ItemEventPrefab[] items = dialog.listEvent.GetComponentsInChildren<ItemEventPrefab>();
		Assert.Equal(new[] { "Nạp thẻ x2", "Fanpage" }, items.Select(i => i.textTitle.text));
		Assert.Equal(new[] { "Hôm nay", "Theo dõi" }, items.Select(i => i.textContent.text));

		// An action-0 item opens its url and leaves the dialog open; an action-1 item closes the
		// dialog and opens the feature dialog.
		Click(items[1].button);
		Assert.Equal("http://127.0.0.1/fanpage", Application.openedURLs.Single());
		Assert.False(dialog == null);
		Click(items[0].button);
		Assert.True(dialog == null);
		// The card top-up (tab 3) of the account dialog; only its opening is checked here.
		Assert.NotNull(Find<DialogFeaturePrefab>());
	}

	[Fact]
	public void ChangeServerAnswersOkOrCancel()
	{
		List<int?> got = new List<int?>();
		DialogChangeServerPrefab dialog = Shown<DialogChangeServerPrefab>(new DialogChangeServer(a => got.Add(a)));
		Click(dialog.buttonOk);
		Assert.True(dialog == null);
		dialog = Shown<DialogChangeServerPrefab>(new DialogChangeServer(a => got.Add(a)));
		Click(dialog.buttonCancel);
		Assert.True(dialog == null);
		Assert.Equal(new int?[] { 1, 0 }, got);
	}

	[Fact]
	public void ApiShowsTheReplyAndHandsItOn()
	{
		// Binding port 0 lets the OS pick a free port, and the listener is stopped at once so
		// HttpListener can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		using HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		List<string> asked = new List<string>();
		// For each request the server logs the method, the name query value and the body. It
		// answers GET with status 0, a msg and coin 5, PUT with HTML that is not JSON, and any
		// other method with status 1 and no msg.
		Task.Run(async () => {
			while (http.IsListening) {
				HttpListenerContext c = await http.GetContextAsync();
				lock (asked) asked.Add(c.Request.HttpMethod + " " + c.Request.QueryString["name"] + " " + new StreamReader(c.Request.InputStream).ReadToEnd());
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(c.Request.HttpMethod == "GET" ? "{\"status\":0,\"msg\":\"Đã nhận\",\"coin\":5}" : c.Request.HttpMethod == "PUT" ? "<html></html>" : "{\"status\":1}"));
				c.Response.Close();
			}
		});

		Dictionary<string, object> got = null;
		// The GET puts its parameters in the query, and the name reaches the server whole,
		// ampersand included. The GET has no body, which leaves a trailing space in the logged
		// line.
		API.Get(url + "api?", new Dictionary<string, object> { { "name", "Đào & Co" }, { "page", 2 } }, r => got = r);
		Assert.NotNull(Find<LoadingPrefab>());
		Assert.True(Loop.RunUntil(() => got != null));
		Assert.Equal("GET Đào & Co ", asked[0]);
		Assert.Equal(5L, got["coin"]);
		// The reply's msg is shown as a notice, and the callback gets the parsed object with its
		// number as a long.
		Assert.Equal("Đã nhận", NotifyText());
		Loop.Step();
		Assert.Null(Find<LoadingPrefab>());

		got = null;
		// A POST carries the parameters as a form body, so the logged name is empty and the body
		// is code=WELCOME.
		API.Request(url + "form", HTTPMethods.Post, new Dictionary<string, object> { { "code", "WELCOME" } }, r => got = r);
		Assert.NotNull(Find<LoadingPrefab>());
		Assert.True(Loop.RunUntil(() => got != null));
		Assert.Equal("POST  code=WELCOME", asked[1]);
		// A reply with status 1 and no msg still reaches the callback, and the fixed error text is
		// shown instead.
		Assert.Equal(1L, got["status"]);
		Assert.Equal("Gặp lỗi trong quá trình gửi dữ liệu. Xin vui lòng thử lại sau", NotifyText());
		Loop.Step();
		Assert.Null(Find<LoadingPrefab>());

		// A body that is not a JSON object, then no server at all: the fallback text, an empty reply.
		foreach (HTTPMethods method in new[] { HTTPMethods.Put, HTTPMethods.Get }) {
			// The listener is stopped only before the GET round, so PUT gets the HTML body and GET
			// finds no server. Both yield an empty dictionary and the error text.
			if (method == HTTPMethods.Get) http.Stop();
			got = null;
			API.Request(url + "form", method, null, r => got = r);
			Assert.True(Loop.RunUntil(() => got != null));
			Assert.Empty(got);
			Assert.Equal("Gặp lỗi trong quá trình gửi dữ liệu. Xin vui lòng thử lại sau", NotifyText());
			Loop.Step();
			Assert.Null(Find<LoadingPrefab>());
		}
	}
}
