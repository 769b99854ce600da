/// <summary>
/// Current coin amount of the jackpot named by a JackpotId.
/// </summary>
public class JackpotInfo {

	public JackpotInfo() {
	}

	public JackpotId jackpotId { get; set; }

	public long coin { get; set; }

}
