/*
 * Settings dialog that toggles sound, music and notifications, records a one-to-five star vote and
 * offers about and logout actions. Init wires every button and paints the toggles and stars from
 * the values AppUtils has stored. Each toggle or star handler writes the new value through
 * AppUtils, updates its own sprite, then sends GameManager's settingInfo in a CSUpdateSetting
 * message. Logout asks for confirmation first and only then closes, notifies, clears the cache and
 * returns to the login scene.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab(name = "Prefabs/Dialog/Setting/DialogSettingPrefab", siblingIndex = 100)]
public class DialogSettingPrefab : BaseDialog<DialogSetting, DialogSettingPrefab>
{
	private static string TAG = typeof(DialogSettingPrefab).Name;

	public Button buttonClose;
	public Button buttonMusic;
	public Button buttonNotification;
	public Button buttonSound;
	public Button buttonStar1;
	public Button buttonStar2;
	public Button buttonStar3;
	public Button buttonStar4;
	public Button buttonStar5;
	public Button buttonAboutUs;
	public Button buttonLogout;

	public Sprite starDisable;
	public Sprite starEnable;
	public Sprite toggleOn;
	public Sprite toggleOff;

	protected override void Init()
	{
		buttonClose.onClick.AddListener(OnCloseClick);
		buttonMusic.onClick.AddListener(OnMusicClick);
		buttonNotification.onClick.AddListener(OnNotificationClick);
		buttonSound.onClick.AddListener(OnSoundClick);
		buttonStar1.onClick.AddListener(OnStar1Click);
		buttonStar2.onClick.AddListener(OnStar2Click);
		buttonStar3.onClick.AddListener(OnStar3Click);
		buttonStar4.onClick.AddListener(OnStar4Click);
		buttonStar5.onClick.AddListener(OnStar5Click);
		buttonAboutUs.onClick.AddListener(OnAboutUsClick);
		buttonLogout.onClick.AddListener(OnLogoutClick);

		// Sprites come from the stored values rather than the prefab defaults, so the dialog opens
		// showing the current state.
		buttonSound.GetComponent<Image>().sprite = (AppUtils.IsOnSound() ? toggleOn : toggleOff);
		buttonMusic.GetComponent<Image>().sprite = (AppUtils.IsOnMusic() ? toggleOn : toggleOff);
		buttonNotification.GetComponent<Image>().sprite = (AppUtils.IsOnNotification() ? toggleOn : toggleOff);

		// The stored vote only restores the highlight, as the star handlers fill it, without saving
		// or sending it again. Values outside 1..5 leave all stars as laid out in the prefab.
		int voteStar = AppUtils.GetVoteStar();
		if (voteStar >= 1 && voteStar <= 5)
		{
			Button[] stars = { buttonStar1, buttonStar2, buttonStar3, buttonStar4, buttonStar5 };
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].GetComponent<Image>().sprite = i < voteStar ? starEnable : starDisable;
			}
		}
	}

	public void OnCloseClick()
	{
		Close();
	}

	void OnMusicClick()
	{
		// The flag is read before it is flipped, so isOnMusic is the old value: true means music
		// was on and is now turned off and stopped.
		var isOnMusic = AppUtils.IsOnMusic();
		AppUtils.SetOnMusic(!isOnMusic);
		if (isOnMusic)
		{
			buttonMusic.GetComponent<Image>().sprite = toggleOff;
			AppUtils.StopMusic();
		}
		else
		{
			buttonMusic.GetComponent<Image>().sprite = toggleOn;
			AppUtils.PlayMusic();
		}

		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnNotificationClick()
	{
		// Same flip as music but with no playback side effect: only the stored flag and the sprite
		// change.
		var isOnNotification = AppUtils.IsOnNotification();
		AppUtils.SetOnNotification(!isOnNotification);
		if (isOnNotification)
		{
			buttonNotification.GetComponent<Image>().sprite = toggleOff;
		}
		else
		{
			buttonNotification.GetComponent<Image>().sprite = toggleOn;
		}

		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnSoundClick()
	{
		// Flips the sound flag; unlike music, nothing is started or stopped here, only the flag
		// and sprite change.
		var isOnSound = AppUtils.IsOnSound();
		AppUtils.SetOnSound(!isOnSound);
		if (isOnSound)
		{
			buttonSound.GetComponent<Image>().sprite = toggleOff;
		}
		else
		{
			buttonSound.GetComponent<Image>().sprite = toggleOn;
		}

		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	/// <summary>
	/// Each star handler fills stars 1..N and clears the rest, so clicking star 3 enables stars 1
	/// to 3 and disables 4 and 5, then stores N as the vote and sends the settings.
	/// </summary>
	void OnStar1Click()
	{
		buttonStar1.GetComponent<Image>().sprite = starEnable;
		buttonStar2.GetComponent<Image>().sprite = starDisable;
		buttonStar3.GetComponent<Image>().sprite = starDisable;
		buttonStar4.GetComponent<Image>().sprite = starDisable;
		buttonStar5.GetComponent<Image>().sprite = starDisable;
		AppUtils.SetVoteStar(1);
		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnStar2Click()
	{
		buttonStar1.GetComponent<Image>().sprite = starEnable;
		buttonStar2.GetComponent<Image>().sprite = starEnable;
		buttonStar3.GetComponent<Image>().sprite = starDisable;
		buttonStar4.GetComponent<Image>().sprite = starDisable;
		buttonStar5.GetComponent<Image>().sprite = starDisable;
		AppUtils.SetVoteStar(2);
		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnStar3Click()
	{
		buttonStar1.GetComponent<Image>().sprite = starEnable;
		buttonStar2.GetComponent<Image>().sprite = starEnable;
		buttonStar3.GetComponent<Image>().sprite = starEnable;
		buttonStar4.GetComponent<Image>().sprite = starDisable;
		buttonStar5.GetComponent<Image>().sprite = starDisable;
		AppUtils.SetVoteStar(3);
		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnStar4Click()
	{
		buttonStar1.GetComponent<Image>().sprite = starEnable;
		buttonStar2.GetComponent<Image>().sprite = starEnable;
		buttonStar3.GetComponent<Image>().sprite = starEnable;
		buttonStar4.GetComponent<Image>().sprite = starEnable;
		buttonStar5.GetComponent<Image>().sprite = starDisable;
		AppUtils.SetVoteStar(4);
		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);
	}

	void OnStar5Click()
	{
		buttonStar1.GetComponent<Image>().sprite = starEnable;
		buttonStar2.GetComponent<Image>().sprite = starEnable;
		buttonStar3.GetComponent<Image>().sprite = starEnable;
		buttonStar4.GetComponent<Image>().sprite = starEnable;
		buttonStar5.GetComponent<Image>().sprite = starEnable;
		AppUtils.SetVoteStar(5);
		SendUpdateSetting(Singleton<GameManager>.Instance.settingInfo);

		// Only a five-star vote opens a store page, chosen by platform; on any other platform,
		// such as the editor, nothing is opened after the vote is saved.
		var platform = Application.platform;
		if (platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL(Singleton<GameManager>.Instance.appConfig.iosStore);
		}
		else if (platform == RuntimePlatform.Android)
		{
			Application.OpenURL(Singleton<GameManager>.Instance.appConfig.androidStore);
		}
	}

	void OnAboutUsClick()
	{
		// The about page address comes from the app config held by GameManager.
		Application.OpenURL(Singleton<GameManager>.Instance.appConfig.aboutUrl);
	}

	void OnLogoutClick()
	{
		// The confirm callback gets a button code; only ACTION_OK goes ahead with logout, any other
		// value leaves the session as it is.
		Singleton<DialogService>.Instance.ShowDialog(new DialogConfirm("Bạn chắc chắn muốn đăng xuất?", (action) =>
		{
			if (action == DialogConfirm.ACTION_OK)
			{
				// Close runs first; Unity's Object.Destroy takes effect at the end of the frame,
				// so the rest of this callback still runs on this object.
				Close();
				var csLogout = new CSLogout();
				SendMessage(csLogout);

				AppUtils.ClearCacheLogout();
				Singleton<GameManager>.Instance.ChangeScene(EScene.Login);
			}
		}));
	}

	/// <summary>
	/// Wraps the given settings in a CSUpdateSetting and sends it; every toggle and star handler
	/// passes GameManager's settingInfo.
	/// </summary>
	private void SendUpdateSetting(SettingInfo settingInfo)
	{
		var csUpdateSetting = new CSUpdateSetting();
		csUpdateSetting.settingInfo = settingInfo;
		SendMessage(csUpdateSetting);
	}
}
