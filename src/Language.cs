/// <summary>
/// Every text the screens show, in the language in force. English at first. ON and OFF must stay
/// exactly "ON"/"OFF" and "BẬT"/"TẮT": ButtonTextChange writes and ChangeLanguage matches them.
/// </summary>
public class Language {
	public static bool isEnglish = true;

	public static string ABOUT, ACHIEVEMENT, BACKPACK, BUTTON_NO, BUTTON_YES, CONTINUE, DONE, EXIT;
	public static string GLOVES, KEVLAR, MISSION, MOREGAME, MUSIC, OFF, ON, OPTION, PAUSE, RELOAD;
	public static string SENSITIVITY, SILENCER, SKILL, SOUND, STOCK, VIBRATE, WAR_DES, WAR_TITLE, WEAPONS;

	static Language () {
		ChangeLangToEn();
	}

	public static void ChangeLangToEn () {
		ABOUT = "ABOUT";
		ACHIEVEMENT = "ACHIEVEMENT";
		BACKPACK = "BACKPACK";
		BUTTON_NO = "NO";
		BUTTON_YES = "YES";
		CONTINUE = "CONTINUE";
		DONE = "DONE";
		EXIT = "EXIT";
		GLOVES = "GLOVES";
		KEVLAR = "KEVLAR";
		MISSION = "MISSION";
		MOREGAME = "MORE GAMES";
		MUSIC = "MUSIC";
		OFF = "OFF";
		ON = "ON";
		OPTION = "OPTION";
		PAUSE = "PAUSE";
		RELOAD = "RELOAD";
		SENSITIVITY = "SENSITIVITY";
		SILENCER = "SILENCER";
		SKILL = "SKILL";
		SOUND = "SOUND";
		STOCK = "STOCK";
		VIBRATE = "VIBRATE";
		WAR_DES = "NOT ENOUGH COINS";
		WAR_TITLE = "WARNING";
		WEAPONS = "WEAPONS";
	}

	public static void ChangeLangToVn () {
		ABOUT = "GIỚI THIỆU";
		ACHIEVEMENT = "THÀNH TÍCH";
		BACKPACK = "BA LÔ";
		BUTTON_NO = "KHÔNG";
		BUTTON_YES = "CÓ";
		CONTINUE = "TIẾP TỤC";
		DONE = "XONG";
		EXIT = "THOÁT";
		GLOVES = "GĂNG TAY";
		KEVLAR = "ÁO GIÁP";
		MISSION = "NHIỆM VỤ";
		MOREGAME = "TRÒ CHƠI KHÁC";
		MUSIC = "NHẠC";
		OFF = "TẮT";
		ON = "BẬT";
		OPTION = "TÙY CHỌN";
		PAUSE = "TẠM DỪNG";
		RELOAD = "NẠP ĐẠN";
		SENSITIVITY = "ĐỘ NHẠY";
		SILENCER = "GIẢM THANH";
		SKILL = "KỸ NĂNG";
		SOUND = "ÂM THANH";
		STOCK = "BÁNG SÚNG";
		VIBRATE = "RUNG";
		WAR_DES = "BẠN KHÔNG ĐỦ TIỀN";
		WAR_TITLE = "CẢNH BÁO";
		WEAPONS = "VŨ KHÍ";
	}
}
