/*
 * Incoming free coin offer; Execute converts the relative expired value into an absolute deadline
 * and stores itself on GameManager.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_FREE_COIN_IN)]
public class SCFreeCoinIn : MessageIn {

	private static string TAG = typeof(SCFreeCoinIn).Name;

	public SCFreeCoinIn() {
	}

	public long expired { get; set; }

	public long coin { get; set; }

	public long timeExpired { get; set; }

	public override void Execute() {
		try {
			// Adds the value to the current time: at 1,000,000 with expired 60,000, timeExpired
			// becomes 1,060,000.
			timeExpired = AppUtils.CurrentTimeMiliseconds() + expired;	
			Singleton<GameManager>.Instance.sCFreeCoinIn = this;
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
