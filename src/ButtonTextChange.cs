/*
 * Drives a two-button on/off toggle for vibration. The label shows ON or OFF in the current
 * language. The button that would repeat the current state is disabled with the "unnext" sprite,
 * and the other button gets "next". Start reads the saved GameSetting.vibrate, OnClick turns
 * vibration off and OnClick1 turns it on. The static isVibrate only records the choice;
 * OptionButtonClick copies it into GameSetting.vibrate when Done is pressed.
 */
using UnityEngine;

public class ButtonTextChange : MonoBehaviour {
	/// <summary>
	/// Static so the options screen can read it after the clicks here; it stays true by default
	/// until Start loads the saved value.
	/// </summary>
	public static bool isVibrate = true;
	public dfButton btnNext;
	public dfButton btnPrev;
	public dfLabel lbl;
	
	void Start () {	
		// This default label is overwritten by the branch below. The literals match the strings
		// ChangeLanguage compares against when it switches language.
		if (Language.isEnglish) {
			lbl.Text = "ON";
		} else {
			lbl.Text = "BẬT";
		}
		
		// GameSetting.vibrate 1 means on. Start takes it into isVibrate and shows it; the clicks
		// below change it.
		isVibrate = GameSetting.vibrate == 1;
		if(GameSetting.vibrate == 1) {				
			if (Language.isEnglish) {
				lbl.Text = "ON";
			} else {
				lbl.Text = "BẬT";
			}
			btnPrev.State = dfButton.ButtonState.Disabled;
			btnPrev.BackgroundSprite = "unnext";
			btnPrev.HoverSprite = "unnext";
			btnPrev.FocusSprite = "unnext";			
			btnPrev.PressedSprite = "unnext";
			btnPrev.DisabledSprite = "unnext";
			btnPrev.IsEnabled = false;
			
			btnNext.IsEnabled = true;		
			btnNext.BackgroundSprite = "next";
			btnNext.HoverSprite = "next";
			btnNext.FocusSprite = "next";
			btnNext.DisabledSprite = "next";
			btnNext.PressedSprite = "next";
		} else {
			if (Language.isEnglish) {
				lbl.Text = "OFF";
			} else {
				lbl.Text = "TẮT";
			}
			btnNext.BackgroundSprite = "unnext";
			btnNext.HoverSprite = "unnext";
			btnNext.FocusSprite = "unnext";		
			btnNext.PressedSprite = "unnext";
			btnNext.DisabledSprite = "unnext";
			btnNext.IsEnabled = false;
						
			btnPrev.IsEnabled = true;		
			btnPrev.BackgroundSprite = "next";
			btnPrev.HoverSprite = "next";
			btnPrev.FocusSprite = "next";
			btnPrev.PressedSprite = "next";
			btnPrev.DisabledSprite = "next";
		}
	}

	/// <summary>
	/// Switches to off: disables btnNext and enables btnPrev, the same as the else branch of Start.
	/// </summary>
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (Language.isEnglish) {
			lbl.Text = "OFF";
		} else {
			lbl.Text = "TẮT";
		}
		btnNext.BackgroundSprite = "unnext";
		btnNext.HoverSprite = "unnext";
		btnNext.FocusSprite = "unnext";
		btnNext.PressedSprite = "unnext";
		btnNext.DisabledSprite = "unnext";
		btnNext.IsEnabled = false;
		
		btnPrev.IsEnabled = true;
		btnPrev.BackgroundSprite = "next";
		btnPrev.HoverSprite = "next";
		btnPrev.FocusSprite = "next";
		btnPrev.PressedSprite = "next";
		btnPrev.DisabledSprite = "next";
		isVibrate = false;
	}
	/// <summary>
	/// Switches to on, the same as the on branch of Start, including setting btnPrev's State to
	/// Disabled.
	/// </summary>
	public void OnClick1 (dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (Language.isEnglish) {
			lbl.Text = "ON";
		} else {
			lbl.Text = "BẬT";
		}
		btnPrev.State = dfButton.ButtonState.Disabled;
		btnPrev.BackgroundSprite = "unnext";
		btnPrev.HoverSprite = "unnext";
		btnPrev.FocusSprite = "unnext";
		btnPrev.PressedSprite = "unnext";
		btnPrev.DisabledSprite = "unnext";
		btnPrev.IsEnabled = false;			
		
		btnNext.IsEnabled = true;
		btnNext.BackgroundSprite = "next";
		btnNext.HoverSprite = "next";
		btnNext.FocusSprite = "next";
		btnNext.DisabledSprite = "next";
		btnNext.PressedSprite = "next";	
		isVibrate = true;
	}
}
