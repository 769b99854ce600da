using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label counting whole seconds down to 0 on the frame loop; at 0 it calls the callback given to
/// StartCountDown, then the finish event. The two flags and the float change nothing here.
/// </summary>
public class TextCountDown : MonoBehaviour
{
	public event Action finish;

	private float remaining;
	private bool counting;
	private Action onFinish;

	public void StartCountDown(int seconds, bool b1, float delay, bool b2 = false)
	{
		StartCountDown(seconds, null, b1, delay, b2);
	}

	public void StartCountDown(int seconds, Action onFinish, bool b1, float delay, bool b2)
	{
		this.onFinish = onFinish;
		remaining = seconds;
		counting = true;
		SetText(seconds.ToString());
	}

	public void StopCountDown()
	{
		counting = false;
	}

	public void SetText(string text)
	{
		GetComponent<Text>().text = text;
	}

	void Update()
	{
		if (!counting) {
			return;
		}
		remaining -= Time.deltaTime;
		if (remaining > 0) {
			SetText(((int)Math.Ceiling(remaining)).ToString());
			return;
		}
		counting = false;
		SetText("0");
		if (onFinish != null) {
			onFinish();
		}
		if (finish != null) {
			finish();
		}
	}
}
