/*
 * Paged inbox dialog: Init loads page 1 and hooks the page control to RequestGetListInbox, which
 * remembers the page and sends CSGetListInbox with PAGE_SIZE rows. The SC_GET_LIST_INBOX reply
 * rebuilds the rows, or shows the no-mail text when the list is empty. An SC_DELETE_INBOX reply
 * reloads the remembered page.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/Mail/DialogMailPrefab", siblingIndex = 99)]
public class DialogMailPrefab : BaseDialog<DialogMail, DialogMailPrefab>
{
    private static string TAG = typeof(DialogMailPrefab).Name;
    public Button buttonClose;

    public GameObject itemMail;

    public GameObject listMail;

    public GameObject textNoMailBoxFound;

    private static int PAGE_SIZE = 6;

    public GameObject pageControl;

    /// <summary>
    /// Starts at 0, but the first request in Init sets it to 1; OnSCDeleteInbox reuses it.
    /// </summary>
    private int page = 0;
    private int tabId;

    protected override void Init()
    {
        buttonClose.onClick.AddListener(OnCloseClick);

        RequestGetListInbox(1);

        pageControl.GetComponent<PageControlPrefab>().SetButtonClickCallback((page) =>
        {
            RequestGetListInbox(page);
        });
    }

    //=================CLICK================
    public void OnCloseClick()
    {
        AppUtils.Log(TAG, "OnCloseClick");
        Close();
    }

    private void RequestGetListInbox(int page)
    {
        this.page = page;

        DialogService.Instance.ShowLoading();

        CSGetListInbox cSGetListInbox = new CSGetListInbox();
        cSGetListInbox.page = page;
        cSGetListInbox.pageSize = PAGE_SIZE;
        SendMessage(cSGetListInbox);
    }

    [Message("SC_GET_LIST_INBOX", true)]
    public void OnSCGetListInbox(SCGetListInbox sCGetListInbox)
    {
        pageControl.GetComponent<PageControlPrefab>().SetPage(sCGetListInbox.page, sCGetListInbox.pageCount);
        AppUtils.RemoveAllChild(listMail);
        InboxInfo[] inboxInfos = sCGetListInbox.inboxInfos;
        // Null and empty lists are treated alike: the list stays cleared and the empty-state text
        // shows.
        if (inboxInfos == null || inboxInfos.Length == 0)
        {
            textNoMailBoxFound.SetActive(true);
        }
        else
        {
            textNoMailBoxFound.SetActive(false);
            for (int i = 0; i < inboxInfos.Length; i++)
            {
                InboxInfo inboxInfo = inboxInfos[i];
                GameObject itemMailObject = Instantiate(itemMail, listMail.transform);
                itemMailObject.transform.localScale = new Vector3(1, 1, 1);

                ItemMailPrefab itemMailPrefab = itemMailObject.GetComponent<ItemMailPrefab>();
                itemMailPrefab.FillData(inboxInfo);
                // Every row except the last shows its separator line.
                itemMailPrefab.ShowLine(i != inboxInfos.Length - 1);
            }

        }

        DialogService.Instance.HideLoading();
    }

    [Message("SC_DELETE_INBOX", true)]
    public void OnSCDeleteInbox(SCDeleteInbox sCDeleteInbox)
    {
        // Refetches the same page after a delete; e.g. a delete while on page 3 requests page 3
        // again.
        RequestGetListInbox(page);
    }
}
