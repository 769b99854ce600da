/// <summary>
/// Outgoing message under CS_RESET_PASS carrying a username, a new password and a code.
/// </summary>
[Message(OptCode.CS_RESET_PASS)]
public class CSResetPass : MessageOut {

	public CSResetPass() {
	}

	public string username { get; set; }

	public string newPass { get; set; }

	public string code { get; set; }

}
