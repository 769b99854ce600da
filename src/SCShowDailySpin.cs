/*
 * Incoming prompt with no data that opens the mini game dialog with the WHEEL game id.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_SHOW_DAILY_SPIN)]
public class SCShowDailySpin : MessageIn {

	private static string TAG = typeof(SCShowDailySpin).Name;

	public SCShowDailySpin() {
	}

	public override void Execute() {
		try {
			Singleton<DialogService>.Instance.ShowDialog(new MiniGame((int)GameId.WHEEL));
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
