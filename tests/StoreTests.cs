/*
 * Exercises the store against the test server: StoreView's in-app and card tabs, the piggy-bank
 * dialog, the draggable video-reward button and the jackpot label's join and leave messages.
 * Purchases go through InAppPurchasing, whose testPurchasesSucceed flag decides whether a purchase
 * goes on to validation. Ads go through Advertising's rewardedAdReady flag and rewardedAdsShown
 * counter. These are static, so Dispose resets both flags before the base cleanup and no test's
 * setting reaches the next.
 */
using System.Linq;
using EasyMobile;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store tabs, the piggy bank, the video reward button and the jackpot view.
public class StoreTests : TestGame
{
	/// <summary>
	/// These are the notices the test server answers with when it refuses a card or a piggy
	/// receipt; waiting for them shows the reply arrived.
	/// </summary>
	const string CARD_REFUSED = "Máy chủ thử không thể kiểm tra thẻ cào, thẻ chưa được nạp";
	const string PIGGY_REFUSED = "Máy chủ thử không thể xác minh giao dịch, heo đất chưa được đập";

	public override void Dispose()
	{
		InAppPurchasing.testPurchasesSucceed = false;
		Advertising.rewardedAdReady = false;
		base.Dispose();
	}

	// What DialogFeaturePrefab does for tab 2 (IAP) and tab 3 (card).
	static StoreView OpenStore(int tab)
	{
		// Instantiates the store prefab under a fresh parent named tabViews and calls InitTab
		// before picking the tab; any tab other than 3 shows the in-app list.
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Dialog/Feature/Store/StoreView"), new GameObject("tabViews").transform);
		go.GetComponent<TabViewBase>().InitTab();
		if (tab == 3) {
			go.GetComponent<StoreView>().ShowTabCard();
		} else {
			go.GetComponent<StoreView>().ShowTabIAP();
		}
		return go.GetComponent<StoreView>();
	}

	/// <summary>
	/// Returns the data of the most recent message with this id that the server received.
	/// </summary>
	JObject LastSent(string id)
	{
		return (JObject)server.ReceivedOf(id).Last()["data"];
	}

	[Fact]
	public void InAppTabListsPacksCachesThemAndValidatesOnlyPaidPurchases()
	{
		LogIn("ann");
		StoreView store = OpenStore(2);
		// The store asks for the packs and three rows appear, with only the in-app panel showing.
		Assert.True(Loop.RunUntil(() => store.listInApp.transform.childCount == 3));
		Assert.True(store.IAPView.activeSelf);
		Assert.False(store.CardView.activeSelf);
		Assert.False(store.ticketView.activeSelf);
		ItemInAppPrefab item = store.listInApp.transform.GetChild(2).GetComponent<ItemInAppPrefab>();
		Assert.Equal(("120.000", "20%", "$9.99"), (item.textCoin.text, item.textExtra.text, item.textPrice.text));

		// Unpaid: the billing stand-in fails the purchase.
		item.btnPurchase.Click();
		Loop.Step();
		Assert.Equal(Constant.PURCHASE_ERROR, ToastText());

		// Once purchases succeed, one click sends CS_VALIDATE_INAPP with the access token, the
		// third pack's receipt and platform 0.
		InAppPurchasing.testPurchasesSucceed = true;
		item.btnPurchase.Click();
		Assert.True(Sent("CS_VALIDATE_INAPP"));
		JObject validate = LastSent("CS_VALIDATE_INAPP");
		Assert.Equal(AppUtils.GetAccessToken(), (string)validate["accessToken"]);
		Assert.Equal(InAppPurchasing.GetReceipt("coin_pack_3"), (string)validate["receipt"]);
		Assert.Equal(0, (int)validate["platform"]);

		// Opened again: the cached list at once, no second request. The card list's reply comes
		// after the refused receipt's, which showed nothing.
		Object.Destroy(store.gameObject);
		// One frame lets the destroy take effect before the store is reopened.
		Loop.Step();
		store = OpenStore(2);
		Assert.Equal(3, store.listInApp.transform.childCount);
		Assert.True(Loop.RunUntil(() => store.dropdownTelco.options.Count > 0));
		Assert.Null(NotifyText());
		Assert.Single(server.ReceivedOf("CS_GET_LIST_INAPP"));

		// With tickets (won on the wheel) the ticket panel shows their number.
		Receive("SC_GET_LIST_INAPP", new { status = 0, inAppInfos = new object[0], ticketInfos = new[] { new { id = 1, value = 10000 }, new { id = 2, value = 10000 } } });
		// Any tickets in a list reply turn the ticket panel on, showing their count, here 2.
		Assert.True(store.ticketView.activeSelf);
		Assert.Equal("2", store.textNumTicket.text);
	}

