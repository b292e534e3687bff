/*
 * Spawns the bird prefab at this transform's pose, once per interval, while no "CHIM(Clone)"
 * object exists and Bomb.randomString is empty.
 */
using UnityEngine;

public class ElementManager : MonoBehaviour {
	public GameObject bird;
	private int count;
	private float timer;
	private float tmpTimer;

	// Use this for initialization
	private void Start() {
		tmpTimer = 0;
		// Integer Random.Range excludes its maximum, so this gives 2 to 4 birds.
		count = Random.Range (2, 5);
		// Drawn once, so every spawn waits the same interval.
		timer = Random.Range (9.0f, 15.0f);
	}

	// Update is called once per frame
	private void Update() {
		if(GameObject.Find("CHIM(Clone)") != null)
		{
			return;
		}
		// Returning early pauses tmpTimer without resetting it.
		if(Bomb.randomString != string.Empty)
		{
			return;
		}
		tmpTimer += Time.deltaTime;
		if (tmpTimer >= timer && count > 0) {
			Instantiate (bird, transform.position, transform.rotation);
			count--;
			tmpTimer = 0;
		}

	}
}
