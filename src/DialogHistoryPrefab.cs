/*
 * Paged history dialog: Init wires the tab buttons and the page control, then loads page 1 of
 * data.tab. Every tab switch or page click sends CSGetHistory with the current tab as type and
 * PAGE_SIZE rows, and the SC_GET_HISTORY reply rebuilds the rows and the page control. The tabId
 * field remembers the last tab, so page clicks stay on it. The loading overlay is shown before
 * each request and hidden in the reply handler.
 */
using UnityEngine;
using UnityEngine.UI;
using com.tot.game;

[Prefab(name = "Prefabs/Dialog/History/DialogHistoryPrefab", siblingIndex = 100)]
public class DialogHistoryPrefab : BaseDialog<DialogHistory, DialogHistoryPrefab>
{
    private static string TAG = typeof(DialogHistoryPrefab).Name;
    public Button buttonClose;

    public Button[] tabButtons;

    public GameObject itemHistory;

    public GameObject listHistory;

    public GameObject pageControl;

    private int tabId;
    private static int PAGE_SIZE = 6;
    protected override void Init()
    {
        for (int i = 0; i < tabButtons.Length; i++)
        {
            // Copies i into a fresh local so each lambda keeps its own index; capturing i directly
            // would give every button the final loop value.
            int tabId = i;
            Button tabButton = tabButtons[i];
            tabButton.onClick.AddListener(() =>
            {
                OnTabButtonClick(tabId);
            });
        }
        buttonClose.onClick.AddListener(OnCloseClick);


        // Reads data.tab, so data must be set before Init; this marks the starting tab and
        // requests its first page.
        OnTabButtonClick(data.tab);

        pageControl.GetComponent<PageControlPrefab>().SetButtonClickCallback((page) =>
        {
            DialogService.Instance.ShowLoading();
            CSGetHistory cSGetHistory = new CSGetHistory();
            // Uses the field, not a captured value, so the request follows whichever tab was
            // picked last.
            cSGetHistory.type = this.tabId;
            cSGetHistory.page = page;
            cSGetHistory.pageSize = PAGE_SIZE;
            SendMessage(cSGetHistory);
        });
    }

    //=================CLICK================
    public void OnCloseClick()
    {
        Close();
    }

    public void OnTabButtonClick(int tabId)
    {
        for (int i = 0; i < tabButtons.Length; i++)
        {
            Button tabButton = tabButtons[i];
            // Child 0 is the unselected look and child 1 the selected one; e.g. tabId 1 with three
            // buttons shows child 1 only on the second button.
            tabButton.transform.GetChild(0).gameObject.SetActive(i != tabId);
            tabButton.transform.GetChild(1).gameObject.SetActive(i == tabId);

        }

        DialogService.Instance.ShowLoading();

        this.tabId = tabId;

        CSGetHistory cSGetHistory = new CSGetHistory();
        cSGetHistory.type = tabId;
        cSGetHistory.page = 1;
        cSGetHistory.pageSize = PAGE_SIZE;
        SendMessage(cSGetHistory);
    }

    [Message("SC_GET_HISTORY", true)]
    public void OnSCGetHistory(SCGetHistory sCGetHistory)
    {
        pageControl.GetComponent<PageControlPrefab>().SetPage(sCGetHistory.page, sCGetHistory.pageCount);
        AppUtils.RemoveAllChild(listHistory);
        HistoryInfo[] historyInfos = sCGetHistory.historyInfos;
        if (historyInfos != null)
        {
            for (int i = 0; i < historyInfos.Length; i++)
            {
                HistoryInfo historyInfo = historyInfos[i];
                GameObject itemHistoryObject = Instantiate(itemHistory, listHistory.transform);
                itemHistoryObject.transform.localScale = new Vector3(1, 1, 1);

                ItemHistoryPrefab itemHistoryPrefab = itemHistoryObject.GetComponent<ItemHistoryPrefab>();
                itemHistoryPrefab.FillData(historyInfo);
                // The last row hides its separator; six rows show lines on the first five.
                itemHistoryPrefab.ShowLine(i != historyInfos.Length - 1);
            }
        }
        DialogService.Instance.HideLoading();
    }
}
