/// <summary>
/// Message tagged CS_GET_LIST_AVATAR_DEF with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_GET_LIST_AVATAR_DEF", true)]
public class CSGetListAvatarDefault : MessageOut
{
}
