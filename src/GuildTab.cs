using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Placeholder: one game's tab in the guide, written with its own issue.
/// </summary>
public class GuildTab : MonoBehaviour
{
	public Toggle toggle;

	public static GuildTab Create(GameId gameId)
	{
		GameObject go = new GameObject(gameId.ToString());
		GuildTab tab = go.AddComponent<GuildTab>();
		tab.toggle = go.AddComponent<Toggle>();
		return tab;
	}
}
