/*
 * Logs a screen view for the weapon shop each time this component starts.
 */
using UnityEngine;

public class WeaponShopSendAnalytics : MonoBehaviour {
	void Start () {
		GoogleAnalytics.LogScreen("WeaponShop Screen");
	}
}
