/*
 * Emoji picker shown at a given position: Init clears the list and fills it with 30 Emoji items
 * named 1.png to 30.png. Picking one sends it to the current table as a chat message and closes
 * the picker; the close button just closes it.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[Prefab(name = "Prefabs/View/Emoji/EmojiViewPrefab", siblingIndex = 99)]
public class EmojiViewPrefab : BaseDialog<EmojiView, EmojiViewPrefab>
{
    public GameObject item;
    public GameObject list;
	public GameObject gridView;
	public Button btnClose;

	protected override void Prepare ()
	{
		base.Prepare ();

		// data.pos is applied as a local position, relative to the grid's parent.
		gridView.transform.localPosition = data.pos;
	}

	protected override void Init ()
	{
        AppUtils.RemoveAllChild(list);
        for (int i = 1; i <= 30; i++)
        {
            // The name keeps the .png extension; Emoji strips it for the resource lookup.
            String emoji = i + ".png";
            GameObject copy = Instantiate(item, list.transform);
            copy.transform.localScale = new Vector3(1, 1, 1);
            copy.GetComponent<Emoji>().Show(emoji);
			copy.GetComponent<Emoji>().SetTableInfo(data.tableInfo);
            copy.GetComponent<Emoji>().RegisterClick(emojiClick =>
            {
				CSChat cSChat = new CSChat ();

				ChatInfo chatInfo = new ChatInfo ();
				chatInfo.emoji = emojiClick;
				// CHAT_TYPE_GAME and MSG_TYPE_EMOJI mark a table emoji; the table info routes it to
				// the current table.
				chatInfo.chatType = CSChat.CHAT_TYPE_GAME;
				chatInfo.msgType = CSChat.MSG_TYPE_EMOJI;
				cSChat.chatInfo = chatInfo;
				cSChat.tableInfo = data.tableInfo;

				SendMessage (cSChat);

                Close();
            });
        }

		btnClose.onClick.AddListener(OnCloseClick);
	}

	private void OnCloseClick() 
	{
		Close ();
	}
}
