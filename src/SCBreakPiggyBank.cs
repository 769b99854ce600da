/*
 * Incoming message under SC_BREAK_PIGGY_BANK carrying coin, piggyBalance and price values from the
 * server.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_BREAK_PIGGY_BANK)]
public class SCBreakPiggyBank : MessageIn {

	private static string TAG = typeof(SCBreakPiggyBank).Name;

	public SCBreakPiggyBank() {
	}

	public long coin { get; set; }

	public long piggyBalance { get; set; }

	public double price { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
		
}
