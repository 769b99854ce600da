/// <summary>
/// The client's user model, filled from server data by two Parse overloads: the detail overload
/// copies every profile field, and the short one copies only id, name, avatar and coin.
/// </summary>
public class User {

	public User() {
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

	public long needExp { get; set; }

	public int level { get; set; }

	public float progressLevel { get; set; }

	/// <summary>
	/// detailUserInfo must be non-null; every field is overwritten, including exp and level, which
	/// SCUpdateExp and SCUpdateLevel also set.
	/// </summary>
	public void Parse(DetailUserInfo detailUserInfo) {
		userId = detailUserInfo.userId;
		username = detailUserInfo.username;
		name = detailUserInfo.name;
		type = detailUserInfo.type;
		coin = detailUserInfo.coin;
		avatar = detailUserInfo.avatar;
		email = detailUserInfo.email;
		active = detailUserInfo.active;
		country = detailUserInfo.country;
		exp = detailUserInfo.exp;
		needExp = detailUserInfo.needExp;
		level = detailUserInfo.level;
		progressLevel = detailUserInfo.progressLevel;
	}

	/// <summary>
	/// Leaves username, type, email, exp, level and the remaining fields untouched, so calling it
	/// on an existing User keeps their old values.
	/// </summary>
	public void Parse(UserInfo userInfo) {
		userId = userInfo.userId;
		name = userInfo.name;
		avatar = userInfo.avatar;
		coin = userInfo.coin;
	}
}
