/*
 * Lobby chat panel: Start wires the show, hide and send buttons, schedules a one-time delayed open
 * and asks the server for the lobby history. Outgoing text is stripped of accents and special
 * characters before it is sent. Incoming messages that pass the success checks, whether single or
 * from the history list, go through AppendChat, which keeps only lobby text and notify messages
 * and adds one ChatItemPrefab row for each.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using System;
using DG.Tweening;

public class ChatPrefab : BaseController {

	public Button buttonShow;
	public Button buttonHide;
	public GameObject viewChat;
	public InputField inputChat;
	public Button buttonSendChat;
	public GameObject listChat;
	public GameObject itemChat;
	public ScrollRect scrollRect;

    /// <summary>
    /// Static, so the automatic open happens only for the first ChatPrefab started while it is
    /// true, because Start sets it back to false.
    /// </summary>
    public static bool needShowChat = true;

    void Start () 
	{
        base.Start();

        viewChat.SetActive (false);
		buttonShow.onClick.AddListener (delegate {
			ShowChatView();
		});
		buttonHide.onClick.AddListener (delegate {
			// Hiding only tweens the scale to zero and leaves the view active; ShowChatView resets
			// the scale before growing it again.
			viewChat.transform.DOScale(0f, 0.3f);
		});

		buttonSendChat.onClick.AddListener (delegate {			
			String text = inputChat.text;
            if (text == null || text.Length == 0)
            {
                return;
            }
			
            // Cleaning can empty a message made only of removed characters, hence the second
            // check; such input is dropped without sending.
            text = AppUtils.RemoveSpecialCharacter(AppUtils.RemoveAccent(text));
            if (text == null || text.Length == 0)
            {
                return;
            }

            CSChat cSChat = new CSChat();
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.text = text;
            // MSG_TYPE_TEXT and CHAT_TYPE_MAIN_HALL mark a lobby user message; AppendChat and the
            // list handler drop anything with other values.
            chatInfo.msgType = CSChat.MSG_TYPE_TEXT;
            chatInfo.chatType = CSChat.CHAT_TYPE_MAIN_HALL;
            cSChat.chatInfo = chatInfo;

            SendMessage(cSChat);

			inputChat.text = string.Empty;
			// In ScrollRect normalized coordinates (0, 0) is the bottom-left corner, so the list
			// scrolls to its bottom.
			scrollRect.normalizedPosition = new Vector2 (0, 0);
        });

        if (needShowChat) 
        {
            needShowChat = false;
            StartCoroutine(DelayToShowChatView());
        }

        CSGetListChat csGetListChat = new CSGetListChat();
        csGetListChat.chatType = CSChat.CHAT_TYPE_MAIN_HALL;
        SendMessage(csGetListChat);
    }

	IEnumerator DelayToShowChatView()
	{
		yield return new WaitForSeconds (2);

		ShowChatView ();
	}
	
	private void ShowChatView() 
	{
		// Starting from scale zero makes every open, including the delayed one, pop out from
		// nothing over 0.3 seconds.
		viewChat.transform.localScale = Vector3.zero;
		viewChat.SetActive (true);
		viewChat.transform.DOScale (1f, 0.3f);
	}

	void AppendChat(ChatInfo chatInfo)
	{
        // Only lobby chat of user or notify messages is shown; table emoji chat uses
        // CHAT_TYPE_GAME.
        if (chatInfo.chatType != CSChat.CHAT_TYPE_MAIN_HALL)
        {
            return;
        }

        if (chatInfo.msgType != CSChat.MSG_TYPE_TEXT && chatInfo.msgType != CSChat.MSG_TYPE_NOTIFY)
        {
            return;
        }

		GameObject copy = Instantiate (itemChat, listChat.transform);
		copy.transform.localScale = new Vector3 (1, 1, 1);
        ChatItemPrefab chatItemPrefab = copy.GetComponent<ChatItemPrefab> ();
        chatItemPrefab.FillData(chatInfo);
	}

    [Message("SC_CHAT2", true)]
    public void OnSCChat(SCChat sCChat)
    {
        if (sCChat.IsSuccess())
        {
			AppendChat(sCChat.chatInfo);
        }
    }

    [Message("SC_CHAT_NOTIFY2", true)]
    public void OnSCChatNotify(SCChatNotify sCChatNotify)
    {
		AppendChat(sCChatNotify.chatInfo);
    }

    [Message("SC_GET_LIST_CHAT", true)]
    public void OnSCGetListChat(SCGetListChat sCGetListChat)
    {
        if (!sCGetListChat.IsSuccess()) 
        {
            return;
        }

        if (sCGetListChat.chatType != CSChat.CHAT_TYPE_MAIN_HALL)
        {
            return;
        }

        // Put chat into list chat
        if (sCGetListChat.chatInfos != null && sCGetListChat.chatInfos.Length > 0)
        {
            foreach (ChatInfo chatInfo in sCGetListChat.chatInfos)
            {                
				AppendChat(chatInfo);
            }
        }
    }
}
