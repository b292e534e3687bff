/*
 * Spawns enemies at this point as its children. A timer runs only while fewer than four objects
 * are tagged Enemy, the player has HP and this spawner has no child. When it reaches
 * timeCreateEnemy, a random prefab gets waypoint steering, a random move type and, if du is set, a
 * parachute child. A fresh delay is then drawn.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour {

		public float timeCreateEnemy;
		public int[] moveType;
		public GameObject[] enemyPrefab;
		public GameObject du;
		public Transform[] waypoints;
		PlayerInfo playerInfo;

		private float tmpTimeCreateEnemy;

		void Start () {
				playerInfo = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerInfo> ();
		}
	
		void Update () {
				if (playerInfo == null)
						return;
				GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				if (enemies.Length >=4 || playerInfo.getHP () <= 0)
						return;
				// Every spawned enemy is parented here, so each spawner holds at most one enemy at
				// a time.
				if (transform.childCount > 0)
						return;
				tmpTimeCreateEnemy += Time.deltaTime;
				if (tmpTimeCreateEnemy >= timeCreateEnemy) {
						GameObject enemy = Instantiate (enemyPrefab [Random.Range (0, enemyPrefab.Length)], transform.position, transform.rotation) as GameObject;
						enemy.AddComponent<SeekSteer> ();
						enemy.AddComponent<DestroyTimer> ();
						enemy.GetComponent<DestroyTimer> ().enabled = false;
						enemy.GetComponent<SeekSteer> ().waypoints = waypoints;
						Animator anim = enemy.GetComponent<Animator>();
						anim.SetInteger("MoveType", moveType [Random.Range (0, moveType.Length)]);
						// MoveType 4 marks an enemy without a gun (AttackType 1), which ShootArea
						// treats as a grenade thrower. Every other type carries a gun.
						if (anim.GetInteger ("MoveType") != 4) {
								anim.SetBool ("IsGun", true);
								anim.SetFloat ("AttackType", 0);
						} else {
								anim.SetBool("IsGun", false);
								anim.SetFloat("AttackType", 1);
						}
						if (du) {
								Vector3 v3Du = transform.position;
								v3Du.y += 0.8f;
								GameObject parachute = Instantiate (du, v3Du, transform.rotation) as GameObject;
								parachute.transform.parent = enemy.transform;
								// ShootArea checks for this exact name to ease parachuted enemies
								// down to its height.
								enemy.name = "Enemy Du(Clone)";
						}
						enemy.transform.parent = transform;
						tmpTimeCreateEnemy = 0;
						// The integer Random.Range excludes 21, so the next wait is 9 to 20 whole
						// seconds.
						timeCreateEnemy = Random.Range (9, 21);
				}
		}
}
