/*
 * Routes each in-game button click by the control's GameObject name. Pause toggles the pause panel
 * and freezes time, resume and option swap panels, and the exit, game-over and restart buttons
 * save the profile and load another scene. Banner ads are shown or hidden only on iPhone.
 */
using UnityEngine;

public class InGameButtonScript : MonoBehaviour {	
	public GameObject gameControlPanel;
	public GameObject pausePanel;
	public GameObject optionPanel;
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (control.name == "Button Pause") {
			// Time.timeScale follows the panel's new visibility, so this button also resumes on a
			// second press; the control panel is hidden either way.
			pausePanel.SetActive(!pausePanel.activeInHierarchy);			
			if(pausePanel.activeInHierarchy) {
				Time.timeScale = 0;
			}
			else {
				Time.timeScale = 1;
			}
			gameControlPanel.SetActive(false);	
			if(UserProfile.isRemoveAds == 0 && Application.platform == RuntimePlatform.IPhonePlayer) {
				GoogleMobileAdsDemoScript.ShowBanner();
			}
		} else if(control.name == "Button Resume") {
			pausePanel.SetActive(false);
			Time.timeScale = 1;
			gameControlPanel.SetActive(true);		
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				GoogleMobileAdsDemoScript.HideBanner();
			}
		} else if(control.name == "Button Option") {
			pausePanel.SetActive(false);
			optionPanel.SetActive(true);
		} else if(control.name == "Button Exit"){
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				GoogleMobileAdsDemoScript.HideBanner();
			}
			// Time must be restored before leaving, since timeScale carries over and the next
			// scene would otherwise start frozen.
			Time.timeScale = 1;
			LabelDescription.charIndex = 0;
			UserProfile.SaveAll();
			Application.LoadLevel("ChooseMap");
		} else if (control.name == "Button Mainmenu"){			
			Application.LoadLevel("ChooseMap");			
		} else if(control.name == "Button GameOver Next") {
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				GoogleMobileAdsDemoScript.HideBanner();
			}
			UserProfile.SaveAll();
			Application.LoadLevel("ChooseMap");
		} else if(control.name == "Button GameOver Restart") {
			UserProfile.SaveAll();
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				GoogleMobileAdsDemoScript.HideBanner();
			}
			// Restart goes through the Loading scene, which is handed the current scene's name to
			// reload.
			LoadAsync.levelName = Application.loadedLevelName;
			LoadAsync.isLoadById = false;	
			Application.LoadLevel ("Loading");
		} else if(control.name == "Button Facebook") {
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=http://share.example/");
		}			
	}
}
