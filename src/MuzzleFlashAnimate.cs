/*
 * Flickers a muzzle flash with a random scale and Z rotation each frame. It hides itself once
 * detached, once the game is paused, or once the player's animator leaves Idle.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {
	private Vector3 angles;
	
	private Animator anim;
	
	void Start () {
		angles = transform.localEulerAngles;
		anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
	}
	
	void Update() {
		transform.localScale = Vector3.one * Random.Range(0.5f, 1.5f); 
		angles.z = Random.Range(0 , 90f); 
		transform.localEulerAngles = angles;
		
		if (transform.parent.parent == null || !anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
			gameObject.SetActive(false);
		}
		
		if (Time.timeScale == 0) {
			gameObject.SetActive(false);
		}
	}		
}
