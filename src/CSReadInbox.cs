/// <summary>
/// Outgoing message, bound to the CS_READ_INBOX code, carrying one inbox id.
/// </summary>
[Message(OptCode.CS_READ_INBOX)]
public class CSReadInbox : MessageOut {

	public CSReadInbox() {
	}

	public int inboxId { get; set; }
}
