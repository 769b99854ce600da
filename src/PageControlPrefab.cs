/*
 * Pager bar: SetPage stores and shows the current page and count, and hides the arrows that cannot
 * move. Each arrow click passes its target page, kept between 1 and pageCount, to the pageClick
 * callback. Until SetPage runs, page is -1 and every click is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class PageControlPrefab : MonoBehaviour
{
    public Button buttonLastLeft;
    public Button buttonLeft;
    public Button buttonNumber;
    public Button buttonRight;
    public Button buttonLastRight;
	public Text textPage;

    public Action<int> pageClick;

    private int pageCount;
    private int page = -1;

    public void Start()
    {
        buttonLastLeft.onClick.AddListener(OnLastLeftClick);
        buttonLeft.onClick.AddListener(OnLeftClick);
        buttonRight.onClick.AddListener(OnRightClick);
        buttonLastRight.onClick.AddListener(OnLastRightClick);
    }

    public void SetButtonClickCallback(Action<int> pageClick)
    {
        this.pageClick = pageClick;

    }

    public void SetPage(int page, int pageCount)
    {
		textPage.text = page.ToString();
        this.page = page;
        this.pageCount = pageCount;
        // Pages are 1-based; with page 2 of 3, left and right show while both last buttons hide,
        // since 2 > 2 and 2 < 2 are false.
        buttonLeft.gameObject.SetActive(page > 1);
        buttonLastLeft.gameObject.SetActive(page > 2);
        buttonRight.gameObject.SetActive(page < pageCount);
        buttonLastRight.gameObject.SetActive(page < pageCount - 1);
    }

    public void OnLastLeftClick()
    {
        if(page == -1)
        {
            return;
        }

        if (pageClick != null)
        {
            pageClick(1);
        }
    }

    public void OnLeftClick()
    {
        if (page == -1)
        {
            return;
        }

        if (pageClick != null)
        {
            // On page 1 the target stays 1, so the callback gets the same page rather than 0.
            pageClick(page - 1  >= 1 ? page - 1 : page);
        }
    }

    public void OnNumberClick()
    {
        if (page == -1)
        {
            return;
        }
    }

    public void OnRightClick()
    {
        if (page == -1)
        {
            return;
        }

        if (pageClick != null)
        {
            pageClick(page + 1  <= pageCount ? page + 1 : page);
        }
    }

    public void OnLastRightClick()
    {
        if(page == -1)
        {
            return;
        }

        if (pageClick != null)
        {
            pageClick(pageCount);
        }
    }
}
