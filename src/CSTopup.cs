/// <summary>
/// Outgoing message under CS_TOPUP carrying seri, pin, amount and telco values.
/// </summary>
[Message(OptCode.CS_TOPUP)]
public class CSTopup : MessageOut {

	public CSTopup() {
	}

	public string seri { get; set; }

	public string pin { get; set; }

	public long amount { get; set; }

	public string telco { get; set; }
	
}
