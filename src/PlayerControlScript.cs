/*
 * Copies the zoom camera's world rotation onto this object every frame, if a ZoomCamera-tagged
 * object exists.
 */
using UnityEngine;

public class PlayerControlScript : MonoBehaviour {
	private GameObject lookFollowTarget;
	
	void Start () {
		lookFollowTarget = GameObject.FindGameObjectWithTag("ZoomCamera");
	}
	
	void Update () {		
		if (lookFollowTarget) {
			transform.eulerAngles = lookFollowTarget.transform.eulerAngles;
		}
	}	
}
