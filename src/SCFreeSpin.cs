/*
 * Incoming free spin count for one game; Execute keeps the latest message for each gameId in
 * GameManager.sCFreeSpinDic.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_FREE_SPIN)]
public class SCFreeSpin : MessageIn {

	private static string TAG = typeof(SCFreeSpin).Name;

	public SCFreeSpin() {
	}

	public int freeSpin { get; set; }

	public int gameId { get; set; }

	public override void Execute() {
		try {
			// Checking the key first avoids the exception that Add throws on a duplicate key; a
			// repeated gameId replaces the older entry.
			if(Singleton<GameManager>.Instance.sCFreeSpinDic.ContainsKey(gameId)) {
				Singleton<GameManager>.Instance.sCFreeSpinDic[gameId] = this;
			} else {
				Singleton<GameManager>.Instance.sCFreeSpinDic.Add(gameId,this);
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
