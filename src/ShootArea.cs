/*
 * Drives the stand-and-attack phase of one enemy inside this trigger. OnTriggerEnter claims the
 * first enemy under a "Zone" root's Spawn, stops its steering, turns it to the zoom camera and
 * reads its timings from EnemyInfo. Update counts time in the area and time toward an attack. Gun
 * enemies deal damage once per attack cycle, and other enemies throw a grenade through CreateBomb.
 * Once timeOut passes, steering resumes. Reaching the kill target, losing all HP, or
 * PlayerInfo.isWon freezes the enemy in a win or lose pose instead.
 */
using UnityEngine;
using System.Collections;

public class ShootArea : MonoBehaviour {

		private GameObject enemy;
		private GameObject player;
		private GameObject zoomCamera;
		private Transform muzzle;
		private Animator anim;
		private PlayerInfo playerInfo;
		private EnemyInfo enemyInfo;
		private float timeShoot;
		private float shootTime;
		private float timeIn;
		private float reAttackTime;
		private float attackTime;
		private float timeOut;
		private bool inAttackArea;
		private bool isBom;
		private bool isSubDame;
		private AudioClip gunsound;

		void Start () {
				player = GameObject.FindGameObjectWithTag ("Player");
				zoomCamera = GameObject.FindGameObjectWithTag ("ZoomCamera");
				playerInfo = player.GetComponent<PlayerInfo> ();
		}

		void OnTriggerEnter (Collider other) {
				if (other.transform.root.name.Contains ("Zone")) {
						// Only the first child of the zone's Spawn is checked. Zones whose first
						// child is not tagged Enemy are ignored, and so is any enemy entering
						// while one is already claimed.
						if (	other.transform.root.Find ("Spawn").GetChild (0).tag == "Enemy") {
								if(enemy == null) {
										enemy = other.transform.root.Find("Spawn").GetChild(0).gameObject;
										// An attached "Du(Clone)" child is unparented so it no
										// longer moves with the enemy.
										if(enemy.transform.Find("Du(Clone)")) {
												enemy.transform.Find ("Du(Clone)").parent = null;
										}
										enemy.GetComponent<SeekSteer> ().enabled = false;
										enemy.transform.LookAt (zoomCamera.transform.position);
										enemyInfo = enemy.GetComponent<EnemyInfo> ();
										gunsound = enemyInfo.gunSound;
										anim = enemy.GetComponent<Animator>();
										anim.SetBool("ShootArea", true);
										inAttackArea = true;
										if(anim.GetBool("IsGun")) {
												// Only gun enemies get a muzzle: the MuzzleFlash
												// under the first child of this hand bone. If the
												// hand is empty, muzzle stays null and every muzzle
												// toggle below is skipped.
												Transform tay = enemy.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
												if(tay.childCount > 0) {
														muzzle = tay.GetChild (0).Find ("MuzzleFlash");
												}
										}
										reAttackTime = enemyInfo.reattackTime;
										attackTime = enemyInfo.timeWaitToAttack;
										timeOut = enemyInfo.timeToFallBack;
								}
						}
				}
		}

