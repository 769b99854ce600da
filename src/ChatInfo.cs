/// <summary>
/// Chat payload with message type, chat type, text, emoji and sender user info.
/// </summary>
public class ChatInfo : MessageBase
{
    public int msgType { get; set; }
    public int chatType { get; set; }
    public string text { get; set; }
    public string emoji { get; set; }
    public UserInfo userInfo { get; set; }
}
