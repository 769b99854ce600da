/*
 * Top-up reply: after the base Execute runs, status 0 shows a fixed success text and any other
 * status shows the server's msg.
 */
using UnityEngine;

[Message(OptCode.SC_TOPUP)]
public class SCTopup : MessageIn {

    public SCTopup() {
    }
    
    public override void Execute() {
       base.Execute();
		string message = (status == 0) ? Constant.TOP_UP_SUCCESS : msg;
		Singleton<DialogService>.Instance.ShowDialog(new DialogNotify(message));
	}
}
