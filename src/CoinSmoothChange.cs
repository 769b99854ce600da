using UnityEngine;

/// <summary>
/// Placeholder: a number that rolls to its new value, written with its own issue.
/// </summary>
public class CoinSmoothChange : MonoBehaviour
{
	public void SetNumber(long value, float seconds)
	{
	}
}
