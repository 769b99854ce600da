/*
 * Forwards jackpot info to its attached JackpotView for display.
 */
using UnityEngine;

using EasyMobile;

public class ItemJackpotInButtonGame : MonoBehaviour
{
	public JackpotView jackpotView;

	public void InitJackpot(JackpotInfo jackpotInfo)
	{
		jackpotView.InitJackpot (jackpotInfo);
	}
}
