/*
 * Handles a login reply. On success it saves the access token, stores the settings, builds a fresh
 * User from the profile, registers the Firebase token when the current scene is Splash or Login,
 * and moves to Home unless the scene is Splash.
 */
using System;
using UnityEngine;

[Message(OptCode.SC_LOGIN)]
public class SCLogin : MessageIn {

	private static string TAG = typeof(SCLogin).Name;

	public SCLogin() {	
	}

	public string accessToken { get; set; }

	public DetailUserInfo detailUserInfo { get; set; }

    public SettingInfo settingInfo { get; set; }

	public override void Execute() {
		try { 
			if(IsSuccess()) {
				AppUtils.SetAccessToken(accessToken);

				Singleton<GameManager>.Instance.settingInfo = settingInfo;

				// A new User replaces any previous one, so no values from an earlier account
				// remain.
				Singleton<GameManager>.Instance.me = new User();
                Singleton<GameManager>.Instance.me.Parse(detailUserInfo);

				// From Splash the token is registered and the scene stays the same; from Login
				// both steps happen; from any other scene only the move to Home happens.
				if(Singleton<GameManager>.Instance.currentScene == EScene.Splash || 
					Singleton<GameManager>.Instance.currentScene == EScene.Login) {
					CSRegisterGCM csRegisterGCM = new CSRegisterGCM(FireBaseHandler.firebaseToken);
					SendMessage(csRegisterGCM);
				} 
				if(Singleton<GameManager>.Instance.currentScene != EScene.Splash){
					Singleton<GameManager>.Instance.ChangeScene(EScene.Home);
				}
			}
		} catch (Exception e) {
			AppUtils.Error (e);
		}
	}
}
