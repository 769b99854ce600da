/*
 * Statistic cell whose sprite is gateWinSprites at index gateWin, which must lie within the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniSicboItemStatisticPrefab : BaseController
{
	private static string TAG = typeof(MiniSicboItemStatisticPrefab).Name;

	public Sprite[] gateWinSprites;

	public void FillData (int gateWin)
	{
		GetComponent<Image> ().sprite = gateWinSprites [gateWin];
	}
}
