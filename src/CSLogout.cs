/// <summary>
/// Message tagged CS_LOGOUT with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_LOGOUT", true)]
public class CSLogout : MessageOut
{
}
