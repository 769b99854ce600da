/// <summary>
/// Message tagged CS_FORGOT_PASS that carries only the account username.
/// </summary>
[MessageAttribute("CS_FORGOT_PASS", true)]
public class CSForgotPass : MessageOut
{
    public string username { get; set; }
}
