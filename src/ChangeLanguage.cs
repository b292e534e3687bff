/*
 * Keeps the options screen's texts in the chosen language. Start shows the saved settings and
 * localized labels. OnClick switches to Vietnamese and OnClick1 switches to English, and each
 * updates the Language flag, GameSetting.isEnglish and every label. The button for the active
 * language is disabled, so only the other one can be pressed. GameSetting is written to storage by
 * OptionButtonClick's Done handler, not here.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour {
	public dfLabel lblMusic;
	public dfLabel lblSound;
	public dfLabel lblSens;
	public dfLabel lblVibrate;
	public dfLabel lblOnOff;
	public dfButton btnMore;
	public dfButton btnAbout;
	public dfButton btnDone;
	public dfButton btnVietNam;
	public dfButton btnEnglish;
	public dfProgressBar music;
	public dfProgressBar sound;
	public dfProgressBar sens;
	
	void Start () {	
		if (GameSetting.isEnglish == 1) {
			btnEnglish.IsEnabled = false;
			btnVietNam.IsEnabled = true;
		} else {
			btnEnglish.IsEnabled = true;
			btnVietNam.IsEnabled = false;
		}				
		// The sliders are optional, but only music is checked, so sound and sens must be assigned
		// whenever music is.
		if (music) {
			music.Value = GameSetting.musicVol;
			sound.Value = GameSetting.soundVol;
			sens.Value = GameSetting.sens;
		}		
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		// Remaps the on/off label by its current literal text. Only the English literals are
		// matched, so a label already showing Vietnamese is left as it is here.
		if (lblOnOff.Text == "ON") {
			lblOnOff.Text = Language.ON;
		} else if (lblOnOff.Text == "OFF") {
			lblOnOff.Text = Language.OFF;
		}
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}	
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		Language.isEnglish = false;
		GameSetting.isEnglish = 0;
		Language.ChangeLangToVn();
		btnVietNam.IsEnabled = false;
		btnEnglish.IsEnabled = true;		
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		if (lblOnOff.Text == "ON") {
			lblOnOff.Text = Language.ON;
		} else if (lblOnOff.Text == "OFF") {
			lblOnOff.Text = Language.OFF;
		}
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}
	
	public void OnClick1 (dfControl control, dfMouseEventArgs mouseEvent)
	{
		Language.isEnglish = true;
		GameSetting.isEnglish = 1;
		Language.ChangeLangToEn();		
		btnVietNam.IsEnabled = true;
		btnEnglish.IsEnabled = false;		
		lblMusic.Text = Language.MUSIC;
		lblSound.Text = Language.SOUND;
		lblSens.Text = Language.SENSITIVITY;
		lblVibrate.Text = Language.VIBRATE;
		// Here the Vietnamese literals are matched, because the label showed Vietnamese before the
		// switch.
		if (lblOnOff.Text == "BẬT") {
			lblOnOff.Text = Language.ON;
		} else if (lblOnOff.Text == "TẮT") {
			lblOnOff.Text = Language.OFF;
		}
		btnAbout.Text = Language.ABOUT;
		btnDone.Text = Language.DONE;
		btnMore.Text = Language.MOREGAME;
	}
}
