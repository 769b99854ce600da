/*
 * Incoming message under SC_RESET_PASS with no data fields of its own.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_RESET_PASS)]
public class SCResetPass : MessageIn {

	private static string TAG = typeof(SCResetPass).Name;

	public SCResetPass() {
	}

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
