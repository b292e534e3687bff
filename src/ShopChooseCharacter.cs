/*
 * Runs the character picker. The static index is the character on show and is shared with
 * BuyCharacterScript, which prices it. Start shows the selected character with its name and skill
 * text in English or Vietnamese. OnClick steps index with Next or Prev, swaps the active model in
 * chars and refreshes both labels. An unowned character shows the buy button; an owned one is
 * selected and saved.
 */
using UnityEngine;

public class ShopChooseCharacter : MonoBehaviour {

		public static int index;
		public GameObject buttonBuyChar;
		public GameObject[] chars;
		public dfLabel lblName;
		public dfLabel lblSkill;

		void Start () {
				// Start needs currentChar to be a valid index into chars. For values past 4, the
				// default branch still labels the character CS-141.
				index = UserProfile.currentChar;
				chars [index].SetActive (true);
				buttonBuyChar.SetActive (false);
				switch (UserProfile.currentChar) {
				case 0:
						lblName.Text = "CS-141";
						if(Language.isEnglish) {
								lblSkill.Text = "100 HP";
						} else {
								lblSkill.Text = "100 MÁU";
						}
						break;
				case 1:
						lblName.Text = "SWAT";
						if (Language.isEnglish) {
								lblSkill.Text = "110 HP";
						} else {
								lblSkill.Text = "110 MÁU";
						}
						break;
				case 2:
						lblName.Text = "SAS";
						if (Language.isEnglish) {
								lblSkill.Text = "110 HP + RELOAD FASTER";
						} else {
								lblSkill.Text = "110 MÁU + THAY ĐẠN NHANH HƠN";
						}
						break;
				case 3:
						lblName.Text = "SEAL";
						if (Language.isEnglish) {
								lblSkill.Text = "120 HP + 1 TIME CALL SUPPORTER";
						} else {
								lblSkill.Text = "120 MÁU ẦN + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ";
						}
						break;
				case 4:
						lblName.Text = "GHOST";
						if (Language.isEnglish) {
								lblSkill.Text = "150HP + 1 TIME CALL SUPPORTER + RELOAD FASTER";
						} else {
								lblSkill.Text = "150 MÁU + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ + THAY ĐẠN NHANH HƠN";
						}
						break;
				default:
						lblName.Text = "CS-141";
						if (Language.isEnglish) {
								lblSkill.Text = "100 HP";
						} else {
								lblSkill.Text = "100 MÁU";
						}
						break;
				}
		}

		public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
				if (control.name == "Button Next") {
						// At the last character, Next leaves the model active, moves index past
						// the end, clamps it back and returns before the labels or ownership are
						// touched. With 5 chars and index 4, index becomes 5 and then 4 again.
						if (index < chars.Length - 1) {
								chars [index].SetActive (false);		
						}
						index++;
						if (index == chars.Length) {
								index = chars.Length - 1;
								return;
						}
						chars [index].SetActive (true);
				} else if (control.name == "Button Prev") {
						// At index 0, Prev likewise goes to -1, clamps back to 0 and returns
						// early.
						if (index > 0) {
								chars [index].SetActive (false);		
						}
						index--;
						if (index < 0) {
								index = 0;
								return;
						}
						chars [index].SetActive (true);
				}

				// Clicks from controls other than Next and Prev skip the stepping and just refresh
				// the labels and ownership for the current index.
				string str = string.Empty;
				switch (index) {
				case 0:
						if (Language.isEnglish) {
								str = "100 HP";
						} else {
								str = "100 MÁU";
						}
						break;
				case 1:
						if (Language.isEnglish) {
								str = "110 HP";
						} else {
								str = "110 MÁU";
						}
						break;
				case 2:
						if (Language.isEnglish) {
								str = "110 HP + RELOAD FASTER";
						} else {
								str = "110 MÁU + THAY ĐẠN NHANH HƠN";
						}
						break;
				case 3:
						if (Language.isEnglish) {
								str = "120 HP + 1 TIME CALL SUPPORTER";
						} else {
								str = "120 MÁU ẦN + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ";
						}
						break;
				case 4:
						if (Language.isEnglish) {
								str = "150HP + 1 TIME CALL SUPPORTER + RELOAD FASTER";
						} else {
								str = "150 MÁU + 1 LẦN GỌI ĐỒNG ĐỘI HỖ TRỢ + THAY ĐẠN NHANH HƠN";
						}
						break;
				default:
						if (Language.isEnglish) {
								str = "100 HP";
						} else {
								str = "100 MÁU";
						}
						break;
				}
				lblSkill.Text = str;

				str = string.Empty;
				switch (index) {
				case 0:
						str = "CS-141";
						break;
				case 1:
						str = "SWAT";
						break;
				case 2:
						str = "SAS";
						break;
				case 3:
						str = "SEAL";
						break;
				case 4:
						str = "GHOST";
						break;
				default:
						str = "CS-141";
						break;
				}
				lblName.Text = str;

				// playerChar holds 0 for an unowned character. Browsing onto an owned character
				// selects it and saves immediately.
				if (UserProfile.playerChar [index] == 0) {
						buttonBuyChar.SetActive (true);
				} else {
						UserProfile.currentChar = index;
						buttonBuyChar.SetActive (false);
						UserProfile.SaveAll();
				}
		}
}
