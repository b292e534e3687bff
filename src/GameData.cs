/*
 * Holds a single static ads flag, with no behaviour of its own.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	public static bool flagAds = false;
}
