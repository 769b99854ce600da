using UnityEngine;

/// <summary>
/// Placeholder: one payline in the line picker, written with its own issue.
/// </summary>
public class SlotLineSelectItem : MonoBehaviour
{
	public void FillData(int[] line, int lineId)
	{
	}

	public void SetSelect(bool selected)
	{
	}
}
