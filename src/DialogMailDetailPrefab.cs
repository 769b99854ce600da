/*
 * Mail detail dialog: Init renders the InboxInfo title, created date and content into one
 * rich-text field, then sends CSReadInbox for its inboxId. Delete asks for confirmation and sends
 * CSDeleteInbox, and the SC_DELETE_INBOX reply closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/Mail/DialogMailDetailPrefab", siblingIndex = 99)]
public class DialogMailDetailPrefab : BaseDialog<DialogMailDetail, DialogMailDetailPrefab>
{
    private static string TAG = typeof(DialogMailDetailPrefab).Name;
    public Button buttonClose;

    public Button buttonDelete;
    private const int PAGE_SIZE = 5;

    public Text textTitle;

    public Text textTime;

    public Text textContent;

    private int page = 1;

    private const string TITLE_COLOR = "#ffae00ff";
    private const string TIME_COLOR = "#FFFFFF88";
    private const string CONTENT_COLOR = "#ffffffff";

    public void Start()
    {
        LoadEvents();
    }

    public void OnDestroy()
    {
        ClearEvents();
    }

    protected override void Init()
    {
        // Unity rich-text tags set colour and size for each part: title bold at 44, date italic at
        // 32, body at 40, one per line.
        textContent.text = "<color=" + TITLE_COLOR + "><b><size=44>" + data.inboxInfo.title + "</size></b></color>\n" +
            "<color=" + TIME_COLOR + "><i><size=32>" + AppUtils.FormatDate(data.inboxInfo.created) + "</size></i></color>\n" +
            "<color=" + CONTENT_COLOR + "><size=40>" + data.inboxInfo.content + "</size></color>";

        buttonClose.onClick.AddListener(OnCloseClick);
        buttonDelete.onClick.AddListener(OnDeleteClick);
        // Sent each time Init runs, reporting this mail by its inboxId.
        CSReadInbox cSReadInbox = new CSReadInbox();
        cSReadInbox.inboxId = data.inboxInfo.inboxId;
        SendMessage(cSReadInbox);
    }

    public void OnDeleteClick()
    {
        DialogService.Instance.ShowDialog(new DialogConfirm("Bạn chắc chắn muốn xóa?", (action) =>
        {
            // Cancel does nothing.
            if (action == DialogConfirm.ACTION_OK)
            {
                CSDeleteInbox cSDeleteInbox = new CSDeleteInbox();
                cSDeleteInbox.inboxId = data.inboxInfo.inboxId;
                SendMessage(cSDeleteInbox);
            }
        }));
    }

    public void OnCloseClick()
    {
        Close();
    }

    /// <summary>
    /// DialogMailPrefab also handles SC_DELETE_INBOX by reloading its page, so when both are open
    /// one reply closes this detail and refreshes the list.
    /// </summary>
    [Message("SC_DELETE_INBOX", true)]
    public void OnSCDeleteInbox(SCDeleteInbox sCDeleteInbox)
    {
        Close();
    }


}
