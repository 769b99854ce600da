/*
 * Incoming message carrying the default avatar list as an array of strings.
 */
using UnityEngine;

[Message(OptCode.SC_GET_LIST_AVATAR_DEF)]
public class SCGetListAvatarDefault : MessageIn {

	private static string TAG = typeof(SCGetListAvatarDefault).Name;

	public SCGetListAvatarDefault() {
	}

	public string[] avatars { get; set; }
}
