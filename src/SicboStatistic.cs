/*
 * Keeps at most the ten newest dice results and shows one item view per result under list, built
 * all at once by FillData or one at a time by Add.
 */
using System.Collections.Generic;
using UnityEngine;

public class SicboStatistic : MonoBehaviour
{
    public GameObject list;
    public GameObject item;
    List<SicboResInfo> statistics = new List<SicboResInfo>();
    private List<SicboStatisticItem> items = new List<SicboStatisticItem>();

    public void Init(List<SicboResInfo> statistics)
    {
        this.statistics = statistics;
        // The passed list itself is trimmed from the front, e.g. 15 results lose their first 5,
        // leaving the newest ten.
        if (this.statistics.Count > 10)
        {
            this.statistics.RemoveRange(0, this.statistics.Count - 10);
        }

        FillData();
    }

    public void Add(SicboResInfo resInfo)
    {
        if (statistics == null)
            statistics = new List<SicboResInfo>();
        foreach (var sicboResInfo in statistics)
        {
            // A round already listed is ignored.
            if (sicboResInfo.roundId == resInfo.roundId)
            {
                return;
            }
        }
        statistics.Add(resInfo);
        // At the eleventh result the oldest is dropped and the ten existing views are refilled in
        // order rather than a new view being made.
        if (statistics.Count > 10)
        {
            statistics.RemoveAt(0);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].FillData(statistics[i]);
            }

            return;
        }

        GameObject go = Instantiate(item, list.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        var sbsi = go.GetComponent<SicboStatisticItem>();
        sbsi.FillData(resInfo);
        items.Add(sbsi);
    }

    public void FillData()
    {
        AppUtils.RemoveAllChild(list);
        items.Clear();
        if (statistics == null)
            return;
        for (int i = 0; i < statistics.Count; i++)
        {
            var resInfo = statistics[i];

            GameObject go = Instantiate(item, list.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            var sbsi = go.GetComponent<SicboStatisticItem>();
            sbsi.FillData(resInfo);
            items.Add(sbsi);
        }
    }
}
