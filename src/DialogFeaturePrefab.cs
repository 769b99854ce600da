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
        
        // While waitingReview is set, the card top-up tab is hidden and a request for it falls back
        // to the IAP tab.
        // Both tabs use the store view.
        if (Singleton<GameManager>.Instance.appConfig.waitingReview)
        {
            tabButtons[DialogFeature.TAB_CARD_TOP_UP].gameObject.SetActive(false);
            data.tab = data.tab == DialogFeature.TAB_CARD_TOP_UP ? DialogFeature.TAB_IAP : data.tab;
        }

        OnTabButtonClick(data.tab);

    }

    public void OnCloseClick()
    {
        Close();
    }

    public void OnTabButtonClick(int tabId)
    {
        // The history tab opens a separate history dialog and leaves the current tab and its
        // highlight as they are.
        if (tabId == DialogFeature.TAB_HISTORY)
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogHistory(DialogHistory.TAB_PLAY_GAME));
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
        // The IAP and card top-up tabs must have a StoreView on their prefab. They pick its IAP or
        // card panel after InitTab.
        if (tabId == DialogFeature.TAB_CARD_TOP_UP) {
            go.GetComponent<StoreView>().ShowTabCard();
        }else if (tabId == DialogFeature.TAB_IAP) {
            go.GetComponent<StoreView>().ShowTabIAP();
        }
    }
}
