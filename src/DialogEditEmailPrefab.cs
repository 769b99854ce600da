/*
 * Dialog for editing the user's email. Init wires both buttons and pre-fills the input with the
 * current email when one is known. OnOkClick rejects empty input, then sends an email-change
 * request behind a loading indicator. The dialog stays open after a successful change until the
 * close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("Prefabs/Dialog/Feature/Profile/EditInfo/DialogEditEmailPrefab" , siblingIndex = 100)]
public class DialogEditEmailPrefab : BaseDialog<DialogEditEmail, DialogEditEmailPrefab>
{
    private static string TAG = typeof(DialogEditEmailPrefab).Name;
    public Button buttonOk;
    public Button buttonClose;
    public InputField input;

    protected override void Init() {
        buttonOk.onClick.AddListener(OnOkClick);
        buttonClose.onClick.AddListener(OnCloseClick);
        // With no user, or a user with no email, the field keeps the prefab's text.
        if (Singleton<GameManager>.Instance.me != null)
        {
            if (Singleton<GameManager>.Instance.me.email != null)
            {
                input.text = Singleton<GameManager>.Instance.me.email;
            }
        }
    }

    public void OnOkClick()
    {
        string email = input.text;
        // Only emptiness is checked here; nothing on the client validates the address format.
        if (email == null || email.Length == 0)
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Trường không được để trống"));
        }
        else
        {
            // Loading stays up until an SC_UPDATE_INFO arrives, and the handler below hides it on
            // any reply.
            Singleton<DialogService>.Instance.ShowLoading();
            CSUpdateInfo csUpdateInfo = new CSUpdateInfo();
            csUpdateInfo.email = email;
            // The request carries a single action, so the reply's hasAction check can tell this
            // change apart from others.
            csUpdateInfo.actions =new int[] {CSUpdateInfo.ACTION_CHANGE_EMAIL};
            SendMessage(csUpdateInfo);
        }
    }

    public void OnCloseClick() {
        Close();
    }

    [Message("SC_UPDATE_INFO",true)]
    public void OnSCUpdateInfo( SCUpdateInfo sCUpdateInfo) {
        // The success notice appears only for replies carrying ACTION_CHANGE_EMAIL. Loading is
        // hidden on every SC_UPDATE_INFO, including failures and other actions.
        if (sCUpdateInfo.IsSuccess() && sCUpdateInfo.hasAction(CSUpdateInfo.ACTION_CHANGE_EMAIL))
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Thành công"));
        }
        Singleton<DialogService>.Instance.HideLoading();
    }
}
