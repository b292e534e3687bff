/*
 * Keeps one primary and one secondary gun model active. It uses UserProfile.currentPrigun and
 * currentSubgun as indexes into priGun and subGun.
 */
using UnityEngine;

public class SelfEnableGun : MonoBehaviour {

		public GameObject[] priGun;
		public GameObject[] subGun;

		static int currentPri, currentSub;

		void Start () {
				// These statics are shared by all instances. LateUpdate switches models only when
				// the profile's values differ from 7 and 2.
				currentPri = 7;
				currentSub = 2;
		}
	
		void LateUpdate () {
				if (currentPri != UserProfile.currentPrigun) {
						foreach(GameObject obj in priGun) {
								obj.SetActive(false);
						} 
						priGun[UserProfile.currentPrigun].SetActive(true);
						currentPri = UserProfile.currentPrigun;
				}
				if (currentSub != UserProfile.currentSubgun) {
						foreach(GameObject obj in subGun) {
								obj.SetActive(false);
						} 
						subGun[UserProfile.currentSubgun].SetActive(true);
						currentSub = UserProfile.currentSubgun;
				}
		}

}
