using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The object that starts the game in the Splash scene, kept across scenes with the player's state.
/// Start connects (every connection starts with CS_INIT_SESSION); on Splash the SC_INIT_SESSION reply
/// logs in with the stored token or opens Login, and a successful SC_LOGIN opens Home.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public User me;
	public SettingInfo settingInfo;
	public AppConfig appConfig;
	public string sessionId;
	public EScene currentScene;
	public TableInfo mainTableInfo;
	public EventInfo[] eventInfos;
	public SCUnread sCUnread;
	public SCVideoReward sCVideoReward;
	public SCFreeCoinIn sCFreeCoinIn;
	public Dictionary<int, SCFreeSpin> sCFreeSpinDic = new Dictionary<int, SCFreeSpin>();
	public SCGetListInApp sCListInApp;

	public override void Start()
	{
		base.Start();
		currentScene = EScene.Splash;
		ConnectionManager.Instance.Connect();
	}

	public void ChangeScene(EScene scene)
	{
		currentScene = scene;
		SceneManager.LoadScene(scene.ToString());
	}

	/// <summary>
	/// Runs after SCInitSession.Execute. Only the startup flow is handled here: a re-init later is
	/// SCInitSession's own business.
	/// </summary>
	[Message(OptCode.SC_INIT_SESSION)]
	public void OnSCInitSession(SCInitSession sCInitSession)
	{
		if (!sCInitSession.IsSuccess() || currentScene != EScene.Splash) {
			return;
		}
		string accessToken = AppUtils.GetAccessToken();
		if (string.IsNullOrEmpty(accessToken)) {
			ChangeScene(EScene.Login);
			return;
		}
		CSLogin csLogin = new CSLogin();
		csLogin.accessToken = accessToken;
		SendMessage(csLogin);
	}

	/// <summary>
	/// SCLogin leaves Splash to the startup flow: Home on success, Login when the token is refused.
	/// </summary>
	[Message(OptCode.SC_LOGIN)]
	public void OnSCLogin(SCLogin sCLogin)
	{
		if (currentScene == EScene.Splash) {
			ChangeScene(sCLogin.IsSuccess() ? EScene.Home : EScene.Login);
		}
	}
}
