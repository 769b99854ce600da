/// <summary>
/// Outgoing profile update message; actions lists which ACTION_* codes apply, and the remaining
/// fields carry the new values.
/// </summary>
[Message(OptCode.CS_UPDATE_INFO)]
public class CSUpdateInfo : MessageOut {

	public const int ACTION_CHANGE_PASS = 0;

	public const int ACTION_CHANGE_NAME = 1;

	public const int ACTION_CHANGE_EMAIL = 2;

	public const int ACTION_CHANGE_AVATAR = 3;	

	public CSUpdateInfo() {
	}

	/// <summary>
	/// Several ACTION_* codes can be sent together in this one array.
	/// </summary>
	public int[] actions { get; set; }

	public string oldPass { get; set; }

	public string newPass { get; set; }

	public string name { get; set; }

	public string email { get; set; }

	public string avatar { get; set; }

}
