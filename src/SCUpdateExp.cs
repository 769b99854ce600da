/*
 * Incoming experience update; Execute copies exp, needExp and progress onto the current user, with
 * progress going into progressLevel.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_UPDATE_EXP)]
public class SCUpdateExp : MessageIn {

	private static string TAG = typeof(SCUpdateExp).Name;

	public SCUpdateExp() {
	}

	public long exp { get; set; }

	public long needExp { get; set; }

	public float progress { get; set; }

	public override void Execute() {
		try {
			// Skipped when no user is set; level is left to SCUpdateLevel.
			if (Singleton<GameManager>.Instance.me != null) {
				Singleton<GameManager>.Instance.me.exp = this.exp;
				Singleton<GameManager>.Instance.me.needExp = this.needExp;
				Singleton<GameManager>.Instance.me.progressLevel = this.progress;
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
