/// <summary>
/// Outgoing purchase validation message carrying an access token, a store receipt and a platform
/// number.
/// </summary>
[Message(OptCode.CS_VALIDATE_INAPP)]
public class CSValidateIAP : MessageOut {

	/// <summary>
	/// Leaves every field unset so that callers can fill them through the properties.
	/// </summary>
	public CSValidateIAP() {
	}

	public CSValidateIAP(string accessToken, string receipt, int platform) {
		this.accessToken = accessToken;
		this.receipt = receipt;
		this.platform = platform;
	}

	public string accessToken { get; set; }

	public string receipt { get; set; }

	public int platform { get; set; }
}
