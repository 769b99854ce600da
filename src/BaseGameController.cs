/*
 * Shared base for a game table screen. On Start it takes the current table from GameManager, asks
 * the server for the table session and wires the back, menu, chat and top-up buttons. The Message
 * attribute routes server messages to handlers that first drop anything for another game or table,
 * then update seats, chat emojis or the scene. Subclasses supply ClearGameplay and
 * OnGameStateNotify, and the latter gets each state change after roundId and currentState are
 * updated.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseGameController : BaseController {
    public Player[] players;

    [HideInInspector]
    public TableInfo tableInfo;

    public Button btnBack;
    public Button btnMenu;
    public Button btnChat;
    public Button btnTopup;
    public Transform notifyTranform;

    public Vector2 emojiViewPos = new Vector2(440,70);
    public Vector2 gameMenuPos = new Vector2(640,200);

    /// <summary>
    /// Holds the last state message for this table and stays an empty message until the first
    /// SC_STATE_NOTIFY arrives.
    /// </summary>
    protected SCStateNotify currentState = new SCStateNotify();

    public override void Start () {
        base.Start ();

        // tableInfo must be set before LoadTableSession, because that call sends it with the
        // session request.
        tableInfo = GameManager.Instance.mainTableInfo;
        LoadTableSession ();
        if(btnBack != null)
            btnBack.onClick.AddListener (OnClickBack);
        if(btnMenu != null)
            btnMenu.onClick.AddListener (OnClickMenu);
        if(btnChat != null)
            btnChat.onClick.AddListener (OnClickChat);
        if(btnTopup != null)
            btnTopup.onClick.AddListener (OnClickTopup);
    }

    protected virtual void OnClickBack () {
        // Leaving needs confirmation. Only OK sends CSLeaveGame, and the scene changes only when
        // the SC_LEAVE_GAME reply for this table arrives.
        DialogService.Instance.ShowDialog(new DialogConfirm("Bạn chắc chắn muốn thoát game?", (action) => { 
            if(action == DialogResult.OK) {
                CSLeaveGame leaveGame = new CSLeaveGame ();
                leaveGame.tableInfo = tableInfo;
                SendMessage (leaveGame);     
            }
        }));
    }

    protected virtual void OnClickMenu() {
        if(tableInfo != null)
            DialogService.Instance.ShowDialog(new GameMenu(tableInfo,gameMenuPos));
    }

    protected virtual void OnClickChat() {
        if(tableInfo != null)
            DialogService.Instance.ShowDialog(new EmojiView(tableInfo,emojiViewPos));
    }

    protected virtual void OnClickTopup() {
        DialogService.Instance.ShowDialog(new DialogFeature(DialogFeature.TAB_CARD_TOP_UP));
    }

    protected void ShowToast(Toast toast) {
        toast.parent = notifyTranform;
        DialogService.Instance.ShowDialog (toast);
    }

    public void LoadTableSession () {
        var csGetTableSession = new CSGetTableSession ();
        csGetTableSession.tableInfo = tableInfo;
        SendMessage (csGetTableSession);
    }

    /// <summary>
    /// Pausing clears the table through the subclass. Resuming asks for the session again so it can
    /// be rebuilt, but only while the socket is connected.
    /// </summary>
    protected virtual void OnApplicationPause(bool isPause) {
        if(isPause) {
            ClearGameplay();
        } else if(!ConnectionManager.SocketDisconnected) {
            LoadTableSession();
        }
    }

    #region Receive Message
    [Message (MessageId.SC_JOIN_GAME_NOTIFY, true)]
    public void OnSCJoinGameNotify (SCJoinGameNotify joinGameNotify) {
        if (!IsGameAndTable (joinGameNotify.tableInfo)) {
            return;
        }
        PlayerJoinGame (joinGameNotify.playerInfo);
        SoundManager.Instance.PlaySound(SoundManager.Sound.JOIN_GAME);
    }

    [Message (MessageId.SC_LEAVE_GAME_NOTIFY, true)]
    public void OnSCLeaveGameNotify (SCLeaveGameNotify leaveGameNotify) {
        if (!IsGameAndTable (leaveGameNotify.tableInfo)) {
            return;
        }
        PlayerLeaveGame (leaveGameNotify.userId);
        SoundManager.Instance.PlaySound(SoundManager.Sound.LEAVE_GAME);
    }

    [Message (MessageId.SC_LEAVE_GAME, true)]
    public void OnSCLeaveGame (SCLeaveGame sCLeaveGame) {
        if (!IsGameAndTable (sCLeaveGame.tableInfo))
            return;

        GameManager.Instance.ChangeScene(EScene.Home);
    }

    [Message (MessageId.SC_STATE_NOTIFY, true)]
    public void OnSCStateChange (SCStateNotify sCStateNotify) {
        if (!IsGameAndTable (sCStateNotify.tableInfo)) {
            return;
        }

        // roundId is copied before OnGameStateNotify so the subclass sees the new round.
        tableInfo.roundId = sCStateNotify.tableInfo.roundId;
        currentState = sCStateNotify;
        OnGameStateNotify (sCStateNotify.state, sCStateNotify.time);
    }

    [Message (MessageId.SC_CHAT2, true)]
    public void OnSCChat (SCChat sCChat) {
        // The emoji shows only on a successful reply whose chat type and message type both equal
        // Chat.CHAT_GLOBAL, and only on the local player's seat.
        if (sCChat.IsSuccess ()) {
            if (sCChat.chatInfo == null)
                return;

            if (sCChat.chatInfo.chatType != Chat.CHAT_GLOBAL)
                return;

            if (sCChat.chatInfo.msgType != Chat.CHAT_GLOBAL)
                return;
            
            //CHAT VAO INGAME
            if(MainPlayer != null)
                MainPlayer.emoji.ShowAndEffect(sCChat.chatInfo.emoji); 
        }
    }

    [Message (MessageId.SC_CHAT_NOTIFY2, true)]
    public void OnSCChatNotify (SCChatNotify sCChatNotify) {
        if (sCChatNotify.chatInfo == null)
            return;

        if (sCChatNotify.chatInfo.chatType != Chat.CHAT_GLOBAL)
            return;

        if (sCChatNotify.chatInfo.msgType != Chat.CHAT_GLOBAL)
            return;

        //CHAT VAO INGAME
        var player = GetPlayer (sCChatNotify.chatInfo.userInfo.userId);
        if(player != null)
            player.emoji.ShowAndEffect(sCChatNotify.chatInfo.emoji);
    }
    #endregion

    private void PlayerLeaveGame (int userId) {
		if (players == null || players.Length == 0)
			return;

		var player = GetPlayer (userId);
        if(player != null) {
            player.OutGame();
        }
	}

    protected virtual void PlayerJoinGame (PlayerInfo playerInfo) {
        if (players == null || players.Length == 0)
            return;

        // Single needs exactly one seat with the joining player's sit and throws otherwise, so
        // seats must be numbered before joins arrive.
        players.Single(pl => pl.sit == playerInfo.sit).ShowInfo(playerInfo);
    }

    protected abstract void ClearGameplay();

    /// <summary>
    /// Both the game id and the table id must match, and tableInfo must already be set.
    /// </summary>
    protected bool IsGameAndTable (TableInfo info) {
        return tableInfo.gameId == info.gameId && tableInfo.tableId == info.tableId;
    }

    #region Player Position
    public Player MainPlayer {
        get { return GetPlayer (GameManager.Instance.me.userId); }
    }

    public Player GetPlayer (int userId) {
        for (int i = 0; i < players.Length; i++) {
            // Empty seats have a null player and are skipped. The first match wins, and null means
            // the user is not seated.
            if (players[i].player != null && players[i].player.userInfo.userId == userId) {
                return players[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Wraps a seat number into 0..MaxPlayer-1; values already in range pass through unchanged.
    /// </summary>
    private int CalculatePlayerPosition (int Position, int MaxPlayer) {
        int max = MaxPlayer - 1;

        return Position > max ?
            Position % MaxPlayer :
            Position;
    }

    /// <summary>
    /// Gives seat slot i the sit mainUser.sit + i, wrapped, so slot 0 holds the local user's sit.
    /// With 4 seats and sit 2, the slots get 2, 3, 0 and 1.
    /// </summary>
    protected void CalculatePlayerPosition (PlayerInfo mainUser) {
        for (int i = 0; i < players.Length; i++) {
            Player player = players[i];
            int sit = (mainUser.sit) + i;
            player.sit = CalculatePlayerPosition (sit, players.Length);
        }
    }

    protected void SortPlayerSit (List<PlayerInfo> playerInfos) {
        // The list must contain the local user's entry, because that entry anchors the rotation.
        var mainUser = playerInfos.Find (pl => pl.userInfo.userId == GameManager.Instance.me.userId);
		CalculatePlayerPosition (mainUser);
    }
    #endregion

    protected abstract void OnGameStateNotify (int state, long timeRemaining);
}
