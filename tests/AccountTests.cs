using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The account dialogs, opened as the lobby would, against the server stand-in.
public class AccountTests : TestGame
{
	/// <summary>
	/// Opens the feature dialog at the given tab index and returns the first T under its tab area,
	/// which is the view that tab put there.
	/// </summary>
	static T OpenTab<T>(int tab) where T : TabViewBase
	{
		return Shown<DialogFeaturePrefab>(new DialogFeature(tab)).tabViews.GetComponentInChildren<T>();
	}

	/// <summary>
	/// Waits for the notice to read exactly this text and returns whether it did, so the caller can
	/// assert on it; any other text keeps it waiting.
	/// </summary>
	static bool Notified(string text)
	{
		return Loop.RunUntil(() => NotifyText() == text, 5);
	}

	/// <summary>
	/// Steps once after clicking OK so the dismissal takes effect before the test goes on.
	/// </summary>
	static void CloseNotice()
	{
		Find<DialogNotifyPrefab>().buttonOk.Click();
		Loop.Step();
	}

	/// <summary>
	/// A tab button counts as selected only when its first child is hidden and its second is shown;
	/// any other mix of the two children counts as not selected.
	/// </summary>
	static bool Selected(Button b)
	{
		return !b.transform.GetChild(0).gameObject.activeSelf && b.transform.GetChild(1).gameObject.activeSelf;
	}

	/// <summary>
	/// The array is reassigned on each poll, so the one returned is the one that matched. If the
	/// count never reaches n the assertion fails the test; with n = 0 it waits for the list to
	/// empty.
	/// </summary>
	static T[] Rows<T>(GameObject list, int n)
	{
		T[] rows = null;
		Assert.True(Loop.RunUntil(() => (rows = list.GetComponentsInChildren<T>()).Length == n, 5));
		return rows;
	}

	// The named fields of each request of that id, e.g. "2 1" for type 2, page 1.
	string[] Asked(string id, params string[] keys)
	{
		return server.ReceivedOf(id).Select(r => string.Join(" ", keys.Select(k => r["data"][k]))).ToArray();
	}

	[Fact]
	public void FeatureTabsShowTheirViewsHistoryOpensItsDialogAndReviewHidesCards()
	{
		GameManager gm = LogIn("tabs");
		DialogFeaturePrefab d = Shown<DialogFeaturePrefab>(new DialogFeature(DialogFeature.TAB_PROFILE));
		// Opening at TAB_PROFILE marks tab button 0, so that constant lands on index 0.
		Assert.True(Selected(d.tabButtons[0]) && !Selected(d.tabButtons[1]));
		Assert.NotNull(d.tabViews.GetComponentInChildren<ProfileView>());

		d.tabButtons[1].Click();
		Loop.Step();
		Assert.True(Selected(d.tabButtons[1]) && !Selected(d.tabButtons[0]));
		// A single child under the tab area means the profile view was replaced, not kept
		// alongside the new one.
		Assert.Equal(1, d.tabViews.transform.childCount);
		Assert.NotNull(d.tabViews.GetComponentInChildren<ChangePassView>());

		// Tab button 4 does not switch views: it opens the history dialog on top, while the
		// selection and the view stay on tab 1.
		d.tabButtons[4].Click();
		Loop.Step();
		Assert.NotNull(Find<DialogHistoryPrefab>());
		Assert.True(Selected(d.tabButtons[1]) && !Selected(d.tabButtons[4]));
		Assert.NotNull(d.tabViews.GetComponentInChildren<ChangePassView>());

		d.tabButtons[3].Click();
		Loop.Step();
		StoreView store = d.tabViews.GetComponentInChildren<StoreView>();
		// With no review flag the store opens on its card view.
		Assert.True(store.CardView.activeSelf && !store.IAPView.activeSelf);

		d.buttonClose.Click();
		Loop.Step();
		// Unity's overloaded == makes a destroyed object equal to null, which Assert.Null would
		// not see, so this checks that closing destroyed the dialog.
		Assert.True(d == null);
		// With waitingReview set, the card tab button is hidden and asking for TAB_CARD_TOP_UP
		// lands on tab 2, showing the in-app purchase view instead.
		gm.appConfig.waitingReview = true;
		d = Shown<DialogFeaturePrefab>(new DialogFeature(DialogFeature.TAB_CARD_TOP_UP));
		Assert.False(d.tabButtons[3].gameObject.activeSelf);
		Assert.True(Selected(d.tabButtons[2]));
		store = d.tabViews.GetComponentInChildren<StoreView>();
		Assert.True(store.IAPView.activeSelf && !store.CardView.activeSelf);
	}

