/*
 * Incoming message under SC_DELETE_INBOX; unlike the other messages, inboxId is a public field
 * rather than a property.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_DELETE_INBOX)]
public class SCDeleteInbox : MessageIn {

	private static string TAG = typeof(SCDeleteInbox).Name;

	public int inboxId;

	public SCDeleteInbox() {
	}

	public override void Execute() {
		try { 
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
