/*
 * Incoming message under SC_CLAMP_REWARD carrying an action code and a coin amount.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_CLAMP_REWARD)]
public class SCClampReward : MessageIn {

	private static string TAG = typeof(SCClampReward).Name;

	public SCClampReward() {
	}

	public int action { get; set; }

	public long coin { get; set; }

	public override void Execute() {
		try {

		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
