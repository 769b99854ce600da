/*
 * Dialog that shows twenty slot line previews in a four by five grid and sends line choices to the
 * server. FillData builds the grid once and marks the lines whose ids are in selectedLineIds. The
 * four choice buttons send a CSSlotSetLines with the chosen ids and do not change the grid
 * themselves, while close only hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hiển thị màn hình chọn line hiện có
/// </summary>
public class SlotDialogLineSelect : BaseController
{
    public GameObject item;
    public GameObject background;
    private GameObject[][] gridLineSelectItems;
    public Button buttonEvenLines;
    public Button buttonOddLines;
    public Button buttonChooseAll;
    public Button buttonRemoveAll;
    public Button buttonClose;

    public override void Start()
    {
        base.Start();
        buttonEvenLines.onClick.AddListener(OnEvenLinesClick);
        buttonOddLines.onClick.AddListener(OnOddLinesClick);
        buttonChooseAll.onClick.AddListener(OnChooseAllClick);
        buttonRemoveAll.onClick.AddListener(OnRemoveAllClick);
        buttonClose.onClick.AddListener(OnCloseClick);
    }

    private void OnCloseClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiển thị data vào grid dạng table có 4 hàng, 5 cột
    /// </summary>
    /// <param name="allLines">Tất cả các line, mỗi 1 line có 5 element</param>
    /// <param name="selectedLineIds">Id của các line đang chọn</param>
    public void FillData(int[][] allLines, int[] selectedLineIds)
    {
        // The grid is built on the first call only and reused afterwards.
        if (gridLineSelectItems == null)
        {
            float widthBackground = background.GetComponent<RectTransform>().sizeDelta.x;
            float heightBackground = background.GetComponent<RectTransform>().sizeDelta.y;
            // The background is cut into sixths; with a width of 600 each step is 100, so column
            // j=0 sits at x = 100 - 300 = -200 and j=4 at 200, and with a height of 600 row i=0
            // sits at y = 200 and i=3 at y = -100.
            float widthItemContainer = widthBackground / 6;
            float heightItemContainer = heightBackground / 6;

            gridLineSelectItems = new GameObject[4][];
            for (int i = 0; i < 4; i++)
            {
                var arr = new GameObject[5];
                for (int j = 0; j < 5; j++)
                {
                    GameObject go = GameObject.Instantiate(item, background.transform);
                    go.transform.localScale = new Vector3(1, 1.02f, 0);
                    go.transform.localPosition = new Vector3((j + 1) * widthItemContainer - widthBackground / 2
                        , -(i + 1) * heightItemContainer + heightBackground / 2, 0);
                    go.SetActive(true);
                    arr[j] = go;
                }

                gridLineSelectItems[i] = arr;
            }
        }

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                //tất cả các line, mỗi line có 5 element
                var lineId = i * 5 + j;
                gridLineSelectItems[i][j].GetComponent<SlotLineSelectItem>().FillData(allLines[lineId], lineId);

                //lineid nào nằm trong mảng lineId đang chọn thì đánh dấu đã select
                var isSelected = false;
                // A linear scan; an empty selectedLineIds leaves every line unselected.
                foreach (var t in selectedLineIds)
                {
                    if (t == lineId)
                    {
                        isSelected = true;
                        break;
                    }
                }

                gridLineSelectItems[i][j].GetComponent<SlotLineSelectItem>().SetSelect(isSelected);
            }
        }
    }

    /// <summary>
    /// Zero-based even indices are sent under the name Even: (Length + 1) / 2 of them, e.g. 5 lines
    /// give {0, 2, 4}.
    /// </summary>
    public void OnEvenLinesClick()
    {
        CSSlotSetLines csSlotSetLines = new CSSlotSetLines();
        csSlotSetLines.tableInfo = Singleton<GameManager>.Instance.mainTableInfo;
        // The count comes from SlotController.allLines rather than the array given to FillData.
        var lineIds = new int[(SlotController.allLines.Length + 1) / 2];
        int count = 0;
        for (int i = 0; i < SlotController.allLines.Length; i++)
        {
            if (i % 2 == 0)
            {
                lineIds[count] = i;
                count++;
            }
        }

        csSlotSetLines.lineIds = lineIds;
        SendMessage(csSlotSetLines);
    }

    public void OnOddLinesClick()
    {
        CSSlotSetLines csSlotSetLines = new CSSlotSetLines();
        csSlotSetLines.tableInfo = Singleton<GameManager>.Instance.mainTableInfo;
        // Odd indices number Length / 2, e.g. 5 lines give {1, 3} and 20 give the ten ids 1 to 19.
        var length = SlotController.allLines.Length / 2;
        var lineIds = new int[length];
        int count = 0;
        for (int i = 0; i < SlotController.allLines.Length; i++)
        {
            if (i % 2 == 1)
            {
                lineIds[count] = i;
                count++;
            }
        }

        csSlotSetLines.lineIds = lineIds;
        SendMessage(csSlotSetLines);
    }

    public void OnChooseAllClick()
    {
        CSSlotSetLines csSlotSetLines = new CSSlotSetLines();
        csSlotSetLines.tableInfo = Singleton<GameManager>.Instance.mainTableInfo;
        // Every id from 0 to Length - 1.
        var lineIds = new int[SlotController.allLines.Length];
        for (int i = 0; i < lineIds.Length; i++)
        {
            lineIds[i] = i;
        }

        csSlotSetLines.lineIds = lineIds;
        SendMessage(csSlotSetLines);
    }

    public void OnRemoveAllClick()
    {
        CSSlotSetLines csSlotSetLines = new CSSlotSetLines();
        csSlotSetLines.tableInfo = Singleton<GameManager>.Instance.mainTableInfo;
        // An empty id array is sent.
        csSlotSetLines.lineIds = new int[0];
        SendMessage(csSlotSetLines);
    }
}
