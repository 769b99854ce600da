/*
 * Incoming video reward offer; Execute converts the relative expired value into an absolute
 * timeExpired and stores itself as GameManager.sCVideoReward.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_VIDEO_REWARD)]
public class SCVideoReward : MessageIn {

	private static string TAG = typeof(SCVideoReward).Name;

	public const int STATE_DISABLE = 0;
	
	public const int STATE_ENABLE = 1;

	public SCVideoReward() {
	}

	public long coin { get; set; }

	public long expired { get; set; }	

	public int state { get; set; }

	public long timeExpired { get; set; }

	public override void Execute() {
		try {
			// The deadline counts from when Execute runs; for example, expired 30,000 at time
			// 500,000 gives 530,000.
			timeExpired = AppUtils.CurrentTimeMiliseconds() + expired;	
			Singleton<GameManager>.Instance.sCVideoReward = this;
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
