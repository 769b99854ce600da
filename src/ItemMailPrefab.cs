/*
 * One inbox row: FillData keeps the InboxInfo, renders title and content as one rich-text line,
 * and wires the row and its delete button. Tapping the row opens DialogMailDetail; delete asks for
 * confirmation, then sends CSDeleteInbox.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

public class ItemMailPrefab : BaseController
{
    private static string TAG = typeof(ItemMailPrefab).Name;
    public Text textContent;
    public Button buttonDelete;
    public GameObject line;
    private InboxInfo inboxInfo;
    private const string TITLE_COLOR = "#ffae00ff";
    private const string CONTENT_COLOR = "#ffffffff";
    private const string TITLE_COLOR_READED = "#ffae00AA";
    private const string CONTENT_COLOR_READED = "#ffffffAA";

    public void FillData(InboxInfo inboxInfo)
    {
        this.inboxInfo = inboxInfo;

        string titleColor = TITLE_COLOR;
        string contentColor = CONTENT_COLOR;
        // Only read == 1 switches to the *_READED colours; any other value keeps the normal ones.
        if (inboxInfo.read == 1)
        {
            titleColor = TITLE_COLOR_READED;
            contentColor = CONTENT_COLOR_READED;
        }

        textContent.text = "<color=" + titleColor + ">" + inboxInfo.title + ":</color> <color=" + contentColor + ">" + inboxInfo.content + "</color>";
        buttonDelete.onClick.AddListener(OnDeleteClick);

        // Needs a Button on the row's own GameObject; listeners are added on every FillData call,
        // and DialogMailPrefab calls it once per new row.
        gameObject.GetComponent<Button>().onClick.AddListener(OnGoDetailClick);
    }

    public void ShowLine(bool show)
    {
        line.SetActive(show);
    }

    public void OnGoDetailClick()
    {
        DialogService.Instance.ShowDialog(new DialogMailDetail(inboxInfo));
    }


    public void OnDeleteClick()
    {
        DialogService.Instance.ShowDialog(new DialogConfirm("Bạn chắc chắn muốn xóa?", (action) =>
        {
            // A null or cancel action fails this test, so nothing is sent.
            if (action == DialogConfirm.ACTION_OK)
            {
                CSDeleteInbox cSDeleteInbox = new CSDeleteInbox();
                cSDeleteInbox.inboxId = inboxInfo.inboxId;
                SendMessage(cSDeleteInbox);
            }
        }));
    }
}
