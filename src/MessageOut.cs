/// <summary>
/// Base of every CS message: its public properties are sent under its [Message] id.
/// </summary>
public class MessageOut : MessageBase
{
	public MessageOut()
	{
	}
}
