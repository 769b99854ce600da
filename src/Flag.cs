using UnityEngine;

/// <summary>
/// Placeholder: a country flag, written with its own issue.
/// </summary>
public class Flag : MonoBehaviour
{
	public void LoadFlag(string country)
	{
	}
}
