/// <summary>
/// Message tagged CS_CHAT2 carrying table and chat payloads; its constants number the chat types
/// and message types.
/// </summary>
[MessageAttribute("CS_CHAT2", true)]
public class CSChat : MessageOut
{
    public const int CHAT_TYPE_GAME = 0;
    public const int CHAT_TYPE_MAIN_HALL = 1;
    public const int MSG_TYPE_EMOJI = 0;
    public const int MSG_TYPE_TEXT = 1;
    public const int MSG_TYPE_NOTIFY = 2;
    public TableInfo tableInfo { get; set; }
    public ChatInfo chatInfo { get; set; }
}
