/*
 * Incoming paged inbox list: the InboxInfo entries of one page, plus page, pageSize and pageCount
 * to place that page in the whole.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_GET_LIST_INBOX)]
public class SCGetListInbox : MessageIn {

	private static string TAG = typeof(SCGetListInbox).Name;

	public SCGetListInbox (){
	}

	public InboxInfo[] inboxInfos { get; set; }

	public int page { get; set; }

	public int pageSize { get; set; }

	public int pageCount { get; set; }

	public override void Execute() {
		try {
			
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
		
}
