using UnityEngine;
using UnityEngine.UI;

[Prefab("Prefabs/Dialog/Feature/DialogFeaturePrefab" , siblingIndex = 100)]
public class DialogFeaturePrefab : BaseDialog<DialogFeature, DialogFeaturePrefab>
{
    private static string TAG = typeof(DialogFeaturePrefab).Name;


    public Button buttonClose;
    public Button[] tabButtons;
    public GameObject tabViews;
    public GameObject[] tabViewPrefabs;

    /// <summary>
    /// Each button is bound to its own array index, copied into tabId per iteration so every lambda
    /// keeps its own value.
    /// </summary>
    protected override void Init()
    {
        for (int i = 0; i < tabButtons.Length; i++)
        {
            int tabId = i;
            Button tabButton = tabButtons[i];
            tabButton.onClick.AddListener(delegate() { OnTabButtonClick(tabId); });
        }
        buttonClose.onClick.AddListener(OnCloseClick);
        
        // While waitingReview is set, tab 3 is hidden and a request for it falls back to tab 2.
        // Both tabs use the store view.
        if (Singleton<GameManager>.Instance.appConfig.waitingReview)
        {
            tabButtons[3].gameObject.SetActive(false);
            data.tab = data.tab == 3 ? 2 : data.tab;
        }

        OnTabButtonClick(data.tab);

    }

    public void OnCloseClick()
    {
        Close();
    }

    public void OnTabButtonClick(int tabId)
    {
        // Tab 4 opens a separate history dialog and leaves the current tab and its highlight as
        // they are.
        if (tabId == 4)
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogHistory(0));
            return;
        }
        for (int i = 0; i < tabButtons.Length; i++)
        {
            Button tabButton = tabButtons[i];

            // Child 0 of each tab button is the unselected look and child 1 the selected look.
            tabButton.transform.GetChild(0).gameObject.SetActive(i!= tabId);
            tabButton.transform.GetChild(1).gameObject.SetActive(i == tabId);
        }
        AppUtils.RemoveAllChild(tabViews);
        GameObject go = Instantiate(tabViewPrefabs[tabId], tabViews.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.GetComponent<TabViewBase>().InitTab();
        // Tabs 2 and 3 must have a StoreView on their prefab. They pick its IAP or card panel
        // after InitTab.
        if (tabId == 3) {
            go.GetComponent<StoreView>().ShowTabCard();
        }else if (tabId ==2) {
            go.GetComponent<StoreView>().ShowTabIAP();
        }
    }
}
