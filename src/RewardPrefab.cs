/*
 * Reward dialog: Init shows the uppercased content and formatted coin amount when data is present,
 * wires the close button and plays the reward sound; closing plays a coin sound before Close.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

[Prefab(name = "Prefabs/View/Reward/RewardPrefab", siblingIndex = 100)]
public class RewardPrefab : BaseDialog<RewardData, RewardPrefab>
{

    public Text textContent;
    public Text textCoin;
    public Button buttonClose;

    private static String TAG = typeof(RewardPrefab).Name;

    protected override void Init()
    {
        
        if (data != null)
        {
            textContent.text = data.content.ToUpper();
            textCoin.text = AppUtils.FormatCoin(data.coin);
        }

        buttonClose.onClick.AddListener(OnCloseClick);

        // Played on every Init, even when data is null.
        SoundManager.Instance.PlaySound(SoundManager.Sound.GET_REWARD, false);
    }

    void OnCloseClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.Sound.GET_COIN_1, false);

        Close();
    }
}
