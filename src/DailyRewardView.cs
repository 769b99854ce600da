/*
 * Daily reward tab. InitTab requests the reward list and shows loading. The SC_GET_DAILY_REWARD
 * reply replaces the list with one ItemDailyRewardPrefab per entry and then hides loading.
 */
using UnityEngine;

public class DailyRewardView : TabViewBase
{
    private static string TAG = typeof (DailyRewardView).Name;
    public GameObject listDailyReward;
    public GameObject itemDailyReward;

    public override void InitTab() {
        CSGetDailyReward csGetDailyReward = new CSGetDailyReward();
        SendMessage(csGetDailyReward);
        Singleton<DialogService>.Instance.ShowLoading();
    }

    [Message("SC_GET_DAILY_REWARD", true)]
    public void OnSCGetDailyReward(SCGetDailyReward sCGetDailyReward) {
     
        // The reply is drawn without a success check. Clearing first means a repeated reply
        // replaces the rows instead of adding to them.
        AppUtils.RemoveAllChild(listDailyReward);
        foreach (DailyRewardInfo dailyRewardInfo in sCGetDailyReward.dailyRewardInfos) {
            GameObject go = Instantiate(itemDailyReward, listDailyReward.transform);
            go.transform.localScale = new Vector3(1, 1, 1);
            ItemDailyRewardPrefab rewardItem = go.GetComponent<ItemDailyRewardPrefab>();
            rewardItem.FillData(dailyRewardInfo);
        }
        // Loading is hidden only after every row has been built.
        Singleton<DialogService>.Instance.HideLoading();
    }
}
