/// <summary>
/// Message tagged CS_JOIN_JACKPOT that carries a game id and a long bet.
/// </summary>
[MessageAttribute("CS_JOIN_JACKPOT", true)]
public class CSJoinJackpot : MessageOut
{
    public int gameId { get; set; }
    public long bet { get; set; }
}
