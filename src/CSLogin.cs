/// <summary>
/// Login message tagged CS_LOGIN carrying username, password, an integer type, an access token and
/// a third token.
/// </summary>
[MessageAttribute("CS_LOGIN", true)]
public class CSLogin : MessageOut
{
    public string username { get; set; }
    public string password { get; set; }
    public int type { get; set; }
    public string accessToken { get; set; }
    public string thirdToken { get; set; }
}
