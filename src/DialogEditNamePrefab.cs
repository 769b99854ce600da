/*
 * Dialog for editing the display name. Init wires the buttons and pre-fills the input from the
 * current user's name when present. OnOkClick refuses empty input, then sends a name-change
 * request while loading is shown. The dialog remains open after success and closes only through
 * the close button.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("Prefabs/Dialog/Feature/Profile/EditInfo/DialogEditNamePrefab" , siblingIndex = 100)]
public class DialogEditNamePrefab : BaseDialog<DialogEditName, DialogEditNamePrefab>
{
    private static string TAG = typeof(DialogEditNamePrefab).Name;
    public Button buttonOk;
    public Button buttonClose;
    public InputField input;

    protected override void Init() {
        buttonOk.onClick.AddListener(OnOkClick);
        buttonClose.onClick.AddListener(OnCloseClick);
        // Without a user or stored name, the input keeps the prefab's text.
        if (Singleton<GameManager>.Instance.me != null)
        {
            if (Singleton<GameManager>.Instance.me.name != null)
            {
                input.text = Singleton<GameManager>.Instance.me.name;
            }
        }
    }

    public void OnOkClick()
    {
        string name = input.text;
        // A blank name stops here with a notice, and nothing is sent.
        if (name == null || name.Length == 0)
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Trường không được để trống"));
        }
        else
        {
            // The loading indicator is cleared by OnSCUpdateInfo whenever the next update reply
            // comes in.
            Singleton<DialogService>.Instance.ShowLoading();
            CSUpdateInfo csUpdateInfo = new CSUpdateInfo();
            csUpdateInfo.name = name;
            // Only the name field and ACTION_CHANGE_NAME are set, which lets the reply handler
            // recognise a name change.
            csUpdateInfo.actions =new int[] {CSUpdateInfo.ACTION_CHANGE_NAME};
            SendMessage(csUpdateInfo);
        }
    }

    public void OnCloseClick() {
        Close();
    }

    [Message("SC_UPDATE_INFO",true)]
    public void OnSCUpdateInfo( SCUpdateInfo sCUpdateInfo) {
        // The success notice appears only for a name change. Loading is hidden on any
        // SC_UPDATE_INFO reply.
        if (sCUpdateInfo.IsSuccess() && sCUpdateInfo.hasAction(CSUpdateInfo.ACTION_CHANGE_NAME))
        {
            Singleton<DialogService>.Instance.ShowDialog(new DialogNotify("Thành công"));
        }
        Singleton<DialogService>.Instance.HideLoading();
    }
}
