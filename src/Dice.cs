using UnityEngine;

/// <summary>
/// Placeholder: one die, written with its own issue.
/// </summary>
public class Dice : MonoBehaviour
{
	public void SetDice(int face)
	{
	}
}
