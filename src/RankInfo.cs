/// <summary>
/// One leaderboard row: a rank, a user, a value kept as a string, and a country.
/// </summary>
public class RankInfo {

	public RankInfo() {
	}

	public int rank { get; set; }

	public UserInfo userInfo { get; set; }

	public string value { get; set; }

	public string country { get; set; }

}
