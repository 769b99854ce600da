/// <summary>
/// Message tagged CS_DELETE_INBOX that carries the integer id of one inbox entry.
/// </summary>
[MessageAttribute("CS_DELETE_INBOX", true)]
public class CSDeleteInbox : MessageOut
{
    public int inboxId { get; set; }

}
