using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Placeholder: a bet chip, written with its own issue.
/// </summary>
public class Cash : MonoBehaviour
{
	public Toggle toggle;
	public long money;
	public int userId;

	public static Cash Create(int index, long money)
	{
		Cash cash = new GameObject("Cash").AddComponent<Cash>();
		cash.toggle = cash.gameObject.AddComponent<Toggle>();
		cash.money = money;
		return cash;
	}

	public static Cash Create(int index, int userId)
	{
		Cash cash = Create(index, 0L);
		cash.userId = userId;
		return cash;
	}

	public void MakeMini()
	{
	}

	public Cash Clone(int userId)
	{
		return Create(0, userId);
	}

	public Cash CloneWithMoney(int userId)
	{
		Cash cash = Create(0, userId);
		cash.money = money;
		return cash;
	}

	public void Move(Vector3 to, bool f = true)
	{
		transform.localPosition = to;
	}

	public void Move(Vector3 to, Action onComplete, bool f1 = false, float duration = 0.5f, bool f2 = false)
	{
		transform.localPosition = to;
		if (onComplete != null) {
			onComplete();
		}
	}
}
