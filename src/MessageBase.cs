/// <summary>
/// Common base of the messages. It has no fields: any field here would be sent with ChatInfo.
/// </summary>
public class MessageBase
{
}
