/*
 * Incoming message carrying card value entries and available card top-up amounts in two separate
 * arrays.
 */
using UnityEngine;

[Message(OptCode.SC_GET_LIST_CARD_AVALIABLE)]
public class SCGetListCardAvailable : MessageIn {

	private static string TAG = typeof(SCGetListAvatarDefault).Name;

	public SCGetListCardAvailable() {
	}

	public CardValueInfo[] valueAmount {get;set;}
	public CardTopUpInfo[] amountAvaliable {get;set;}
}