	[Fact]
	public void CardTabFillsTheDropdownsAndSubmitsOnlyAFilledCard()
	{
		LogIn("bea");
		StoreView store = OpenStore(3);
		// The dropdowns fill with three telcos and six amounts, and there is one ratio row per
		// amount; the third row pairs 50.000 with 50.000 BIT.
		Assert.True(Loop.RunUntil(() => store.dropdownTelco.options.Count == 3));
		Assert.True(store.CardView.activeSelf);
		Assert.False(store.IAPView.activeSelf);
		Assert.Equal(new[] { "Viettel", "Mobifone", "Vinaphone" }, store.dropdownTelco.options.Select(o => o.text));
		Assert.Equal(new[] { "10.000", "20.000", "50.000", "100.000", "200.000", "500.000" }, store.dropdownCard.options.Select(o => o.text));
		Assert.Equal(6, store.gridRatio.transform.childCount);
		ItemCardRatioPrefab rate = store.gridRatio.transform.GetChild(2).GetComponent<ItemCardRatioPrefab>();
		Assert.Equal(("50.000", "50.000 BIT"), (rate.card.text, rate.coin.text));

		// Another telco refills the amounts and starts again from the first.
		store.dropdownCard.value = 3;
		store.dropdownTelco.value = 1;
		Assert.Equal(0, store.dropdownCard.value);
		Assert.Equal(6, store.dropdownCard.options.Count);

		// A serial without a pin: the toast, nothing sent.
		store.ipSeri.text = "10001234";
		store.buttonSubmitCard.Click();
		Assert.Equal(Constant.TOP_UP_INPUT_ERROR, ToastText());

		// With both fields filled and amount index 2 (50.000), one CS_TOPUP goes out carrying the
		// serial, the pin, the code for telco index 1 and 50000 as a long.
		store.ipCode.text = "998877";
		store.dropdownCard.value = 2;
		store.buttonSubmitCard.Click();
		Assert.True(Sent("CS_TOPUP"));
		Assert.Single(server.ReceivedOf("CS_TOPUP"));
		JObject topup = LastSent("CS_TOPUP");
		Assert.Equal(("10001234", "998877", "VMS", 50000L), ((string)topup["seri"], (string)topup["pin"], (string)topup["telco"], (long)topup["amount"]));
		Assert.True(Loop.RunUntil(() => NotifyText() == CARD_REFUSED));
	}

	[Fact]
	public void PiggyBreakPlaysItsSoundAndSendsOnlyAPaidReceipt()
	{
		LogIn("cat");
		// The piggy dialog is reached through its static Instance, and its coin and price are
		// filled once the server's reply arrives.
		Singleton<DialogService>.Instance.ShowDialog(new DialogPiggy());
		DialogPiggyPrefab piggy = DialogPiggyPrefab.Instance;
		Assert.True(Loop.RunUntil(() => piggy.textCoin.text == "20.000"));
		Assert.Equal("Đập lợn với giá $0.99", piggy.textPrice.text);

		AudioSource.log.Clear();
		// Breaking plays its sound and disables the piggy toggle at once. The failed purchase
		// toasts a frame later and nothing is sent.
		piggy.buttonBreak.Click();
		Assert.Equal(new[] { "PlayOneShot:PIGGY_BREAK" }, AudioSource.log);
		Assert.False(piggy.piggy.GetComponent<Toggle>().interactable);
		Loop.Step();
		Assert.Equal(Constant.PURCHASE_ERROR, ToastText());
		Assert.Empty(server.ReceivedOf("CS_BREAK_PIGGY_BANK"));

		InAppPurchasing.testPurchasesSucceed = true;
		piggy.buttonBreak.Click();
		// A paid break sends the token and the piggy_bank receipt, and the refused reply leaves
		// the dialog open.
		Assert.True(Sent("CS_BREAK_PIGGY_BANK"));
		JObject request = LastSent("CS_BREAK_PIGGY_BANK");
		Assert.Equal(AppUtils.GetAccessToken(), (string)request["accessToken"]);
		Assert.Equal(InAppPurchasing.GetReceipt("piggy_bank"), (string)request["receipt"]);
		Assert.True(Loop.RunUntil(() => NotifyText() == PIGGY_REFUSED));
		Assert.True(piggy != null);
	}

