/// <summary>
/// Message tagged CS_GET_LIST_INAPP with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_GET_LIST_INAPP", true)]
public class CSGetListInApp : MessageOut
{
}
