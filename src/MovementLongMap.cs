/*
 * Moves this object along local X by speed each physics step; zero stops it.
 */
using UnityEngine;

public class MovementLongMap : MonoBehaviour {	
	public static float speed = 0.1f;
	
	void FixedUpdate () {
		if (speed > 0) {
			transform.Translate(speed,0,0);
		}
	}
}
