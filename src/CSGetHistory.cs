/// <summary>
/// Paged history request tagged CS_GET_HISTORY; its type sits beside three private TYPE constants
/// numbered 0 to 2.
/// </summary>
[MessageAttribute("CS_GET_HISTORY", true)]
public class CSGetHistory : MessageOut
{
    const int TYPE_PLAY_GAME = 0;
    const int TYPE_TOPUP = 1;
    const int TYPE_FREE_COIN = 2;
    public int type { get; set; }
    public int page { get; set; }
    public int pageSize { get; set; }
}
