/*
 * Holds an enemy's tuning values and, once HP is zero or below, stops its animation and steering
 * and adds a DestroyTimer.
 */
using UnityEngine;

public class EnemyInfo : MonoBehaviour {
	public int HP;
	public int dame;
	public float reattackTime;
	public float timeWaitToAttack;



	public float timeToFallBack;

	public AudioClip gunSound;
	public AudioClip[] deadSound;

	private void Update() {
		if (HP <= 0)
		{
			GetComponent<Animator>().enabled = false;
			GetComponent<SeekSteer>().enabled = false;
			gameObject.AddComponent<DestroyTimer>();
		}
	}
}
