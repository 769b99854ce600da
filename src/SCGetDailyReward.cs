/*
 * Incoming message under SC_GET_DAILY_REWARD carrying an array of DailyRewardInfo entries.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_GET_DAILY_REWARD)]
public class SCGetDailyReward : MessageIn {

	private static string TAG = typeof(SCGetDailyReward).Name;

	public SCGetDailyReward() {
	}

	public DailyRewardInfo[] dailyRewardInfos { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
