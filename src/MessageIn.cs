/// <summary>
/// Base of every SC message. ConnectionManager fills it from the server's JSON, runs Execute, then
/// hands it to the handlers listening to its id. status 0 is success; msg is the server's text.
/// </summary>
public class MessageIn : MessageBase
{
	public int status { get; set; }

	public string msg { get; set; }

	public MessageIn()
	{
	}

	public bool IsSuccess()
	{
		return status == 0;
	}

	public virtual void Execute()
	{
	}

	public void SendMessage(MessageOut message)
	{
		ConnectionManager.Instance.Send(message);
	}
}
