/// <summary>
/// Full user profile as received from the server; User.Parse copies all thirteen of its fields into
/// a User.
/// </summary>
public class DetailUserInfo {

	public DetailUserInfo() {
	}

	public int userId { get; set; }

	public string username { get; set; }

	public string name { get; set; }

	public int type { get; set; }

	public long coin { get; set; }

	public string avatar { get; set; }

	public string email { get; set; }

	public int active { get; set; }

	public string country { get; set; }

	public long exp { get; set; }

	/// <summary>
	/// SCUpdateExp later overwrites the User's copies of exp, needExp and progressLevel, so these
	/// values hold only until then.
	/// </summary>
	public long needExp { get; set; }

	public int level { get; set; }

	public float progressLevel { get; set; }
}
