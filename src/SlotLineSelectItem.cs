using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One payline in the line picker: its number, shown from 1, and a grid of 3 rows by 5 reels
/// (cells[row * 5 + reel]) where only the cell of each reel's row is shown. highLight marks a
/// selected line.
/// </summary>
public class SlotLineSelectItem : MonoBehaviour
{
	public Text lblLineId;
	public GameObject[] cells;
	public GameObject highLight;

	public void FillData(int[] line, int lineId)
	{
		lblLineId.text = (lineId + 1).ToString();
		for (int i = 0; i < cells.Length; i++) {
			cells[i].SetActive(line[i % 5] == i / 5);
		}
	}

	public void SetSelect(bool selected)
	{
		highLight.SetActive(selected);
	}
}
