using UnityEngine;

/// <summary>
/// A script that talks to the server: its [Message] methods, inherited ones too, get the messages of
/// that id from Start until OnDestroy. SendMessage does not depend on this object, so it still works
/// after the object is closed.
/// </summary>
public class BaseController : MonoBehaviour
{
	public virtual void Start()
	{
		LoadEvents();
	}

	public virtual void OnDestroy()
	{
		ClearEvents();
	}

	protected void LoadEvents()
	{
		ConnectionManager.Register(this);
	}

	protected void ClearEvents()
	{
		ConnectionManager.Unregister(this);
	}

	protected void SendMessage(MessageOut message)
	{
		ConnectionManager.Instance.Send(message);
	}
}
