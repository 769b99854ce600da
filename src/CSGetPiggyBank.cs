/// <summary>
/// Message tagged CS_GET_PIGGY_BANK with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_GET_PIGGY_BANK", true)]
public class CSGetPiggyBank : MessageOut
{
}
