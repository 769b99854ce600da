/// <summary>
/// Short user record of id, name, avatar and coin, copied by User.Parse.
/// </summary>
public class UserInfo {

	public UserInfo() {
	}

	public int userId { get; set; }

	public  string name { get; set; }

	public string avatar { get; set; }

	public long coin { get; set; }
}
