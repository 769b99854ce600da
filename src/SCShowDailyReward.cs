/*
 * Incoming prompt with no data that opens the feature dialog on its daily reward tab.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_SHOW_DAILY_REWARD)]
public class SCShowDailyReward : MessageIn {

	private static string TAG = typeof(SCShowDailyReward).Name;

	public SCShowDailyReward() {
	}

	public override void Execute() {
		try {
			Singleton<DialogService>.Instance.ShowDialog(new DialogFeature(DialogFeature.TAB_DAILY_REWARD));
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
