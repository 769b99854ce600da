/// <summary>
/// Paged inbox request tagged CS_GET_LIST_INBOX, with page and pageSize integers.
/// </summary>
[MessageAttribute("CS_GET_LIST_INBOX", true)]
public class CSGetListInbox : MessageOut
{
    public int page { get; set; }
    public int pageSize { get; set; }
}