	[Fact]
	public void VideoButtonShowsAReadyAdAfterTheWaitAndClaimsItsCoin()
	{
		GameManager gm = LogIn("dan");
		Singleton<DialogService>.Instance.ShowDialog(new VideoButton());
		VideoButtonPrefab video = VideoButtonPrefab.Instance;
		Button button = video.GetComponent<Button>();
		Text countDown = video.lblCountDown.GetComponent<Text>();
		// The ads already shown before this test are the baseline for every count below.
		int shown = Advertising.rewardedAdsShown;
		Advertising.rewardedAdReady = false;

		// The server's state after login: a video may be watched now, but no ad is ready.
		Assert.True(Loop.RunUntil(() => gm.sCVideoReward != null));
		Assert.Equal(1f, video.GetComponent<CanvasGroup>().alpha);
		// With no ad ready, a click shows nothing.
		button.Click();
		Assert.Equal(shown, Advertising.rewardedAdsShown);

		// The click that ends a drag does nothing; the next one shows the ready ad, whose coin is claimed.
		long coin = gm.me.coin;
		Advertising.rewardedAdReady = true;
		// A press, a 10-unit move and a drag make the button count as dragged.
		video.OnMouseDown();
		video.transform.localPosition += new Vector3(10, 0, 0);
		video.OnMouseDrag();
		button.Click();
		Assert.Equal(shown, Advertising.rewardedAdsShown);
		button.Click();
		Assert.Equal(shown + 1, Advertising.rewardedAdsShown);
		// The watched ad earns 1000 coin and starts the wait, which reads 299 or 300 depending on
		// frame timing.
		Assert.True(Loop.RunUntil(() => gm.me.coin == coin + 1000 && video.timeContainer.activeSelf));
		Assert.InRange(int.Parse(countDown.text), 299, 300);

		// During the wait a ready ad is not shown.
		Advertising.rewardedAdReady = true;
		button.Click();
		Assert.Equal(shown + 1, Advertising.rewardedAdsShown);
		// Only one coin claim has been sent.
		Assert.Single(server.ReceivedOf("CS_RECEIVE_COIN_VIDEO_REWARD"));

		// State 0 dims the button and shows no ad; a short wait counts down and hides.
		Receive("SC_VIDEO_REWARD", new { status = 0, state = 0 });
		Assert.Equal(0.5f, video.GetComponent<CanvasGroup>().alpha);
		Assert.False(video.timeContainer.activeSelf);
		button.Click();
		Assert.Equal(shown + 1, Advertising.rewardedAdsShown);
		// An expiry of 2500 ms shows "2", in whole seconds. After 1 s it shows "1", and after
		// another second the counter hides.
		Receive("SC_VIDEO_REWARD", new { status = 0, state = 1, expired = 2500 });
		Assert.Equal(1f, video.GetComponent<CanvasGroup>().alpha);
		Assert.Equal("2", countDown.text);
		Loop.Run(1);
		Assert.Equal("1", countDown.text);
		Loop.Run(1);
		Assert.False(video.timeContainer.activeSelf);
		Advertising.rewardedAdReady = false;
	}

	[Fact]
	public void JackpotViewFollowsOnlyItsJackpotAndLeavesWhenDestroyed()
	{
		LogIn("eve");
		// A game scene's jackpot label.
		GameObject go = new GameObject("JackpotView");
		JackpotView view = go.AddComponent<JackpotView>();
		GameObject label = new GameObject("textJackpot");
		label.transform.SetParent(go.transform);
		Text text = label.AddComponent<Text>();
		view.textJackpot = label.AddComponent<CoinSmoothChange>();
		Loop.Step();

		int slot = (int)GameId.SLOT;
		// The second call leaves the first pair, so two joins go out and the leave sent names bet
		// 100.
		view.InitAndSendJackpot(slot, 100);
		view.InitAndSendJackpot(slot, 1000);
		Assert.True(Sent("CS_JOIN_JACKPOT", 2));
		Assert.Equal(100, (long)LastSent("CS_LEAVE_JACKPOT")["bet"]);
		Assert.Equal(1000, (long)LastSent("CS_JOIN_JACKPOT")["bet"]);

		// The reply for the pair left is ignored; the other rolls to 100000 + 1000 * 100 over 1 s.
		Assert.True(Loop.RunUntil(() => text.text != ""));
		// The first text is taken mid-roll, before the full second is up.
		Assert.NotEqual("200.000", text.text);
		Loop.Run(1);
		Assert.Equal("200.000", text.text);

		// An update to 300000 over time 2 rolls from 200000. After 1 s it is near halfway, 250000,
		// inside the checked 240000–260000, and it settles after 2.1 s.
		Receive("SC_UPDATE_JACKPOT", new { status = 0, jackpotInfo = new { jackpotId = new { gameId = slot, bet = 1000 }, coin = 300000 }, time = 2 });
		Loop.Run(1);
		Assert.InRange(long.Parse(text.text.Replace(".", "")), 240000, 260000);
		Loop.Run(1.1f);
		Assert.Equal("300.000", text.text);

		// An update for the left bet-100 pair changes nothing.
		Receive("SC_UPDATE_JACKPOT", new { status = 0, jackpotInfo = new { jackpotId = new { gameId = slot, bet = 100 }, coin = 1 }, time = 1 });
		Loop.Run(1.1f);
		Assert.Equal("300.000", text.text);

		// Destroying the view sends the second leave, for bet 1000.
		Object.Destroy(go);
		Loop.Step();
		Assert.True(Sent("CS_LEAVE_JACKPOT", 2));
		Assert.Equal(1000, (long)LastSent("CS_LEAVE_JACKPOT")["bet"]);
	}

	[Fact]
	public void ValidatedPurchaseShowsTheCreditedCoin()
	{
		LogIn("fay");
		// The credited coin appears in the notice as sent, without dot grouping.
		Receive("SC_VALIDATE_INAPP", new { status = 0, coin = 55000 });
		Assert.Equal("Bạn đã nạp thành công : 55000 BIT", NotifyText());
	}
}
