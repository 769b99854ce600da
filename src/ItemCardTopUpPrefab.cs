/*
 * Creates a card top-up item from a Resources prefab and returns its component. ShowData writes
 * nothing, so the item shows only what the prefab holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class ItemCardTopUpPrefab : MonoBehaviour {

    public RawImage cardBackground;

    /// <summary>
    /// Being an instance method, Create must be called on an existing item, and the new object gets
    /// no parent.
    /// </summary>
    public ItemCardTopUpPrefab Create(CardTopUpInfo info)
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/Dialog/Feature/Store/ItemCardTopUpType", typeof(GameObject))) as GameObject;
        ItemCardTopUpPrefab card = obj.GetComponent<ItemCardTopUpPrefab>();
        card.ShowData(info);
        return card;
    }

    private void ShowData(CardTopUpInfo info)
    {
    }
}
