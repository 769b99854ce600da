/*
 * Top-rank dialog with one tab per ranking type and a paged list. Selecting a tab highlights it,
 * shows its title and requests page 1 with nearMe set; the page control then requests other pages
 * of the same tab. OnSCGetTopRank handles the reply: it updates the page control, rebuilds the
 * rows from the item template and hides the loading indicator that each request showed.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab(name = "Prefabs/Dialog/TopRank/DialogTopRankPrefab", siblingIndex = 100)]
public class DialogTopRankPrefab : BaseDialog<DialogTopRank, DialogTopRankPrefab>
{
	private static string TAG = typeof(DialogTopRankPrefab).Name;
	private static int PAGE_SIZE = 6;

	public Button buttonClose;
	public Button[] tabButtons;
	public GameObject[] tableTitles;
	public GameObject item;
	public GameObject list;
    /// <summary>
    /// Tab of the last request; the page callback reads it so page changes stay on the selected
    /// tab.
    /// </summary>
    int tabId;
    public GameObject pageControl; 
	protected override void Init()
    {
		for (var index = 0; index < tabButtons.Length; index++)
		{
			// Copied into a per-iteration local because a C# for variable is shared by all
			// closures; without it every button would pass tabButtons.Length.
			int tabId = index;
			Button tabButton = tabButtons[index];
			tabButton.onClick.AddListener(() => { 
				OnTabButtonClick(tabId);
			});
		}

		buttonClose.onClick.AddListener(OnCloseClick);
		// Opens on the tab from the dialog data; an index outside tabButtons highlights no tab but
		// still sends the request.
		OnTabButtonClick(data.tab);
		pageControl.GetComponent<PageControlPrefab>().SetButtonClickCallback((int page) =>
		{
			Singleton<DialogService>.Instance.ShowLoading();
            //send message request
            CSGetTopRank csGetTopRank = new CSGetTopRank();
            csGetTopRank.type = this.tabId;
            csGetTopRank.page = page;
            csGetTopRank.pageSize = PAGE_SIZE;
			csGetTopRank.nearMe = 0;
            SendMessage(csGetTopRank);

		});

	}



	public void OnCloseClick()
	{
		Close();
	}

	public void OnTabButtonClick(int tabId)
	{
		for (var i = 0; i < tabButtons.Length; i++)
		{
			Button button = tabButtons[i];
			// Child 0 is the unselected look and child 1 the selected look; tableTitles is indexed
			// in step, so it needs at least as many entries as tabButtons.
			button.transform.GetChild(0).gameObject.SetActive(i != tabId);
			button.transform.GetChild(1).gameObject.SetActive(i == tabId);
			tableTitles[i].SetActive(i == tabId);
		}

		Singleton<DialogService>.Instance.ShowLoading();
		this.tabId = tabId;
		CSGetTopRank csGetTopRank = new CSGetTopRank();
		csGetTopRank.type = tabId;
		csGetTopRank.page = 1;
		csGetTopRank.pageSize = PAGE_SIZE;
		csGetTopRank.nearMe = 1; //get  near my rank
		SendMessage(csGetTopRank);
		
		
	}

	[Message("SC_GET_TOP_RANK", true)]
	public void OnSCGetTopRank(SCGetTopRank sCGetTopRank)
	{
		pageControl.GetComponent<PageControlPrefab>().SetPage(sCGetTopRank.page, sCGetTopRank.pageCount);
		AppUtils.RemoveAllChild(list);
		var rankInfos = sCGetTopRank.rankInfos;
		// A null list leaves the rows cleared, and loading is still hidden.
		if (rankInfos != null)
		{
			for (int i = 0; i < rankInfos.Length; i++)
			{
				RankInfo rankInfo = rankInfos[i];
				var itemRankObject = Instantiate(item, list.transform);
				itemRankObject.transform.localScale = new Vector3(1, 1, 1);
				var itemRankPrefab = itemRankObject.GetComponent<ItemRankPrefab>();
				itemRankPrefab.FillData(rankInfo);
                if (i == rankInfos.Length - 1)
                {
					itemRankPrefab.ShowLine(false);
				}
			}
		}
			
		Singleton<DialogService>.Instance.HideLoading();
	}
}

public class ItemRankPrefab : BaseController
{
	private static string TAG = typeof(ItemRankPrefab).Name;

	public Text textRank;
	public Text textName;
	public Text textValue;
	public RawImage imgAvatar;
	public Flag flag;
    public GameObject line;
	public void FillData(RankInfo rankInfo)
	{
		textRank.text = "" +  rankInfo.rank;
		textName.text = "" + rankInfo.userInfo.name;
		textValue.text = "" + rankInfo.value;
		if (rankInfo.userInfo.userId == Singleton<GameManager>.Instance.me.userId)
		{
			SetMe();
		}
		
		AppUtils.LoadAvatar(imgAvatar, rankInfo.userInfo.avatar);
		flag.LoadFlag(rankInfo.country);
	}

	public void SetMe()
	{
		textRank.color = Color.green;
		textName.color = Color.green;
		textValue.color = Color.green;
	}

	public void ShowLine(bool show)
    {
        line.SetActive(show);
    }
}
