/*
 * Incoming message under SC_ENTER_GIFT_CODE carrying the code string and an int coin amount.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_ENTER_GIFT_CODE)]
public class SCEnterGiftCode : MessageIn {

	private static string TAG = typeof(SCDeleteInbox).Name;

	public SCEnterGiftCode() {
	}

	public string code { get; set; }

	public int coin { get; set; }

	public override void Execute() {
		try {

		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
