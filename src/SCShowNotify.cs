/*
 * Incoming notice; Execute shows content in a notify dialog only when type is TYPE_SHOW_NOTIFY.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_SHOW_NOTIFY)]
public class SCShowNotify : MessageIn {

	private static string TAG = typeof(SCShowNotify).Name;

	public const int TYPE_SHOW_NOTIFY = 0;

	public SCShowNotify() {
	}

	public string title { get; set; }

	public string content { get; set; }

	/// <summary>
	/// Only 0 has a named constant; any other value produces no dialog.
	/// </summary>
	public int type { get; set; }

	public override void Execute() {
		try { 
			if(type == TYPE_SHOW_NOTIFY) {
				Singleton<DialogService>.Instance.ShowDialog(new DialogNotify(content));
			} 
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}

}
