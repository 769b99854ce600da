/*
 * Guide dialog with one toggle tab per GameId value, all in one ToggleGroup; the tab matching
 * data.gameId starts selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "DialogGuildPrefab", siblingIndex = 99)]
public class DialogGuildPrefab : BaseDialog<DialogGuild, DialogGuildPrefab>
{
    private static string TAG = typeof(DialogGuildPrefab).Name;
    public Button buttonClose;

    public ToggleGroup tabContainer;

    /// <summary>
    /// Start builds a Baccarat guide only when no opener has shown one; an opener's gameId stays.
    /// </summary>
    public void Start()
    {
        if (data != null) return;
        data = new DialogGuild(GameId.BACCARAT);
        Init();
    }

    protected override void Init()
    {
        buttonClose.onClick.AddListener(OnCloseClick);
        // Enum.GetValues yields every GameId in declared order, so each enum value gets a tab;
        // joining tabContainer lets the group keep a single tab on.
        foreach (GameId gameId in Enum.GetValues(typeof(GameId)))
        {
            GuildTab tab = GuildTab.Create(gameId);
            tab.transform.SetParent(tabContainer.transform);
            tab.transform.localScale = Vector3.one;
            tab.toggle.group = tabContainer;
            tab.toggle.isOn = gameId == data.gameId;
        }

    }

    //=================CLICK================
    public void OnCloseClick()
    {
        Close();
    }


}
