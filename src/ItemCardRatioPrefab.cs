/*
 * One row of the card-to-coin ratio grid. Create loads the row prefab from Resources, attaches it
 * under the given parent, resets its scale and position, and writes the card amount and its coin
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCardRatioPrefab : MonoBehaviour {

    public Text card;
    public Text coin;

    public static ItemCardRatioPrefab Create(CardValueInfo info, Transform parent)
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/Dialog/Feature/Store/ItemCardRatioPrefab", typeof(GameObject))) as GameObject;
        ItemCardRatioPrefab item = obj.GetComponent<ItemCardRatioPrefab>();
        // Assigning transform.parent keeps the world transform, which is why local scale and
        // position are reset right after.
        item.transform.parent = parent;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.ShowData(info);
        return item;
    }

    private void ShowData(CardValueInfo info)
    {
        card.text = AppUtils.FormatCoin(info.amount);
        // The coin text is FormatCoin's output followed by " BIT".
        coin.text = string.Format("{0} BIT", AppUtils.FormatCoin(info.coin));
    }

}
