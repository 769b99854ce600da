/// <summary>
/// Identifies a jackpot by its pair of game id and bet amount.
/// </summary>
public class JackpotId {

	public JackpotId() {
	}

	public int gameId { get; set; }

	public long bet { get; set; }

}
