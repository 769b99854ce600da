/*
 * Bet button showing a formatted amount that it passes to the callback when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniSicboItemBetPrefab : BaseController
{
	private static string TAG = typeof(MiniSicboItemBetPrefab).Name;

	public Text textBet;
	private long bet;
	public System.Action<long> ActionBetClick;

	public void FillData(long bet, System.Action<long> callback)
	{
		this.ActionBetClick = callback;
		this.bet = bet;
		textBet.text = AppUtils.FormatCoin(bet);
		// Each FillData call adds another listener, so one click runs the callback once per call.
		transform.GetChild(0).GetComponent<Button>().onClick.AddListener(OnBetClick);
	}

	public void OnBetClick()
	{
		ActionBetClick(bet);
	}
}
