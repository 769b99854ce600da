/// <summary>
/// Message tagged CS_GET_LIST_CHAT that carries only an integer chat type.
/// </summary>
[MessageAttribute("CS_GET_LIST_CHAT", true)]
public class CSGetListChat : MessageOut
{
    public int chatType { get; set; }
}
