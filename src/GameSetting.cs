using UnityEngine;

/// <summary>
/// The options the player sets. Static, so every scene reads the same values; Load keeps Init's
/// value for a key never saved.
/// </summary>
public class GameSetting {
	public static int isEnglish;
	public static int vibrate;
	public static float musicVol;
	public static float soundVol;
	public static float sens;

	public static void Init () {
		isEnglish = 1;
		vibrate = 1;
		musicVol = 1f;
		soundVol = 1f;
		sens = 1f;
	}

	public static void Load () {
		isEnglish = PlayerPrefs.GetInt("isEnglish", isEnglish);
		vibrate = PlayerPrefs.GetInt("vibrate", vibrate);
		musicVol = PlayerPrefs.GetFloat("musicVol", musicVol);
		soundVol = PlayerPrefs.GetFloat("soundVol", soundVol);
		sens = PlayerPrefs.GetFloat("sens", sens);
	}

	public static void SaveAll () {
		PlayerPrefs.SetInt("isEnglish", isEnglish);
		PlayerPrefs.SetInt("vibrate", vibrate);
		PlayerPrefs.SetFloat("musicVol", musicVol);
		PlayerPrefs.SetFloat("soundVol", soundVol);
		PlayerPrefs.SetFloat("sens", sens);
		PlayerPrefs.Save();
	}
}
