/*
 * Purchase validation reply; on success it shows a notify dialog with the coin amount formatted
 * into a fixed message, and on failure it shows nothing.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_VALIDATE_INAPP)]
public class SCValidateIAP : MessageIn {

	public SCValidateIAP() {
	}

	public long coin {get;set;}

	public override void Execute() {
		try {
            if (IsSuccess()) {
                Singleton<DialogService>.Instance.ShowDialog(new DialogNotify(string.Format("Bạn đã nạp thành công : {0} BIT",coin)));
            }
        } catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
