/*
 * Incoming jackpot win message; Execute opens a reward dialog with a fixed congratulation title
 * and the won coin amount.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_EXPLOSIVE_JACKPOT)]
public class SCExplosiveJackpot : MessageIn {

	private static string TAG = typeof(SCExplosiveJackpot).Name;

	public SCExplosiveJackpot() {
	}
		
	public JackpotId jackpotId { get; set; }

	public long coin { get; set; }

	public override void Execute() {
		try {
			// Any failure while building or showing the dialog is passed to AppUtils.Error instead
			// of being thrown.
			Singleton<DialogService>.Instance.ShowDialog(new RewardData("Congratulations Jackpot Winner!",coin));
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
