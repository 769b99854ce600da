/*
 * Shows one selectable avatar. FillData loads the image, highlights it when it matches the current
 * user's avatar and wires the click, and a click requests an avatar change. Each successful
 * avatar-change reply recomputes the highlight, so the selected cell lights up and the others dim.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChooseAvatarItem : BaseController
{
    private static string TAG = typeof(ChooseAvatarItem).Name;
    public RawImage imgAvatar;
    public GameObject highLight;
    private string avatar;

    public void FillData(string avatar) {
        this.avatar = avatar;
        AppUtils.LoadAvatar(imgAvatar, avatar);
        // If there is no user or no avatar, no cell is highlighted.
        highLight.SetActive(Singleton<GameManager>.Instance.me!=null&& Singleton<GameManager>.Instance.me.avatar !=null && Singleton<GameManager>.Instance.me.avatar.Equals(avatar));
        // Each call adds one more listener, and ChooseAvatarView calls this once per new cell.
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick() {
        CSUpdateInfo csUpdateInfo = new CSUpdateInfo();
        csUpdateInfo.avatar = avatar;
        csUpdateInfo.actions =new int[] {CSUpdateInfo.ACTION_CHANGE_AVATAR};
        // No loading indicator is shown, and the highlight changes only when the reply arrives.
        SendMessage(csUpdateInfo);
    }

    [Message("SC_UPDATE_INFO", true)]
    public void OnSCUpdateInfo(SCUpdateInfo sCUpdateInfo) {
        if (sCUpdateInfo.IsSuccess() && sCUpdateInfo.hasAction(CSUpdateInfo.ACTION_CHANGE_AVATAR))
        {
            highLight.SetActive(Singleton<GameManager>.Instance.me!=null && Singleton<GameManager>.Instance.me.avatar!=null && Singleton<GameManager>.Instance.me.avatar.Equals(avatar));
        }
    }
}
