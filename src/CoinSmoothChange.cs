using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin label that rolls from the number it shows to a new value over the given seconds, on the
/// frame loop.
/// </summary>
public class CoinSmoothChange : MonoBehaviour
{
	private long number;
	private long from;
	private long to;
	private float time;
	private float duration;

	public void SetNumber(long value, float seconds)
	{
		from = number;
		to = value;
		time = 0;
		duration = seconds;
	}

	void Update()
	{
		if (number == to) {
			return;
		}
		time += Time.deltaTime;
		number = time >= duration ? to : from + (long)((to - from) * (time / duration));
		GetComponent<Text>().text = AppUtils.FormatCoin(number);
	}
}
