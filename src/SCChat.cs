/// <summary>
/// Incoming table chat reply; Execute acts only on failure, showing the server's msg as a
/// notification.
/// </summary>
[Message(OptCode.SC_CHAT2)]
public class SCChat : MessageIn {

	public SCChat() {
	}

	public TableInfo tableInfo { get; set; }

	public ChatInfo chatInfo { get; set; }

	public override void Execute() {
		if (!IsSuccess()) {
			Singleton<DialogService>.Instance.ShowNotify(msg);
		}
    }
}
