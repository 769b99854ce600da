/// <summary>
/// Message tagged CS_LEAVE_JACKPOT that carries a game id and a long bet.
/// </summary>
[MessageAttribute("CS_LEAVE_JACKPOT", true)]
public class CSLeaveJackpot : MessageOut
{
    public int gameId { get; set; }
    public long bet { get; set; }

}
