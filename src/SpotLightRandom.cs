/*
 * Each frame, turns this light toward whatever the main camera sees at screen point touchPos.
 * touchPos is static and is reset by Start to (400, 240). If the ray hits nothing within the far
 * clip plane, the rotation is left unchanged.
 */
using UnityEngine;

public class SpotLightRandom : MonoBehaviour {

		public static Vector2 touchPos;
		private GameObject mainCamera;

		void Start () {
				mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
				touchPos = new Vector2 (400, 240);
		}
	
		void LateUpdate () {
				RaycastHit hit;
				if (Physics.Raycast (mainCamera.camera.ScreenPointToRay (touchPos), out hit, mainCamera.camera.farClipPlane)) {
						transform.rotation = Quaternion.LookRotation (hit.point - transform.position);
				}
		}
}
