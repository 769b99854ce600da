/*
 * Profile tab. InitTab wires the three edit buttons and fills the fields from GameManager.me.
 * Every successful SC_UPDATE_INFO refills them, so changes made in the avatar panel or the name
 * and email dialogs show up here. Avatar editing uses the embedded ChooseAvatarView, while name
 * and email open separate dialogs through DialogService.
 */
using UnityEngine;
using UnityEngine.UI;
using BeldaVik.Common.Util;

public class ProfileView : TabViewBase
{
    private static string TAG = typeof(ProfileView).Name;
    public Text textUsername;
    public Text textName;
    public Text textID;
    public Text textCoin;
    public Text textEmail;
    public Text textLevel;
    public Text textSumLevel;
    public Button buttonEditAvatar;
    public Button buttonEditEmail;
    public Button buttonEditName;
    public RawImage imgAvatar;
    public Flag flag;
    public ChooseAvatarView chooseAvatarView;

    public override void InitTab() {
        buttonEditAvatar.onClick.AddListener(OnEditAvatarClick);
        buttonEditEmail.onClick.AddListener(OnEditEmailClick);
        buttonEditName.onClick.AddListener(OnEditNameClick);
        FillData();
    }

    [Message("SC_UPDATE_INFO", true)]
    public void OnSCUpdateInfo(SCUpdateInfo sCUpdateInfo) {
        // The refresh ignores the reply's content and rereads GameManager.me, so it shows whatever
        // that object holds at this moment.
        if (sCUpdateInfo.IsSuccess())
        {
            FillData();
        }
    }

    private void FillData() {
        // With no user loaded, nothing is written and the prefab texts stay.
        if (Singleton<GameManager>.Instance.me != null)
        {
            textUsername.text = Singleton<GameManager>.Instance.me.username;
            textName.text = Singleton<GameManager>.Instance.me.name;
            textID.text = Singleton<GameManager>.Instance.me.userId.ToString();
            textCoin.text = AppUtils.FormatCoin(Singleton<GameManager>.Instance.me.coin);
            // Email and avatar are skipped when null, keeping the previous text or image. Username
            // and name are written even when null.
            if (Singleton<GameManager>.Instance.me.email != null)
            {
                textEmail.text = Singleton<GameManager>.Instance.me.email;
            }
            textLevel.text = Singleton<GameManager>.Instance.me.level.ToString();
            // needExp goes through FormatCoin and into the sentence saying how much exp is needed
            // for the next level.
            textSumLevel.text = string.Format("{0} exp để lên level tiếp theo", AppUtils.FormatCoin(Singleton<GameManager>.Instance.me.needExp));
            if (Singleton<GameManager>.Instance.me.avatar != null)
            {
                AppUtils.LoadAvatar(imgAvatar, Singleton<GameManager>.Instance.me.avatar);
            }
            flag.LoadFlag(Singleton<GameManager>.Instance.me.country);

        }
    }

    private void OnEditAvatarClick() {
        // Opening the panel also triggers a fresh default-avatar request.
        chooseAvatarView.Show();
    }

    private void OnEditEmailClick() {
        Singleton<DialogService>.Instance.ShowDialog(new DialogEditEmail());
    }

    private void OnEditNameClick() {
        Singleton<DialogService>.Instance.ShowDialog(new DialogEditName());
    }
}
