/// <summary>
/// User settings: language, sound, music and notification flags, and an int rate; CSUpdateSetting
/// sends the object whole.
/// </summary>
[System.Serializable]
public class SettingInfo {

	public SettingInfo() {
	}

    public string language { get; set; }

    public bool sound { get; set; }

	public bool music { get; set; }

	public bool notification { get; set; }

	public int rate { get; set; }
}