		void Update () {
				// Enemies named "Enemy Du(Clone)" are eased toward this object's height until
				// timeIn reaches timeOut. A factor of 5 * deltaTime closes about 1/12 of the gap
				// per frame at 60 fps.
				if (enemy && timeIn < timeOut && enemy.name == "Enemy Du(Clone)") {
						Vector3 enemyPos = enemy.transform.position;
						enemyPos.y = Mathf.Lerp (enemyPos.y, transform.position.y, 5 * Time.deltaTime);
						enemy.transform.position = enemyPos;
				}

				// Nothing below runs until an enemy with an enabled Animator has been claimed.
				if(anim == null || !anim.enabled) return;
				
				// The end checks run in order: kill target, HP at zero or less, then isWon. A
				// kill-target win beats a loss in the same frame. Each check returns before any
				// timer advances.
				if (playerInfo.Killed >= playerInfo.KillTime) {
						anim.SetBool ("ShootArea", false);
						anim.SetBool ("IsAttack", false);
						anim.SetBool ("TimeOut", false);
						anim.SetBool ("PlayerLose", false);
						anim.SetBool ("PlayerWin", true);
						enemy.GetComponent<SeekSteer> ().enabled = false;
						enemy.transform.LookAt (zoomCamera.transform.position);
						if (muzzle != null) {
								muzzle.gameObject.SetActive (false);
						}
						return;
				}
				if (playerInfo.getHP() <= 0) {
						anim.SetBool ("ShootArea", false);
						anim.SetBool ("IsAttack", false);
						anim.SetBool ("TimeOut", false);
						anim.SetBool ("PlayerLose", true);
						anim.SetBool ("PlayerWin", false);
						enemy.GetComponent<SeekSteer> ().enabled = false;
						enemy.transform.LookAt (zoomCamera.transform.position);
						if (muzzle != null) {
								muzzle.gameObject.SetActive (false);
						}
						return;
				}
				if (PlayerInfo.isWon) {
						anim.SetBool ("ShootArea", false);
						anim.SetBool ("IsAttack", false);
						anim.SetBool ("TimeOut", false);
						anim.SetBool ("PlayerLose", false);
						anim.SetBool ("PlayerWin", true);
						enemy.GetComponent<SeekSteer> ().enabled = false;
						enemy.transform.LookAt (zoomCamera.transform.position);
						if (muzzle != null) {
								muzzle.gameObject.SetActive (false);
						}
						return;
				}
				if (inAttackArea) {
						// The attack timer pauses while the "Bi Mu" state plays. The area timer
						// pauses while MoveType is 5.
						if(	!anim.GetCurrentAnimatorStateInfo(0).IsName("Bi Mu")) {
								timeShoot += Time.deltaTime;
						}
						if(	anim.GetInteger("MoveType") != 5) {
								timeIn += Time.deltaTime;
						}
				}
				// Time-out takes priority over attacking. timeIn is not reset here, so this branch
				// holds until ResetTime.
				if (timeIn >= timeOut) {
						if (muzzle != null) {
								muzzle.gameObject.SetActive (false);
						}
						enemy.GetComponent<SeekSteer> ().isTimeOut = true;
						enemy.GetComponent<SeekSteer> ().enabled = true;
						anim.SetBool ("ShootArea", false);
						anim.SetBool ("IsAttack", false);
						anim.SetBool ("TimeOut", true);

				} else if (timeShoot >= attackTime) {
						// The attack lasts from timeShoot reaching attackTime until shootTime
						// reaches reAttackTime; then both reset. For example, attackTime 2 and
						// reAttackTime 1 give one attack per 3 s of unpaused time.
						anim.SetBool ("IsAttack", true);
						if (!isSubDame && anim.GetBool ("IsGun")) {
								// isSubDame allows one hit per attack; the else branch clears it
								// between attacks. Each aogiap point cuts damage by 3, so dame 20
								// with aogiap 2 removes 14 HP.
								int value = enemyInfo.dame - (UserProfile.aogiap * 3);
								playerInfo.subHP (value);
								isSubDame = true;
								if (gunsound && gunsound.isReadyToPlay) {
										AudioSource.PlayClipAtPoint(gunsound, enemy.transform.position, GameSetting.soundVol);
								}
						}
						// isBom stays true until ResetTime, so a grenade enemy throws only once.
						if (!isBom && !anim.GetBool ("IsGun")) {
								StartCoroutine (this.CreateBomb ());
						}
						if (muzzle != null) {
								muzzle.gameObject.SetActive (true);
						}
						shootTime += Time.deltaTime;
						if (shootTime >= reAttackTime) {
								timeShoot = 0;
								shootTime = 0;
						}
				} else {
						anim.SetBool ("IsAttack", false);
						isSubDame = false;
						if (muzzle != null) {
								muzzle.gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Clears the timers and flags, but enemy, anim and muzzle keep their values.
		/// OnTriggerEnter therefore claims no new enemy while the old one still exists.
		/// </summary>
		public void ResetTime () {
				inAttackArea = false;
				timeShoot = 0;
				shootTime = 0;
				timeIn = 0;
				isBom = false;
				enemyInfo = null;
		}

		IEnumerator CreateBomb () {
				isBom = true;
				// The throw starts at this object's position with y set to 1.3. It aims 0 or 1
				// units ahead of the player, since the integer Random.Range excludes 2.
				Vector3 v3Enemy = transform.position;
				v3Enemy.y = 1.3f;
				Vector3 v3Player = player.transform.position;
				v3Player += player.transform.forward * UnityEngine.Random.Range (0, 2);
				Vector3 dir = v3Player - v3Enemy;
				float h = dir.y;
				// dir keeps the flat direction and sets y to its length, which gives a 45 degree
				// launch. Because tan 45 is 1, distance simply gains h. Then vel = sqrt(distance *
				// g): distance 10 with g 9.81 gives about 9.9.
				dir.y = 0;
				float distance = dir.magnitude;
				float angle = 45 * Mathf.Deg2Rad;
				dir.y = distance * Mathf.Tan (angle);
				distance += h / Mathf.Tan (angle);

				float vel = Mathf.Sqrt (distance * Physics.gravity.magnitude / Mathf.Sin (2 * angle));
				Transform tay = enemy.transform.Find ("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
				GameObject he = null;
				if (tay.childCount > 0) {
						he = tay.GetChild (0).gameObject;
						he.tag = "HE";
				}
				// The grenade stays in the hand for 0.4 s. It is then unparented, given a
				// Rigidbody if it has none, and launched.
				yield return new WaitForSeconds (0.4f);
				if (he != null) {
						he.transform.parent = null;
						if (!he.rigidbody) {
								he.AddComponent<Rigidbody> ();
						}
						he.rigidbody.velocity = vel * dir.normalized;
				}
				// Setting timeIn to 10 puts Update on the time-out branch whenever timeOut is 10
				// or less.
				timeIn = 10;
				enemyInfo = null;
				enemy.GetComponent<SeekSteer> ().isTimeOut = true;
				enemy.GetComponent<SeekSteer> ().enabled = true;
				anim.SetBool ("ShootArea", false);
				anim.SetBool ("IsAttack", false);
				anim.SetBool ("TimeOut", true);
		}
}
