/*
 * Level-up dialog: Init shows the uppercased content and formatted coin amount when data is
 * present, wires the close button and plays the level-up sound; closing plays a coin sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

[Prefab(name = "Prefabs/View/LevelUp/LevelUpPrefab", siblingIndex = 100)]
public class LevelUpPrefab : BaseDialog<LevelUp, LevelUpPrefab>
{

    public Text textContent;
    public Text textCoin;
    public Button buttonClose;

    private static String TAG = typeof(LevelUpPrefab).Name;

    protected override void Init()
    {
        
        if (data != null)
        {
            textContent.text = data.content.ToUpper();
            textCoin.text = AppUtils.FormatCoin(data.coin);
        }

        buttonClose.onClick.AddListener(OnCloseClick);

        SoundManager.Instance.PlaySound(SoundManager.Sound.UP_LEVEL, false);
    }

    void OnCloseClick()
    {
        // The coin sound starts before Close so it plays as the dialog goes away.
        SoundManager.Instance.PlaySound(SoundManager.Sound.GET_COIN_1, false);

        Close();
    }
}
