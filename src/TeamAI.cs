/*
 * Runs a short-lived teammate that picks a random Enemy-tagged target. On a random timer it fires
 * at the target, spawning blood and taking 5 HP. It plays a death pose after 7 to 10 whole
 * seconds, since the integer Random.Range excludes 11, and destroys itself 5 seconds later.
 */
using UnityEngine;

public class TeamAI : MonoBehaviour {

		public GameObject blood;

		GameObject target;
		float lifeTimer, timeDead, timerFire, timer, timerMuzzle;
		Animator anim;
		GameObject muzzleFlash;
	
		void Start () {
				timeDead = Random.Range (7, 11);
				timerFire = Random.Range (3.0f, 7.0f);
				anim = GetComponent<Animator> ();
				GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				if (enemies.Length > 0) {
						target = enemies [Random.Range (0, enemies.Length)];
				}

				muzzleFlash = transform.Find ("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P").gameObject;
				// The flash is the second child of the first child under the hand bone, so Start
				// needs that hierarchy to exist.
				muzzleFlash = muzzleFlash.transform.GetChild (0).GetChild (1).gameObject;
		}
	
		void Update () {
				// A new target is sought only while alive and without one. The fire timer advances
				// only in the else branch, and only while alive.
				if (target == null && !anim.GetBool ("IsDead")) {
						GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
						if (enemies.Length > 0) {
								target = enemies [Random.Range (0, enemies.Length)];	
						}
				} else {
						if(!anim.GetBool("IsDead")) {
								timer += Time.deltaTime;
						}
						if(timer >= timerFire) {
								// A shot waits while the Fire state still plays. Later intervals
								// are drawn from 2 to 5 s, against 3 to 7 s for the first.
								if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Fire")) {
										anim.SetBool ("Attack", true);
										muzzleFlash.SetActive(true);
										Vector3 v3Blood = target.transform.position;
										v3Blood.y += 1.4f;
										Instantiate(blood, v3Blood, target.transform.rotation);
										target.GetComponent<EnemyInfo>().HP -= 5;
										timer = 0;
										timerFire = Random.Range(2.0f, 5.0f);										
								}
						}
				}
				// After 0.5 s in Fire, the flash is hidden and Attack is cleared, which lets the
				// next shot happen.
				if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Fire")) {
						timerMuzzle += Time.deltaTime;
						if(timerMuzzle >= 0.5f) {
								muzzleFlash.SetActive(false);
								anim.SetBool("Attack", false);
								timerMuzzle = 0;
						}
				}

				lifeTimer += Time.deltaTime;
				if (lifeTimer >= timeDead && !anim.GetBool ("IsDead")) {
						muzzleFlash.SetActive(false);
						anim.SetFloat ("Die", Random.Range (0, 1.0f));
						anim.SetBool ("IsDead", true);
				}
				// Five seconds after the death pose starts, the teammate is destroyed.
				if (lifeTimer >= timeDead + 5) {
						Destroy (gameObject);
				}
		}
}
