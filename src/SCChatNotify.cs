/// <summary>
/// Incoming table chat notice carrying table and chat info, with no Execute override.
/// </summary>
[Message(OptCode.SC_CHAT_NOTIFY2)]
public class SCChatNotify : MessageIn {

	public SCChatNotify() {
	}

	public TableInfo tableInfo { get; set; }

	public ChatInfo chatInfo { get; set; }

}
