/*
 * Fills the weapon shop's buttons and labels with Language text each time the object is enabled.
 * It also shows the player's coins with a dot before each group of three digits. LateUpdate
 * rebuilds the money text whenever it differs from the raw coin number.
 */
using UnityEngine;

public class InWeaponShopLabel : MonoBehaviour {

		public dfButton btnMission;
		public dfButton btnWeapon;
		public dfButton btnAchievement;
		public dfButton btnMoney;
		public dfButton btnYes;
		public dfButton btnNo;
		public dfLabel lblInfoSkill;
		public dfLabel lblSkill;
		public dfLabel lblBACKPACK;
		public dfLabel lblGLOVES;
		public dfLabel lblKEVLAR;
		public dfLabel lblSILENCER;
		public dfLabel lblSTOCK;
		public dfLabel lblErrTitle;
		public dfLabel lblErrDes;

		void OnEnable () {
				btnMission.Text = Language.MISSION;
				btnWeapon.Text = Language.WEAPONS;
				btnAchievement.Text = Language.ACHIEVEMENT;
				btnNo.Text = Language.BUTTON_NO;
				btnYes.Text = Language.BUTTON_YES;
				lblSkill.Text = Language.SKILL;
				lblBACKPACK.Text = Language.BACKPACK;
				lblGLOVES.Text = Language.GLOVES;
				lblKEVLAR.Text = Language.KEVLAR;
				lblSILENCER.Text = Language.SILENCER;
				lblSTOCK.Text = Language.STOCK;
				lblErrDes.Text = Language.WAR_DES;
				lblErrTitle.Text = Language.WAR_TITLE;

				string value = UserProfile.coin + string.Empty;
				int digits = 0;
				// Inserts at i move only the characters from i rightward, so walking leftward
				// still visits every digit. For example, 1234567 gets dots at 4 and then 1, giving
				// "1.234.567".
				for (int i = value.Length - 1; i >= 0; i--) {
						digits++;
						if (digits % 3 == 0 && i > 0) {
								value = value.Insert (i, ".");
						}
				}
				btnMoney.Text = value;
		}

		void LateUpdate () {
				// The comparison is against the ungrouped number, so from four digits up the
				// grouped text never matches and is rebuilt every frame.
				if (btnMoney.Text != UserProfile.coin + string.Empty) {
						string value = UserProfile.coin + string.Empty;
						int digits = 0;
						for (int i = value.Length - 1; i >= 0; i--) {
								digits++;
								if (digits % 3 == 0 && i > 0) {
										value = value.Insert (i, ".");
								}
						}
						btnMoney.Text = value;
				}
		}
}
