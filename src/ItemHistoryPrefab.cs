/*
 * One history row: FillData writes coin and balance through AppUtils.FormatCoin, the description
 * as given and created through AppUtils.FormatDate, and ShowLine toggles the separator.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

public class ItemHistoryPrefab : BaseController
{
    private static string TAG = typeof(ItemHistoryPrefab).Name;
    public Text textCoin;
    public Text textBalance;
    public Text textDescription;
    public Text textDate;
    public GameObject line;
    public void FillData(HistoryInfo historyInfo)
    {
        textCoin.text = AppUtils.FormatCoin(historyInfo.coin);
        textBalance.text = AppUtils.FormatCoin(historyInfo.balance);
        textDescription.text = historyInfo.des;
        textDate.text = AppUtils.FormatDate(historyInfo.created);
    }

    public void ShowLine(bool show)
    {
        // DialogHistoryPrefab passes false here only for the last row.
        line.SetActive(show);
    }
}