	[Fact]
	public void ProfileShowsTheUserAndRefreshesOnASuccessfulUpdate()
	{
		GameManager gm = LogIn("prof");
		ProfileView p = OpenTab<ProfileView>(DialogFeature.TAB_PROFILE);
		// Coin uses dots as thousands separators, so 50000 reads "50.000"; the email is empty and
		// level 1 shows 1000 exp to go.
		Assert.Equal(new[] { "prof", "prof", gm.me.userId.ToString(), "50.000", "", "1", "1.000 exp để lên level tiếp theo" },
			new[] { p.textUsername, p.textName, p.textID, p.textCoin, p.textEmail, p.textLevel, p.textSumLevel }.Select(t => t.text));
		RawImage flag = p.flag.GetComponent<RawImage>();
		// Avatar and flag images load after the view opens, so the test waits for both textures.
		Assert.True(Loop.RunUntil(() => p.imgAvatar.texture != null && flag.texture != null));

		// A reply with a non-zero status leaves the shown name as it was.
		Receive("SC_UPDATE_INFO", new { status = 1, msg = "Lỗi", actions = new[] { 1 } });
		Assert.Equal("prof", p.textName.text);
		// A status 0 reply carrying detailUserInfo refreshes the open view: 70000 reads "70.000"
		// and needExp 2000 reads "2.000 exp ...".
		Receive("SC_UPDATE_INFO", new { status = 0, actions = new[] { 1 }, detailUserInfo = new {
			userId = gm.me.userId, username = "prof", name = "Neo", coin = 70000, email = "neo@x.vn", level = 2, needExp = 2000, avatar = "2.png", country = "US" } });
		Assert.Equal(new[] { "Neo", "70.000", "neo@x.vn", "2", "2.000 exp để lên level tiếp theo" },
			new[] { p.textName, p.textCoin, p.textEmail, p.textLevel, p.textSumLevel }.Select(t => t.text));
	}

	[Fact]
	public void EditNameAndEmailUpdateMeAndTheProfile()
	{
		GameManager gm = LogIn("edit");
		ProfileView p = OpenTab<ProfileView>(DialogFeature.TAB_PROFILE);
		p.buttonEditName.Click();
		DialogEditNamePrefab name = Find<DialogEditNamePrefab>();
		// The name dialog opens filled with the current name.
		Assert.Equal("edit", name.input.text);
		// An empty name only brings the empty-field notice; the request list at the end shows no
		// request was sent for it.
		name.input.text = "";
		name.buttonOk.Click();
		Assert.True(Notified("Trường không được để trống"));
		CloseNotice();
		name.input.text = "Tèo";
		name.buttonOk.Click();
		Assert.True(Notified("Thành công"));
		// On success both the stored user and the already open profile show the new value, without
		// reopening the tab.
		Assert.Equal("Tèo", gm.me.name);
		Assert.Equal("Tèo", p.textName.text);
		CloseNotice();
		name.buttonClose.Click();

		p.buttonEditEmail.Click();
		DialogEditEmailPrefab email = Find<DialogEditEmailPrefab>();
		email.buttonOk.Click();
		Assert.True(Notified("Trường không được để trống"));
		CloseNotice();
		email.input.text = "teo@x.vn";
		email.buttonOk.Click();
		Assert.True(Notified("Thành công"));
		Assert.Equal("teo@x.vn", gm.me.email);
		Assert.Equal("teo@x.vn", p.textEmail.text);
		// Exactly two update requests went out, one for each successful edit; the empty attempts
		// never reached the server.
		Assert.Equal(new[] { "Tèo ", " teo@x.vn" }, Asked("CS_UPDATE_INFO", "name", "email"));
		// The actions code tells the edits apart: 1 for the name, 2 for the email.
		Assert.Equal(new[] { 1, 2 }, server.ReceivedOf("CS_UPDATE_INFO").Select(r => (int)r["data"]["actions"].Single()));
	}

