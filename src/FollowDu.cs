/*
 * Once unparented, fades its material toward clear and destroys itself when alpha reaches 0.05 or
 * less.
 */
using UnityEngine;

public class FollowDu : MonoBehaviour {
	// Update is called once per frame
	private void Update() {
		if (transform.parent == null) {
			renderer.material.color = Color.Lerp (renderer.material.GetColor ("_Color"), Color.clear, 2 * Time.smoothDeltaTime);
			if (renderer.material.color.a <= .05f) {
				Destroy (gameObject);
			}
		}
	}
}
