/*
 * Incoming product list carrying InAppInfo purchase entries and TicketInfo entries; each InAppInfo
 * can be turned into an IAPProduct through ToInAppProduct.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_GET_LIST_INAPP)]
public class SCGetListInApp : MessageIn {

	private static string TAG = typeof(SCGetListInApp).Name;

	public SCGetListInApp() {
	}

	public InAppInfo[] inAppInfos { get; set; }

    public TicketInfo[] ticketInfos { get; set; }

    public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
		
}
