/*
 * Spins both wheels one degree per frame about Y, unless the game is paused or
 * MovementLongMap.speed is zero.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {	
	public Transform banh1;
	public Transform banh2;
	
	void Update () {
		if (Time.timeScale == 0) {
			return;
		}
		if (MovementLongMap.speed == 0) {
			return;
		}		
		banh1.Rotate(0f,-1f,0f);
		banh2.Rotate(0f,-1f,0f);
	}
}
