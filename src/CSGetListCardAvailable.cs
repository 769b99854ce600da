/// <summary>
/// Message tagged CS_GET_LIST_CARD_AVALIABLE with no fields, spelled as shown in the tag.
/// </summary>
[MessageAttribute("CS_GET_LIST_CARD_AVALIABLE", true)]
public class CSGetListCardAvailable : MessageOut
{
}
