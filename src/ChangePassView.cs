/*
 * Collects the old, new and retyped passwords, checks them on the client and sends a
 * change-password request. The SC_UPDATE_INFO reply hides the loading indicator and shows either a
 * success notice or the server's message. InitTab has to run first, because it is what wires the
 * button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChangePassView : TabViewBase
{
    private static string TAG = typeof(ChangePassView).Name;
    public InputField ipOldPass;
    public InputField ipNewPass;
    public InputField ipConfirmPass;
    public Button buttonChangePass;

    public override void InitTab() {
        buttonChangePass.onClick.AddListener(OnChangePassClick);
    }

    private void OnChangePassClick() {
        string oldPass = ipOldPass.text;
        string newPass = ipNewPass.text;
        string retypePass = ipConfirmPass.text;

        // An empty field is reported before the two new passwords are compared, so the mismatch
        // notice appears only when all three fields are filled.
        if (oldPass.Length == 0 || newPass.Length == 0 || retypePass.Length == 0)
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Trường không được để trống"));
        }
        else if (!newPass.Equals(retypePass))
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Password không trùng nhau"));
        }
        else
        {
            // Loading stays visible until an SC_UPDATE_INFO reply reaches OnSCUpdateInfo.
            Singleton<DialogService>.Instance.ShowLoading();
            CSUpdateInfo csUpdateInfo = new CSUpdateInfo();
            csUpdateInfo.actions = new int[] { CSUpdateInfo.ACTION_CHANGE_PASS };
            csUpdateInfo.oldPass = oldPass;
            csUpdateInfo.newPass = newPass;
            SendMessage(csUpdateInfo);
        }
    }

    [Message("SC_UPDATE_INFO", true)]
    public void OnSCUpdateInfo(SCUpdateInfo sCUpdateInfo) {
        // No action flag is checked here, so any SC_UPDATE_INFO this view receives produces a
        // notice, whatever change it answers.
        Singleton<DialogService>.Instance.HideLoading();
        if (sCUpdateInfo.IsSuccess())
        {
            Singleton<DialogService>.Instance.ShowNotify("Thành công");
        }
        else
        {
            Singleton<DialogService>.Instance.ShowNotify(sCUpdateInfo.msg);
        }
    }

}
