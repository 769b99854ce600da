/// <summary>
/// Outgoing message under CS_REGISTER carrying name, username and password strings.
/// </summary>
[Message(OptCode.CS_REGISTER)]
public class CSRegister : MessageOut {

	public CSRegister() {
	}
	
	public string name { get; set; }
	
	public string username { get; set; }

	public string password { get; set; }
}
