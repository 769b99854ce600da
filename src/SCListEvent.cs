/*
 * Incoming event list; Execute replaces GameManager.eventInfos with the received array, even when
 * that array is null.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_LIST_EVENT)]
public class SCListEvent : MessageIn {

	public SCListEvent() {
	}

	public EventInfo[] eventInfos {get;set;}

	public override void Execute() {
		try { 
			Singleton<GameManager>.Instance.eventInfos = eventInfos;
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
