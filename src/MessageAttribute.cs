using System;

/// <summary>
/// The wire id of a message class, or the id a handler method listens to. Read with inherit:false on
/// classes, since SCBaccaratBetNotify and SCSicboBetNotify derive from SCBaccaratBet. The flag is
/// only stored.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
public class MessageAttribute : Attribute
{
	public string name { get; private set; }
	public bool flag { get; private set; }

	public MessageAttribute(string name, bool flag = true)
	{
		this.name = name;
		this.flag = flag;
	}
}