	[Fact]
	public void ChooseAvatarHighlightsTheCurrentOneAndMovesOnSuccess()
	{
		GameManager gm = LogIn("ava");
		ProfileView p = OpenTab<ProfileView>(DialogFeature.TAB_PROFILE);
		p.buttonEditAvatar.Click();
		Assert.True(p.chooseAvatarView.gameObject.activeSelf);
		ChooseAvatarItem[] items = Rows<ChooseAvatarItem>(p.chooseAvatarView.list, 8);
		// Eight avatars, with only the first highlighted as the current one.
		Assert.Equal(Enumerable.Range(0, 8).Select(i => i == 0), items.Select(i => i.highLight.activeSelf));

		items[2].GetComponent<Button>().Click();
		// Once the highlight has moved, only the clicked item carries it, and item index 2 set the
		// avatar "3.png", one above the index.
		Assert.True(Loop.RunUntil(() => items[2].highLight.activeSelf));
		Assert.Equal(Enumerable.Range(0, 8).Select(i => i == 2), items.Select(i => i.highLight.activeSelf));
		Assert.Equal("3.png", gm.me.avatar);
		Assert.Equal("3.png", Asked("CS_UPDATE_INFO", "avatar").Single());
	}

	[Fact]
	public void ChangePasswordChecksFieldsThenTheOldPassword()
	{
		LogIn("pass");
		ChangePassView v = OpenTab<ChangePassView>(DialogFeature.TAB_CHANGE_PASS);
		// Checks run in order: empty fields, then a new and confirm mismatch, both refused without
		// a request, then the old password on the server; only the last two clicks appear in the
		// recorded requests.
		v.buttonChangePass.Click();
		Assert.True(Notified("Trường không được để trống"));
		v.ipOldPass.text = "bad";
		v.ipNewPass.text = "new1";
		v.ipConfirmPass.text = "new2";
		v.buttonChangePass.Click();
		Assert.True(Notified("Password không trùng nhau"));

		v.ipConfirmPass.text = "new1";
		v.buttonChangePass.Click();
		Assert.True(Notified("Mật khẩu cũ không đúng"));
		v.ipOldPass.text = "secret";
		v.buttonChangePass.Click();
		Assert.True(Notified("Thành công"));
		Assert.Equal(new[] { "bad new1", "secret new1" }, Asked("CS_UPDATE_INFO", "oldPass", "newPass"));

		// After NewDevice the stored token is gone, so this login has to go through the new
		// password "new1".
		NewDevice();
		Assert.Equal("pass", LogIn("pass", "new1").me.username);
	}

	[Fact]
	public void DailyRewardClaimsTheClaimableDayOnce()
	{
		GameManager gm = LogIn("daily");
		DailyRewardView v = OpenTab<DailyRewardView>(DialogFeature.TAB_DAILY_REWARD);
		ItemDailyRewardPrefab[] days = Rows<ItemDailyRewardPrefab>(v.listDailyReward, 7);
		// Days 1 and 7 pay 1000 and 7000, shown with dot separators.
		Assert.Equal(new[] { "NGÀY 1", "1.000", "NGÀY 7", "7.000" }, new[] { days[0].textDay, days[0].textCoin, days[6].textDay, days[6].textCoin }.Select(t => t.text));
		// Only day 1 is claimable: its toggle is shown and unchecked, while day 2 hides its toggle
		// and uses the disabled sprite.
		Assert.True(days[0].toggleClamp.gameObject.activeSelf && !days[0].toggleClamp.isOn);
		Assert.False(days[1].toggleClamp.gameObject.activeSelf);
		Assert.Equal("itemDisable", days[1].buttonItem.GetComponent<Image>().sprite.name);

		// The click on the locked day 2 does nothing; the claim comes from day 1 and lifts 50000
		// to 51000.
		days[1].buttonItem.Click();
		days[0].buttonItem.Click();
		Loop.Step();
		Assert.True(days[0].toggleClamp.isOn);
		Assert.Equal("QUÀ ĐIỂM DANH", Find<RewardPrefab>().textContent.text);
		Assert.True(Loop.RunUntil(() => gm.me.coin == 51000));
		// A second click on the claimed day sends no second claim request.
		days[0].buttonItem.Click();
		Assert.Single(server.ReceivedOf("CS_CLAMP_REWARD"));
	}

