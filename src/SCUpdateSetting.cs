/*
 * Incoming settings message carrying a SettingInfo, with no Execute override.
 */
using UnityEngine;

[Message(OptCode.SC_UPDATE_SETTING)]
public class SCUpdateSetting : MessageIn {

	private static string TAG = typeof(SCUpdateSetting).Name;

	public SCUpdateSetting() {
	}

    public SettingInfo settingInfo { get; set; }
}
