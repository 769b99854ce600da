using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One game's tab in the guide, made from the tab prefab and named after its game.
/// </summary>
public class GuildTab : MonoBehaviour
{
	private const string PREFAB = "Prefabs/Dialog/Guild/GuildTab";

	public Toggle toggle;

	public static GuildTab Create(GameId gameId)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>(PREFAB));
		go.name = gameId.ToString();
		return go.GetComponent<GuildTab>();
	}
}