	[Fact]
	public void HistoryAsksEachTabsTypeAndPages()
	{
		LogIn("hist");
		// Opening at TAB_FREE_COIN selects tab button 2 and asks for type 2 first.
		DialogHistoryPrefab h = Shown<DialogHistoryPrefab>(new DialogHistory(DialogHistory.TAB_FREE_COIN));
		// A new account has exactly one entry of this type, 50000 in and a 50000 balance, dated
		// today.
		ItemHistoryPrefab row = Rows<ItemHistoryPrefab>(h.listHistory, 1)[0];
		Assert.Equal(new[] { "50.000", "50.000", "Tặng BIT tài khoản mới" }, new[] { row.textCoin, row.textBalance, row.textDescription }.Select(t => t.text));
		Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), row.textDate.text);
		// The separator line shows on every row but the last, so a single row shows none.
		Assert.False(row.line.activeSelf);
		Assert.True(Selected(h.tabButtons[2]));

		h.tabButtons[0].Click();
		// Switching to tab 0 empties the list before a new page arrives; each request asks page 1
		// with page size 6.
		Rows<ItemHistoryPrefab>(h.listHistory, 0);
		Assert.Equal(new[] { "2 1 6", "0 1 6" }, Asked("CS_GET_HISTORY", "type", "page", "pageSize"));

		var entry = new { coin = -500, balance = 49500, des = "Cược", created = 0 };
		// A pushed reply for page 1 of 3, holding two entries.
		Receive("SC_GET_HISTORY", new { status = 0, type = 0, page = 1, pageCount = 3, historyInfos = new[] { entry, entry } });
		ItemHistoryPrefab[] rows = Rows<ItemHistoryPrefab>(h.listHistory, 2);
		Assert.Equal("-500", rows[0].textCoin.text);
		Assert.True(rows[0].line.activeSelf && !rows[1].line.activeSelf);
		PageControlPrefab pager = h.pageControl.GetComponent<PageControlPrefab>();
		// On the first page the left button is hidden; right moves to page 2 and last-right jumps
		// to page 3, the pageCount, making four requests in all.
		Assert.False(pager.buttonLeft.gameObject.activeSelf);
		pager.buttonRight.Click();
		pager.buttonLastRight.Click();
		Assert.True(Sent("CS_GET_HISTORY", 4));
		Assert.Equal(new[] { "0 2", "0 3" }, Asked("CS_GET_HISTORY", "type", "page").Skip(2));
	}

	[Fact]
	public void TopRankShowsBothTabsPagesAndMarksMe()
	{
		LogIn("first");
		NewDevice();
		LogIn("me");
		DialogTopRankPrefab t = Shown<DialogTopRankPrefab>(new DialogTopRank(DialogTopRank.TAB_COIN));
		ItemRankPrefab[] rows = Rows<ItemRankPrefab>(t.list, 2);
		// Both players hold 50000, and the logged-in player's row is the one whose name turns
		// green.
		Assert.Equal(new[] { "1", "first", "50000", "2", "me", "50000" }, rows.SelectMany(r => new[] { r.textRank, r.textName, r.textValue }).Select(x => x.text));
		Assert.Equal(Color.green, rows[1].textName.color);
		Assert.NotEqual(Color.green, rows[0].textName.color);
		Assert.True(t.tableTitles[0].activeSelf && !t.tableTitles[1].activeSelf);
		Assert.True(Loop.RunUntil(() => rows[1].flag.GetComponent<RawImage>().texture != null));

		t.tabButtons[1].Click();
		// Tab 1 has its own value column: every row reads "1" and the other title row shows.
		Assert.True(Loop.RunUntil(() => t.list.GetComponentsInChildren<ItemRankPrefab>().All(r => r.textValue.text == "1")));
		Assert.True(Selected(t.tabButtons[1]) && t.tableTitles[1].activeSelf && !t.tableTitles[0].activeSelf);
		// The first request of each tab asks page 1 of size 6 with nearMe 1.
		Assert.Equal(new[] { "0 1 6 1", "1 1 6 1" }, Asked("CS_GET_TOP_RANK", "type", "page", "pageSize", "nearMe"));

		// After a pushed page 2 of 3, the left button asks page 1 with nearMe 0, so paging leaves
		// the near-me view.
		Receive("SC_GET_TOP_RANK", new { status = 0, type = 1, page = 2, pageCount = 3, rankInfos = new[] { new { rank = 7, value = "1", userInfo = new { userId = 1, name = "x" } } } });
		t.pageControl.GetComponent<PageControlPrefab>().buttonLeft.Click();
		Assert.True(Sent("CS_GET_TOP_RANK", 3));
		Assert.Equal("1 1 6 0", Asked("CS_GET_TOP_RANK", "type", "page", "pageSize", "nearMe")[2]);
	}

	[Fact]
	public void MailOpensMarksReadAndDeletes()
	{
		LogIn("mail");
		DialogMailPrefab m = Shown<DialogMailPrefab>(new DialogMail());
		ItemMailPrefab row = Rows<ItemMailPrefab>(m.listMail, 1)[0];
		// The first listing tags the mail header with an ff alpha; once the mail was opened, the
		// reopened list tags it with alpha AA.
		Assert.StartsWith("<color=#ffae00ff>Chào mừng:</color>", row.textContent.text);
		Assert.False(m.textNoMailBoxFound.activeSelf);

		row.GetComponent<Button>().Click();
		Loop.Step();
		DialogMailDetailPrefab d = Find<DialogMailDetailPrefab>();
		Assert.Contains("Chào mừng mail", d.textContent.text);
		// Opening a mail sends CS_READ_INBOX.
		Assert.True(Sent("CS_READ_INBOX"));
		d.buttonClose.Click();
		m.buttonClose.Click();
		Loop.Step();

		m = Shown<DialogMailPrefab>(new DialogMail());
		row = Rows<ItemMailPrefab>(m.listMail, 1)[0];
		Assert.StartsWith("<color=#ffae00AA>", row.textContent.text);
		row.GetComponent<Button>().Click();
		Loop.Step();
		d = Find<DialogMailDetailPrefab>();
		// Delete asks for confirmation first; no delete request goes out until OK is clicked.
		d.buttonDelete.Click();
		Loop.Step();
		Assert.Empty(server.ReceivedOf("CS_DELETE_INBOX"));
		Find<DialogConfirmPrefab>().buttonOk.Click();
		Assert.True(Loop.RunUntil(() => d == null && m.textNoMailBoxFound.activeSelf));
		// The deleted id is the last one read; afterwards the no-mail label shows and the list
		// holds no rows.
		Assert.Equal(Asked("CS_READ_INBOX", "inboxId").Last(), Asked("CS_DELETE_INBOX", "inboxId").Single());
		Assert.Equal(3, server.ReceivedOf("CS_GET_LIST_INBOX").Count);
		Assert.Empty(m.listMail.GetComponentsInChildren<ItemMailPrefab>());
	}

	[Fact]
	public void GiftCodeShowsTheServersAnswerAndCreditsOnce()
	{
		GameManager gm = LogIn("gift");
		DialogGiftCodePrefab g = Shown<DialogGiftCodePrefab>(new DialogGiftCode());
		// An empty code is refused with the empty-field notice; only the three later clicks reach
		// the server.
		g.buttonOk.Click();
		Assert.True(Notified("Trường không được để trống"));
		g.inputGiftCode.text = "NOPE";
		g.buttonOk.Click();
		Assert.True(Notified("Mã quà tặng không hợp lệ"));
		g.inputGiftCode.text = "welcome";
		g.buttonOk.Click();
		// The valid code adds 10000 to the 50000 start, so coin reaches 60000; entering it again
		// brings a different notice and no second credit.
		Assert.True(Notified("Nhập mã thành công, bạn nhận được 10,000 BIT"));
		Assert.True(Loop.RunUntil(() => gm.me.coin == 60000));
		g.buttonOk.Click();
		Assert.True(Notified("Bạn đã sử dụng mã quà tặng này rồi"));
		Assert.Equal(60000, gm.me.coin);
		Assert.Equal(3, server.ReceivedOf("CS_ENTER_GIFT_CODE").Count);
	}
}
