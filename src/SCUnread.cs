/*
 * Incoming unread count; Execute stores the whole message as GameManager.sCUnread.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_UNREAD)]
public class SCUnread : MessageIn {

	public SCUnread() {
	}

	public int unread { get; set; }

	public override void Execute() {
		try {
			Singleton<GameManager>.Instance.sCUnread = this;
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}

}
