/// <summary>
/// Chat and message types; 0 is CSChat.CHAT_TYPE_GAME and MSG_TYPE_EMOJI.
/// </summary>
public static class Chat
{
	public const int CHAT_GLOBAL = 0;
}
