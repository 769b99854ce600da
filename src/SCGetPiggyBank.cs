/*
 * Incoming piggy bank state carrying a store product id, the stored coin amount and a price.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_GET_PIGGY_BANK)]
public class SCGetPiggyBank : MessageIn {

	private static string TAG = typeof(SCGetPiggyBank).Name;


	public SCGetPiggyBank() {
	}

	public string productId { get; set; }
	
    public long coin { get; set; }

	public double price { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
