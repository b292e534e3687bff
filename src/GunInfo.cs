/*
 * Holds one gun's numeric tuning values as public fields, with no logic of its own.
 */
using UnityEngine;

public class GunInfo : MonoBehaviour {
	public int normalShotDame;
	public int headShotDame;
	public float reloadTime;
	public float reAttack;
	public float shock;
	public float recoil;
	public int armo;
	public int ammoSec;
	public int oneAmmo;
}
