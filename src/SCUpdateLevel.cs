/*
 * Incoming level update; Execute shows a level-up dialog only when the new level is higher, then
 * stores the level.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_UPDATE_LEVEL)]
public class SCUpdateLevel : MessageIn {

	private static string TAG = typeof(SCUpdateLevel).Name;

	public SCUpdateLevel() {
	}

	public int level { get; set; }

	public long coin { get; set; }

	public override void Execute() {
		try {
			if (Singleton<GameManager>.Instance.me != null) {
				// The comparison must run before the assignment: going from 4 to 5 shows the
				// dialog with coin, while 5 to 5 or 6 to 5 only sets the level.
				if(Singleton<GameManager>.Instance.me.level < level) {
					Singleton<DialogService>.Instance.ShowDialog(new LevelUp(string.Format("Level: {0}",level),coin));
				}
				Singleton<GameManager>.Instance.me.level = level;	
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
