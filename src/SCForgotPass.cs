/*
 * Incoming message under SC_FORGOT_PASS carrying a username string.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_FORGOT_PASS)]
public class SCForgotPass : MessageIn {

	private static string TAG = typeof(SCForgotPass).Name;

	public SCForgotPass() {
	}

	public string username { get; set; }

	public override void Execute() {
		try {

		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}	
}
