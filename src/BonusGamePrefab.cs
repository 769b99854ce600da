/*
 * Dialog offering free bonus-game turns: Init writes the bonus count into an uppercased message
 * and wires both buttons, and each button closes the dialog and then reports its choice through
 * the optional ButtonCallback on the data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

[Prefab(name = "Prefabs/View/BonusGame/BonusGamePrefab", siblingIndex = 100)]
public class BonusGamePrefab : BaseDialog<BonusGame, BonusGamePrefab>
{

    public Text textContent;
    public Button buttonOk;
    public Button buttonClose;

    private static String TAG = typeof(BonusGamePrefab).Name;



    protected override void Init()
    {
        if (data != null)
        {
            textContent.text = string.Format("Bạn được chơi miễn phí {0} lượt game bonus", data.bonus).ToUpper();
        }
        buttonOk.onClick.AddListener(OnOkClick);
        buttonClose.onClick.AddListener(OnCloseClick);
    }

    void OnOkClick()
    {
        // Close runs first, so the dialog is already closing when the callback fires; with a null
        // callback the click only closes the dialog.
        Close();
        if (data.ButtonCallback != null)
        {
            // ACTION_OK reports the OK button and ACTION_CANCEL the close button; callers tell the
            // two choices apart by this value alone.
            data.ButtonCallback.Invoke(BonusGame.ACTION_OK);
        }
    }

    void OnCloseClick()
    {
        Close();
        if (data.ButtonCallback != null)
        {
            data.ButtonCallback.Invoke(BonusGame.ACTION_CANCEL);
        }
    }
}
