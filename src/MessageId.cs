/// <summary>
/// The same wire ids as OptCode, plus the ones the table games use; each value is its own name.
/// </summary>
public class MessageId : OptCode
{
	public const string SC_JOIN_GAME_NOTIFY = "SC_JOIN_GAME_NOTIFY";
	public const string SC_LEAVE_GAME_NOTIFY = "SC_LEAVE_GAME_NOTIFY";
	public const string SC_LEAVE_GAME = "SC_LEAVE_GAME";
	public const string SC_STATE_NOTIFY = "SC_STATE_NOTIFY";
}
