/*
 * Shows a confirm dialog requested by the server. Type 0 shows plain content; any other type adds
 * a callback in which OK opens link for type 2 or the card top-up tab for type 1.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_SHOW_CONFIRM)]
public class SCShowConfirm : MessageIn {

	private static string TAG = typeof(SCShowConfirm).Name;

	public const int TYPE_SHOW_CONFIRM = 0;

	public const int TYPE_SHOW_CONFIRM_TOPUP = 1;

	public const int TYPE_SHOW_CONFIRM_LINK = 2;

	public SCShowConfirm() {
	}

	public string content { get; set; }

	public int type { get; set; }

	public string link { get; set; }

	public string title { get; set; }

	public override void Execute() {
		try { 
			// Any type other than 0 takes the callback branch; with an unknown type the dialog
			// still appears, but OK then does nothing.
			if(type == TYPE_SHOW_CONFIRM) {
				Singleton<DialogService>.Instance.ShowDialog(new DialogConfirm(content));
			} else {
				Singleton<DialogService>.Instance.ShowDialog(new DialogConfirm(content, (int? action) => {
					// Only the answer ACTION_OK triggers the action; any other value or null just
					// closes the dialog.
					if(action == DialogConfirm.ACTION_OK) {
						// type and link are read from this message instance when OK is pressed,
						// not when the dialog opens.
						switch(type) {
							case TYPE_SHOW_CONFIRM_LINK: 
								Application.OpenURL(link);
								break;
							case TYPE_SHOW_CONFIRM_TOPUP:
								Singleton<DialogService>.Instance.ShowDialog(new DialogFeature(DialogFeature.TAB_CARD_TOP_UP));
								break;
						}
					}
				}));
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
