/*
 * Incoming coin balance; Execute overwrites the current user's coin with this value instead of
 * adding to it.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_UPDATE_COIN)]
public class SCUpdateCoin : MessageIn {

	private static string TAG = typeof(SCUpdateCoin).Name;

	public SCUpdateCoin() {
	}

	public long coin { get; set; }

	public override void Execute() {
		try {
			// While SCLogin has not yet set a user, me is null and the update is dropped.
			if (Singleton<GameManager>.Instance.me != null) {
				Singleton<GameManager>.Instance.me.coin = this.coin;	
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
