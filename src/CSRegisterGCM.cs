/// <summary>
/// Outgoing message whose only field is set by the constructor; SCLogin sends it with the Firebase
/// token.
/// </summary>
[Message(OptCode.CS_REGISTER_GCM)]
public class CSRegisterGCM : MessageOut {

	public CSRegisterGCM(string regId) {
		this.regId = regId;
	}

	public string regId { get; set; }
}
