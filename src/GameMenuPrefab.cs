/*
 * In-game menu placed at data.pos: each button closes the menu first, then Info opens the rules
 * URL for the table's game and Setting opens the settings dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Prefab(name = "Prefabs/View/GameMenu/GameMenuPrefab", siblingIndex = 99)]
public class GameMenuPrefab : BaseDialog<GameMenu, GameMenuPrefab>
{

    public Button buttonInfo;
    public Button buttonSetting;
    public Button btnClose;

    protected override void Prepare()
    {
        base.Prepare();

        dialog.transform.localPosition = data.pos;
    }

    protected override void Init()
    {
        buttonInfo.onClick.AddListener(OnInfoClick);
        buttonSetting.onClick.AddListener(OnSettingClick);
        btnClose.onClick.AddListener(OnCloseClick);
    }

    void OnInfoClick()
    {
		Close();
        // The table's integer gameId is cast to GameId to choose which game's rules URL opens.
        Application.OpenURL(AppUtils.GetRuleUrl((GameId)data.tableInfo.gameId));
    }

    void OnSettingClick()
    {
        Close();
        DialogService.Instance.ShowDialog(new DialogSetting());
    }

    void OnCloseClick()
    {
        Close();
    }
}
