/*
 * Incoming message under SC_LOGOUT carrying a user id.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_LOGOUT)]
public class SCLogout : MessageIn {

	private static string TAG = typeof(SCLogout).Name;

	public SCLogout() {
	}

	public int userId { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
