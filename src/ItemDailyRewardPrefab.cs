using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class ItemDailyRewardPrefab : BaseController
{
    private static String  TAG =  typeof(ItemDailyRewardPrefab).Name;
    public Text textDay;
    public Text textCoin;
    public Toggle toggleClamp;
    public Button buttonItem;
    public Sprite itemEnable;
    public Sprite itemDisable;
    public Image imageReward;
    public Sprite[] iconRewards;
    private DailyRewardInfo dailyRewardInfo;

    /// <summary>
    /// Each call adds another click listener, and OnClickItem calls this method again, so every
    /// claim adds one more handler.
    /// </summary>
    public void FillData(DailyRewardInfo dailyRewardInfo) {
        this.dailyRewardInfo = dailyRewardInfo;
        buttonItem.onClick.AddListener(OnClickItem);
        textDay.text = string.Format("Ngày {0}" ,dailyRewardInfo.day).ToUpper();
        textCoin.text = AppUtils.FormatCoin(dailyRewardInfo.coin);

        // Day 1 uses icon 0, and days past the array length wrap around: with 7 icons, day 8 uses
        // icon 0. A day of 0 or less gives a negative index.
        imageReward.GetComponent<Image>().sprite = iconRewards[(dailyRewardInfo.day - 1) % iconRewards.Length];
        imageReward.GetComponent<Image>().SetNativeSize();

        // STATE_CLAMPED shows the checked mark, STATE_CLAMP_ABLE shows it unchecked and claimable,
        // and STATE_DISABLE hides it with the disabled sprite. Other values leave the visuals
        // unchanged.
        if (dailyRewardInfo.state == DailyRewardInfo.STATE_CLAMPED)
        {
            toggleClamp.gameObject.SetActive(true);
            toggleClamp.isOn = true;
            buttonItem.GetComponent<Image>().sprite = itemEnable;
        }
        else if (dailyRewardInfo.state == DailyRewardInfo.STATE_CLAMP_ABLE)
        {
            toggleClamp.gameObject.SetActive(true);
            toggleClamp.isOn = false;
            buttonItem.GetComponent<Image>().sprite = itemEnable;
        }
        else if (dailyRewardInfo.state == DailyRewardInfo.STATE_DISABLE)
        {
            toggleClamp.gameObject.SetActive(false);
            buttonItem.GetComponent<Image>().sprite = itemDisable;
        }
    }

    private void OnClickItem()
    {
        // Only STATE_CLAMP_ABLE can be claimed. The item is marked claimed and the reward shown
        // before the server answers, and nothing reverts it on failure.
        if (dailyRewardInfo.state == DailyRewardInfo.STATE_CLAMP_ABLE)
        {
            dailyRewardInfo.state = DailyRewardInfo.STATE_CLAMPED;
            FillData(dailyRewardInfo);
            CSClampReward csClampReward = new CSClampReward();
            csClampReward.action = CSClampReward.ACTION_CLAMP_DAILY_REWARD;
            SendMessage(csClampReward);
            Singleton<DialogService>.Instance.ShowDialog(new RewardData("Quà điểm danh" , dailyRewardInfo.coin));
        }
        
    }
}
