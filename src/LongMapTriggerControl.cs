/*
 * Trigger zones along a long map. When the rig named Movements enters, travel slows and both
 * cameras are parented to it. Spawn groups are toggled for any entering collider. At the end-map
 * zone, movement stops and a win is flagged.
 */
using UnityEngine;

public class LongMapTriggerControl : MonoBehaviour {
	public GameObject[] spawns;
	public GameObject[] enableSpawns;
	
	/// <summary>
	/// Static and shared by every zone, so once the end zone is hit, later triggers skip the
	/// slowdown.
	/// </summary>
	private static bool isEndMap = false;
	
	private GameObject mainCam;
	private GameObject zoomCam;
	
	void Start () {
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		zoomCam = GameObject.FindGameObjectWithTag("ZoomCamera");
		
		MovementLongMap.speed = 0.1f;
		isEndMap = false;
		PlayerInfo.isWon = false;
		PlayerInfo.callFromOut = false;
	}
	
	void OnTriggerEnter (Collider other) {
		if (name == "Disable Zone endmap" && other.name == "Movements") {
			isEndMap = true;			
		}
		if (other.name == "Movements" && !isEndMap) {
			MovementLongMap.speed = 0.008f;
			mainCam.transform.parent = other.transform;
			zoomCam.transform.parent = other.transform;
		}
		if (spawns.Length > 0) {
			foreach(GameObject spawn in spawns) {
				spawn.SetActive(false);
			}
		}
		if (enableSpawns.Length > 0) {
			foreach(GameObject spawn in enableSpawns) {
				spawn.SetActive(true);
			}
		}
		if (other.name == "Movements" && isEndMap) {
			MovementLongMap.speed = 0f;
			PlayerInfo.isWon = true;
			PlayerInfo.callFromOut = true;
		}
	}
}
