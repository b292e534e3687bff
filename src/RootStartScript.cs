/*
 * Boot scene: fixes the resolution and sleep settings, loads saved settings and profile, and
 * applies Vietnamese when it was saved. It then fades to Story on the first run, or to ChooseMap
 * otherwise.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RootStartScript : MonoBehaviour {	
	private GoogleMobileAdsDemoScript admob;
	
	void Awake() {
		Screen.SetResolution(800,480,true);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.backgroundLoadingPriority = ThreadPriority.High;
	}
	
	void Start () {	
		GameSetting.Init();				
		GameSetting.Load();
		UserProfile.Init();
		UserProfile.Load();
		
		if(GameSetting.isEnglish == 0) {
			Language.isEnglish = false;
			Language.ChangeLangToVn();
		}
		if (UserProfile.isFirstTime == 1) {
			AutoFade.LoadLevel("Story");
		} else {
			AutoFade.LoadLevel("ChooseMap");
		}
	}
}
