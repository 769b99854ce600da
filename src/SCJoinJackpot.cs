/// <summary>
/// Incoming jackpot list for a game and bet, with no Execute override.
/// </summary>
[Message(OptCode.SC_JOIN_JACKPOT)]
public class SCJoinJackpot : MessageIn {

	public SCJoinJackpot() {
	}

	public int gameId { get; set; }

	public long bet { get; set; }

	public JackpotInfo[] jackpotInfos {get;set;}
}
