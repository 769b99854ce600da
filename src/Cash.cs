using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bet chip, made from the Prefabs/Game/Cash prefab. Made with a money value it is a chip of the
/// bet bar (its toggle joins the bar's group); made with a user id it is that user's chip on a gate.
/// index, the value's place in betConfigs, picks the look; -1 (a value not in the list) keeps the
/// prefab's own look.
/// </summary>
public class Cash : MonoBehaviour
{
	public Sprite[] sprites;
	public Text lblMoney;
	public long money;
	public int userId;
	public float miniScale = 0.5f;
	[SerializeField]
	private int index = -1;

	public Toggle toggle {
		get { return GetComponent<Toggle>(); }
	}

	private static Cash Make(int index)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Game/Cash", typeof(GameObject)));
		Cash cash = go.GetComponent<Cash>();
		cash.index = index;
		if (index >= 0) {
			cash.GetComponent<Image>().sprite = cash.sprites[index];
		}
		return cash;
	}

	public static Cash Create(int index, long money)
	{
		Cash cash = Make(index);
		cash.money = money;
		cash.lblMoney.text = money.withSuffix();
		return cash;
	}

	public static Cash Create(int index, int userId)
	{
		Cash cash = Make(index);
		cash.userId = userId;
		return cash;
	}

	/// <summary>
	/// Shrinks the chip to its size on a gate, where it is no longer a choice of the bet bar.
	/// </summary>
	public void MakeMini()
	{
		transform.localScale = Vector3.one * miniScale;
		toggle.interactable = false;
	}

	/// <summary>
	/// A new chip with the same look for that user, as the dealer pays it.
	/// </summary>
	public Cash Clone(int userId)
	{
		return Create(index, userId);
	}

	public Cash CloneWithMoney(int userId)
	{
		Cash cash = Clone(userId);
		cash.money = money;
		return cash;
	}

	public void Move(Vector3 to, bool f = true)
	{
		Move(to, null, f);
	}

	/// <summary>
	/// Tweens localPosition in the current parent's space (callers reparent first), then calls
	/// onComplete. The tables pass the two flags (sic bo true for a chip going into a gate); they
	/// change nothing here.
	/// </summary>
	public void Move(Vector3 to, Action onComplete, bool f1 = false, float duration = 0.5f, bool f2 = false)
	{
		transform.DOLocalMove(to, duration).OnComplete(() => {
			if (onComplete != null) {
				onComplete();
			}
		});
	}
}
