/*
 * Handles the session setup reply. On success it stores the session id, keeps the first AppConfig
 * received and adds the IAP component once, then logs in again with the saved token if a new
 * session opened outside Splash.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_INIT_SESSION)]
public class SCInitSession : MessageIn {

	private static string TAG = typeof(SCInitSession).Name;

	public const int INIT_WITH_NEW_SESSION = 0;

	public const int INIT_WITH_CURRENT_SESSION = 1;

	public SCInitSession() {
	}

	public int sessionStatus { get; set; }

	public string sessionId {get;set;}

	public AppConfig appConfig { get; set; }

	public override void Execute() {
		try { 
			if(IsSuccess()) {
				Singleton<GameManager>.Instance.sessionId = sessionId;
				// The null check means only the first reply sets appConfig and adds IAP; later
				// replies never add a second component.
				if(Singleton<GameManager>.Instance.appConfig == null) {
					Singleton<GameManager>.Instance.appConfig = appConfig;
					Singleton<GameManager>.Instance.gameObject.AddComponent<IAP>();
				}
				// On Splash, or with INIT_WITH_CURRENT_SESSION, no login is sent from here.
				if(INIT_WITH_NEW_SESSION == sessionStatus && Singleton<GameManager>.Instance.currentScene != EScene.Splash) {
					string accessToken = AppUtils.GetAccessToken();
					// A null or empty saved token skips the login.
					if(accessToken != null && accessToken.Length > 0) {
						CSLogin csLogin = new CSLogin();
						csLogin.accessToken = accessToken;
						SendMessage(csLogin);
					}
				}
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
