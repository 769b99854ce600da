/*
 * Incoming message under SC_READ_INBOX carrying the id of one inbox entry.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_READ_INBOX)]
public class SCReadInbox : MessageIn {

	private static string TAG = typeof(SCReadInbox).Name;

	public SCReadInbox() {
	}

	public int inboxId { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
