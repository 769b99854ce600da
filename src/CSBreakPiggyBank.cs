/// <summary>
/// Outgoing message tagged CS_BREAK_PIGGY_BANK; the constructor fills the access token, the
/// purchase receipt and the integer platform.
/// </summary>
[MessageAttribute("CS_BREAK_PIGGY_BANK", true)]
public class CSBreakPiggyBank : MessageOut
{
    public CSBreakPiggyBank(string accessToken, string receipt, int platform)
    {
        this.accessToken = accessToken;
        this.receipt = receipt;
        this.platform = platform;
    }

    public string accessToken { get; set; }
    public string receipt { get; set; }
    public int platform { get; set; }
}
