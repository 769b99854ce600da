using UnityEngine;

/// <summary>
/// Placeholder: the slot table, written with its own issue. allLines are the session's paylines.
/// </summary>
public class SlotController : MonoBehaviour
{
	public static int[][] allLines = new int[0][];
}
