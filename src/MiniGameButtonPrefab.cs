/*
 * Floating button that opens the mini Sicbo game: the mouse callbacks tell a drag from a tap, and
 * the click handler ignores the click that ends a drag.
 */
using UnityEngine;
using UnityEngine.UI;


[Prefab(name = "Prefabs/View/FloatButton/MiniGameButtonPrefab", siblingIndex = 120)]
public class MiniGameButtonPrefab : BaseDialog<MiniGameButton, MiniGameButtonPrefab>
{
    public Vector3 StartPos = Vector3.zero;

    private static string TAG = typeof(MiniGameButtonPrefab).Name;

    private Vector3 startPos;
    private bool isDrag = false;

    protected override void Init()
    {

        gameObject.transform.localPosition = StartPos;

        GetComponent<Button>().onClick.AddListener(OnClick);

    }

    public void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }

        // Moving more than 5 units from the mouse-down position counts as a drag; for example, a
        // move of 3 units still opens the game on release.
        if (Vector3.Distance(startPos, gameObject.transform.localPosition) > 5)
        {
            isDrag = true;
        }
    }

    public void OnMouseDown()
    {
        startPos = gameObject.transform.localPosition;
    }

    private void OnClick()
    {
        if (isDrag)
        {
            isDrag = false;
            return;
        }

        DialogService.Instance.ShowDialog(new MiniGame((int)GameId.MINI_SICBO));
    }
}
