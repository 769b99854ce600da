/*
 * Profile update reply: on success the current user is refilled from detailUserInfo, and on
 * failure the server's msg is shown.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_UPDATE_INFO)]
public class SCUpdateInfo : MessageIn {

	private static string TAG = typeof(SCUpdateInfo).Name;

	public SCUpdateInfo (){
	}

	public int[] actions { get; set; }

	public DetailUserInfo detailUserInfo { get; set; }

	/// <summary>
	/// Searches actions in order; a null array gives false, and actions {0, 2} gives true for 2 and
	/// false for 1.
	/// </summary>
	public bool hasAction(int action) {
		if(actions == null) {
			return false;
		}
		foreach(int tmp in actions) {
			if(action == tmp) {
				return true;
			}
		}
		return false;
	}

	public override void Execute() {
		try {
			if(IsSuccess()) {
				if(Singleton<GameManager>.Instance.me != null) {
					Singleton<GameManager>.Instance.me.Parse(detailUserInfo);
				}
			} else {
				Singleton<DialogService>.Instance.ShowDialog(new DialogNotify(msg));	
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}		
}
