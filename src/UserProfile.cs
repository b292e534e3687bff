using UnityEngine;

/// <summary>
/// The player's profile: coins, characters, guns and ammo, and the achievement counters. Static,
/// so it outlives each scene; Load keeps Init's value for a key never saved.
/// </summary>
public class UserProfile {
	public static int coin;
	public static int currentChar;
	public static int[] playerChar;
	// 0-8, children of the left hand
	public static int currentPrigun;
	// 0-5, children of the right hand
	public static int currentSubgun;
	// 0 HE, 1 flash, 2 molotov
	public static int currentSpecialWeapon;
	// Clip and spare ammo of each gun
	public static int[] playerPrigunAmmo;
	public static int[] playerPrigunAmmoSec;
	public static int[] playerSubgunAmmo;
	public static int[] playerSubgunAmmoSec;
	public static int[] playerSpecialWeapons;
	public static int aogiap;
	public static int isFirstTime;
	public static int isRemoveAds;

	public static int kill_3_ByOneHe;
	public static int kill_AK47;
	public static int kill_AWP;
	public static int kill_FL;
	public static int kill_FS;
	public static int kill_Glock;
	public static int kill_M249;
	public static int kill_M4A1;
	public static int kill_Pistol_All_Headshot;

	/// <summary>
	/// A new player: the first character, the first guns with spare ammo and a few grenades.
	/// </summary>
	public static void Init () {
		coin = 0;
		currentChar = 0;
		playerChar = new int[] { 1, 0, 0, 0, 0 };
		currentPrigun = 0;
		currentSubgun = 0;
		currentSpecialWeapon = 0;
		playerPrigunAmmo = new int[9];
		playerPrigunAmmoSec = new int[] { 90, 90, 90, 90, 90, 90, 90, 90, 90 };
		playerSubgunAmmo = new int[6];
		playerSubgunAmmoSec = new int[] { 36, 36, 36, 36, 36, 36 };
		playerSpecialWeapons = new int[] { 3, 3, 3 };
		aogiap = 0;
		isFirstTime = 1;
		isRemoveAds = 0;
		kill_3_ByOneHe = 0;
		kill_AK47 = 0;
		kill_AWP = 0;
		kill_FL = 0;
		kill_FS = 0;
		kill_Glock = 0;
		kill_M249 = 0;
		kill_M4A1 = 0;
		kill_Pistol_All_Headshot = 0;
	}

	public static void Load () {
		coin = PlayerPrefs.GetInt("coin", coin);
		currentChar = PlayerPrefs.GetInt("currentChar", currentChar);
		currentPrigun = PlayerPrefs.GetInt("currentPrigun", currentPrigun);
		currentSubgun = PlayerPrefs.GetInt("currentSubgun", currentSubgun);
		currentSpecialWeapon = PlayerPrefs.GetInt("currentSpecialWeapon", currentSpecialWeapon);
		aogiap = PlayerPrefs.GetInt("aogiap", aogiap);
		isFirstTime = PlayerPrefs.GetInt("isFirstTime", isFirstTime);
		isRemoveAds = PlayerPrefs.GetInt("isRemoveAds", isRemoveAds);
		kill_3_ByOneHe = PlayerPrefs.GetInt("kill_3_ByOneHe", kill_3_ByOneHe);
		kill_AK47 = PlayerPrefs.GetInt("kill_AK47", kill_AK47);
		kill_AWP = PlayerPrefs.GetInt("kill_AWP", kill_AWP);
		kill_FL = PlayerPrefs.GetInt("kill_FL", kill_FL);
		kill_FS = PlayerPrefs.GetInt("kill_FS", kill_FS);
		kill_Glock = PlayerPrefs.GetInt("kill_Glock", kill_Glock);
		kill_M249 = PlayerPrefs.GetInt("kill_M249", kill_M249);
		kill_M4A1 = PlayerPrefs.GetInt("kill_M4A1", kill_M4A1);
		kill_Pistol_All_Headshot = PlayerPrefs.GetInt("kill_Pistol_All_Headshot", kill_Pistol_All_Headshot);
		LoadArray("playerChar", playerChar);
		LoadArray("playerPrigunAmmo", playerPrigunAmmo);
		LoadArray("playerPrigunAmmoSec", playerPrigunAmmoSec);
		LoadArray("playerSubgunAmmo", playerSubgunAmmo);
		LoadArray("playerSubgunAmmoSec", playerSubgunAmmoSec);
		LoadArray("playerSpecialWeapons", playerSpecialWeapons);
	}

	public static void SaveAll () {
		PlayerPrefs.SetInt("coin", coin);
		PlayerPrefs.SetInt("currentChar", currentChar);
		PlayerPrefs.SetInt("currentPrigun", currentPrigun);
		PlayerPrefs.SetInt("currentSubgun", currentSubgun);
		PlayerPrefs.SetInt("currentSpecialWeapon", currentSpecialWeapon);
		PlayerPrefs.SetInt("aogiap", aogiap);
		PlayerPrefs.SetInt("isFirstTime", isFirstTime);
		PlayerPrefs.SetInt("isRemoveAds", isRemoveAds);
		PlayerPrefs.SetInt("kill_3_ByOneHe", kill_3_ByOneHe);
		PlayerPrefs.SetInt("kill_AK47", kill_AK47);
		PlayerPrefs.SetInt("kill_AWP", kill_AWP);
		PlayerPrefs.SetInt("kill_FL", kill_FL);
		PlayerPrefs.SetInt("kill_FS", kill_FS);
		PlayerPrefs.SetInt("kill_Glock", kill_Glock);
		PlayerPrefs.SetInt("kill_M249", kill_M249);
		PlayerPrefs.SetInt("kill_M4A1", kill_M4A1);
		PlayerPrefs.SetInt("kill_Pistol_All_Headshot", kill_Pistol_All_Headshot);
		SaveArray("playerChar", playerChar);
		SaveArray("playerPrigunAmmo", playerPrigunAmmo);
		SaveArray("playerPrigunAmmoSec", playerPrigunAmmoSec);
		SaveArray("playerSubgunAmmo", playerSubgunAmmo);
		SaveArray("playerSubgunAmmoSec", playerSubgunAmmoSec);
		SaveArray("playerSpecialWeapons", playerSpecialWeapons);
		PlayerPrefs.Save();
	}

	// One key a slot: "playerChar0", "playerChar1"...
	static void LoadArray (string key, int[] array) {
		for (int i = 0; i < array.Length; i++) {
			array[i] = PlayerPrefs.GetInt(key + i, array[i]);
		}
	}

	static void SaveArray (string key, int[] array) {
		for (int i = 0; i < array.Length; i++) {
			PlayerPrefs.SetInt(key + i, array[i]);
		}
	}
}
