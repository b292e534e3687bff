/*
 * Sells the character on show in the shop. Start turns ShopChooseCharacter.index 1 to 4 into a
 * price and a name. LateUpdate keeps this button's text at that price. OnClick either buys the
 * character or shows the error panel. A purchase deducts the coins, marks the character owned,
 * selects it, hides this button, refreshes the money button and saves. Index 0, or any index past
 * 4, matches no case, so the price and name keep their last values.
 */
using UnityEngine;

public class BuyCharacterScript : MonoBehaviour {

		public GameObject panelError;
		public dfButton money;
		public dfLabel error;

		int moneyNeed;
		string charName = string.Empty;

		void Start () {
				switch (ShopChooseCharacter.index) {
				case 1:
						moneyNeed = 3000;
						charName = "SWAT";
						break;
				case 2:
						moneyNeed = 5000;
						charName = "SAS";
						break;
				case 3:
						moneyNeed = 8000;
						charName = "SEAL";
						break;
				case 4:
						moneyNeed = 10000;
						charName = "GHOST";
						break;
				}
		}

		public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
				// Price and name of the character shown now, as Start sets them
				Start ();
				// Having exactly the price is enough: 3000 coins buy the 3000-coin SWAT and leave
				// 0.
				if (UserProfile.coin >= moneyNeed) {
						UserProfile.coin -= moneyNeed;
						UserProfile.playerChar [ShopChooseCharacter.index] = 1;
								UserProfile.currentChar = ShopChooseCharacter.index;
								gameObject.SetActive (false);
								string value = UserProfile.coin + string.Empty;
								int digits = 0;
								// Walks right to left and puts a dot before every third digit from
								// the right. Positions to the left of i are not shifted by the
								// insert, so the loop stays valid. For example, 12500 gets a dot
								// at index 2 and becomes "12.500".
								for (int i = value.Length - 1; i >= 0; i--) {
										digits++;
										if (digits % 3 == 0 && i > 0) {
												value = value.Insert (i, ".");
										}
								}
								money.Text = value;
								UserProfile.SaveAll ();
								GoogleAnalytics.LogScreen ("Buy " + charName);
				} else {
						panelError.SetActive(true);
						error.Text = Language.WAR_DES;
				}
		}

		void LateUpdate () {
				switch (ShopChooseCharacter.index) {
				case 1:
						moneyNeed = 3000;
						break;
				case 2:
						moneyNeed = 5000;
						break;
				case 3:
						moneyNeed = 8000;
						break;
				case 4:
						moneyNeed = 10000;
						break;
				}
				// Only the 10000 price is grouped by hand; 3000, 5000 and 8000 are shown without a
				// dot.
				if (moneyNeed == 10000) {
						GetComponent<dfButton>().Text = "10.000";
				} else {
						GetComponent<dfButton>().Text = moneyNeed + string.Empty;
				}
		}
}
