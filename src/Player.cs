using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// One seat at a table. sit is the server seat this slot shows (BaseGameController rotates them so
/// slot 0 is the local user); player is null while the seat is empty. infoView is the panel with the
/// name, avatar and coin: it is hidden while the seat is empty, and payout chips fly into it.
/// </summary>
public class Player : MonoBehaviour
{
	public int sit;
	public PlayerInfo player;
	public Emoji emoji;
	public GameObject infoView;
	public Text lblName;
	public Text lblCoin;
	public RawImage imgAvatar;
	public Image title;
	public SpriteAtlas atlas;

	public void ShowInfo(PlayerInfo playerInfo)
	{
		player = playerInfo;
		infoView.SetActive(true);
		lblName.text = playerInfo.userInfo.name;
		AppUtils.LoadAvatar(imgAvatar, playerInfo.userInfo.avatar);
		UpdateBalance(playerInfo.userInfo.coin);
	}

	public void OutGame()
	{
		player = null;
		infoView.SetActive(false);
	}

	/// <summary>
	/// The badge's sprite is named after the title; none hides the badge.
	/// </summary>
	public void UpdateTitle(PlayerTitle playerTitle)
	{
		title.gameObject.SetActive(playerTitle != PlayerTitle.none);
		if (playerTitle != PlayerTitle.none) {
			title.sprite = atlas.GetSprite(playerTitle.ToString());
		}
	}

	public void UpdateBalance(long balance)
	{
		lblCoin.text = AppUtils.FormatCoin(balance);
	}

	/// <summary>
	/// The round's win (a loss is negative) pops up over the seat, then the balance is shown.
	/// </summary>
	public void UpdateCoin(long coin, long balance)
	{
		TextEffect effect = TextEffect.Create();
		effect.SetText((coin > 0 ? "+" : "") + AppUtils.FormatCoin(coin));
		effect.StartEffectAndDestroy(transform, Vector3.zero, new Vector3(0, 100, 0));
		UpdateBalance(balance);
	}
}
