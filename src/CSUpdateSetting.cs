/// <summary>
/// Outgoing message carrying a whole SettingInfo object under CS_UPDATE_SETTING.
/// </summary>
[Message(OptCode.CS_UPDATE_SETTING)]
public class CSUpdateSetting : MessageOut {

	public CSUpdateSetting() {
	}

	public SettingInfo settingInfo { get; set; }

}
