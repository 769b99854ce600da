/// <summary>
/// Message tagged CS_JOIN_MAIN with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_JOIN_MAIN", true)]
public class CSJoinMain : MessageOut
{
}
