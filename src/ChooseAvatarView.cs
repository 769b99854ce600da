/*
 * A panel that lists the default avatars. Show makes it visible and asks the server for the list.
 * The SC_GET_LIST_AVATAR_DEF reply rebuilds the list with one ChooseAvatarItem per avatar. Closing
 * only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseAvatarView : BaseController
{
    public Button buttonClose;
    public GameObject item;
    public GameObject list;

    public virtual void Start() {
        base.Start();
        buttonClose.onClick.AddListener(OnCloseClick);
    }

    public void Show() {
        gameObject.SetActive(true);
        // The list is requested again on every Show rather than kept from an earlier reply.
        CSGetListAvatarDefault csGetListAvatarDefault =new CSGetListAvatarDefault();
        SendMessage(csGetListAvatarDefault);
    }

    public void OnCloseClick() {
        gameObject.SetActive(false);
    }

    [Message("SC_GET_LIST_AVATAR_DEF", true)]
    public void OnSCGetListAvatarDefault(SCGetListAvatarDefault sCGetListAvatarDefault) {
        if (sCGetListAvatarDefault.IsSuccess())
        {
            // Clearing the old cells first keeps repeated Show calls from stacking duplicates. A
            // failed reply leaves the previous cells in place.
            AppUtils.RemoveAllChild(list);
            foreach (string avatar in sCGetListAvatarDefault.avatars)
            {
                GameObject go = Instantiate(item, list.transform);
                // Every new cell gets unit local scale.
                go.transform.localScale = new Vector3(1, 1, 1);
                ChooseAvatarItem chooseAvatarItem = go.GetComponent<ChooseAvatarItem>();
                chooseAvatarItem.FillData(avatar);

            }
        }
    }
}
