/*
 * Incoming message under SC_REGISTER carrying an access token string.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_REGISTER)]
public class SCRegister : MessageIn {

	private static string TAG = typeof(SCRegister).Name;

	public SCRegister() {
	}

	public string accessToken { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
