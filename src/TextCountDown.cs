using System;
using UnityEngine;

/// <summary>
/// Placeholder: a countdown label, written with its own issue.
/// </summary>
public class TextCountDown : MonoBehaviour
{
	public Action finish;

	public void StartCountDown(int seconds, bool b1, float delay, bool b2 = false)
	{
	}

	public void StartCountDown(int seconds, Action onFinish, bool b1, float delay, bool b2)
	{
	}

	public void StopCountDown()
	{
	}

	public void SetText(string text)
	{
	}
}
