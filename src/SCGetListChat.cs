/// <summary>
/// Incoming chat history: a chat type code and its ChatInfo entries.
/// </summary>
[Message(OptCode.SC_GET_LIST_CHAT)]
public class SCGetListChat : MessageIn {

	public SCGetListChat() {
	}

	public int chatType {get;set;}

	public ChatInfo[] chatInfos { get; set; }
}
