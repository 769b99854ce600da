/// <summary>
/// Message tagged CS_ENTER_GIFT_CODE that carries a single code string.
/// </summary>
[MessageAttribute("CS_ENTER_GIFT_CODE", true)]
public class CSEnterGiftCode : MessageOut
{
    public string code { get; set; }
}
