/*
 * A molotov that ignites on its first collision. Every second of trigger contact after that, it
 * takes 2 HP from the first spawned enemy of the touched zone. On a kill it either swaps in a dead
 * body or ragdolls the enemy, drops its gun and credits the player. The object destroys itself
 * about ten seconds after it appears.
 */
using UnityEngine;

public class MolotovScript : MonoBehaviour {
	public GameObject deadBody;
	
	private bool isBumzzz;
	private float timerDestruct;
	private float timerHitDame;
	
	private GameObject player;
	private EnemyInfo enemyInfo;
	
	void Start () {		
		player = GameObject.FindGameObjectWithTag("Player");	
		isBumzzz = false;
		timerDestruct = 0;
		timerHitDame = 0;
	}
	
	void OnCollisionEnter(Collision collision) {
		isBumzzz = true;
		// Child 1 is switched on and child 0 off; child 2 is optional, hence the count check.
		transform.GetChild(1).gameObject.SetActive(true);
		if (transform.childCount > 2) {
			transform.GetChild(2).gameObject.SetActive(true);
		}
		transform.GetChild(0).gameObject.SetActive(false);	
	}

	void OnTriggerStay(Collider hit) {
		if (!isBumzzz) {
			return;
		}		
		timerHitDame += Time.deltaTime;		
		// Damage ticks at most once per accumulated second, and the timer is shared by all
		// colliders in contact.
		if (timerHitDame >= 1f) {
			timerHitDame = 0;
			if (hit && hit.rigidbody) {       
				GameObject target = null;
				// Only hits whose root name contains Zone count, and the victim is that root's
				// first child under Spawn.
				if (hit.transform.root.name.Contains("Zone")) {
					target = hit.transform.root.Find("Spawn").GetChild(0).gameObject;
				}	
				// A disabled Animator marks an enemy already killed here, so it is neither damaged
				// nor counted again.
				if (target != null && target.GetComponent<Animator>().enabled) {
					enemyInfo = target.GetComponent<EnemyInfo>();
					if (enemyInfo) {
						enemyInfo.HP -= 2;
					}					
					if (enemyInfo.HP > 0) {
						return;
					}
					// Move type 5 outside a shoot area: detach the child named Du(Clone), place
					// the dead body prefab, and destroy the enemy.
					if (target.GetComponent<Animator>().GetInteger("MoveType") == 5 && !target.GetComponent<Animator>().GetBool("ShootArea")) {
						target.transform.Find("Du(Clone)").parent = null;
						if (deadBody) {
							Instantiate(deadBody,target.transform.position,target.transform.rotation);
						}
						Destroy(target);
					} else {
						target.GetComponent<Animator>().enabled = false;
						if (target.GetComponent<SeekSteer>() != null) { 
							Transform[] waypoints = target.GetComponent<SeekSteer>().waypoints;
							waypoints[waypoints.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
						}
						if (target.GetComponent<DestroyTimer>() != null) {
							target.GetComponent<DestroyTimer>().enabled = true;	
						}					
	
						Transform hand = target.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
						
						if (hand.GetComponentsInChildren<Transform>().Length > 1) {
							Transform gun = hand.GetChild(0);
							if (!gun.gameObject.rigidbody) {
								gun.gameObject.AddComponent<Rigidbody>();
							}
							gun.parent = null; 
							if (target.GetComponent<DestroyTimer>() != null) {
								target.GetComponent<DestroyTimer>().gun = gun;
							}
						}						
					}
					player.GetComponent<PlayerInfo>().KilledBom++;
				}		
			}
		}		
	}
	
	void Update () {				
		timerDestruct += Time.deltaTime;
		if(timerDestruct >= 10) {
			Destroy(this.gameObject);
		}
	}
}
