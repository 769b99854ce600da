using UnityEngine;

/// <summary>
/// Placeholder: one seat at a table, written with its own issue.
/// </summary>
public class Player : MonoBehaviour
{
	public int sit;
	public PlayerInfo player;
	public Emoji emoji;
	public GameObject infoView;

	public void ShowInfo(PlayerInfo playerInfo)
	{
		player = playerInfo;
	}

	public void OutGame()
	{
		player = null;
	}

	public void UpdateTitle(PlayerTitle playerTitle)
	{
	}

	public void UpdateBalance(long balance)
	{
	}

	public void UpdateCoin(long coin, long balance)
	{
	}
}
