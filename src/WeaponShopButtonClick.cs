/*
 * Routes weapon shop clicks by control name. Setting loads Options through AutoFade. Achievement
 * and Mission each show one panel and hide the other two, and other names do nothing.
 */
using UnityEngine;

public class WeaponShopButtonClick : MonoBehaviour {

		public GameObject achievementScene;
		public GameObject chooseMapScene;
		public GameObject weaponShopScene;

		public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
				if (control.name == "Button Setting") {
						AutoFade.LoadLevel ("Options");
				} else if (control.name == "Button Achievement") {
						achievementScene.SetActive(true);
						chooseMapScene.SetActive(false);
						weaponShopScene.SetActive(false);
				} else if (control.name == "Button Mission") {
						achievementScene.SetActive(false);
						chooseMapScene.SetActive(true);
						weaponShopScene.SetActive(false);
				}
		}
}
