/*
 * Handles the options panel buttons. Done copies the three sliders, the vibrate toggle and the
 * language flag into GameSetting, saves them, and applies the music volume to the main camera's
 * audio. It then either returns to ChooseMap from the Options scene or reopens the pause panel in
 * game.
 */
using UnityEngine;

public class OptionButtonClick : MonoBehaviour {
	public GameObject optionPanel;
	public GameObject pausePanel;	
	public dfProgressBar soundPrgs;
	public dfProgressBar musicPrgs;
	public dfProgressBar sensPrgs;
	
	private GameObject mainCamera;
	
	void Start() {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (control.name == "Button Done") {
			GameSetting.soundVol = soundPrgs.Value;
			GameSetting.musicVol = musicPrgs.Value;
			GameSetting.sens = sensPrgs.Value;			
			GameSetting.vibrate = ButtonTextChange.isVibrate ? 1 : 0;
			GameSetting.isEnglish = Language.isEnglish ? 1 : 0;			
			GameSetting.SaveAll();
			// The same panel serves both the Options scene and the in-game pause menu.
			if (Application.loadedLevelName == "Options") {
				AutoFade.LoadLevel("ChooseMap");
			} else {
				pausePanel.SetActive(true);
				optionPanel.SetActive(false);
			}
			if (mainCamera) {				
				mainCamera.audio.volume = GameSetting.musicVol;
			}					
		} else if (control.name == "Button Facebook") {
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=http://share.example/");
		} else if (control.name == "Button More") {
			Application.OpenURL("http://moregames.example/");
		}
	}
}
