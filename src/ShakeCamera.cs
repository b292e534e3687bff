using UnityEngine;

/// <summary>
/// Jitters the camera around where it rests while shake is above 0; shake runs down with time.
/// </summary>
public class ShakeCamera : MonoBehaviour {
	public static float shake;
	private const float decrease = 1f;

	private Vector3 restPosition;
	private bool isShaking;

	void Update () {
		if (shake > 0) {
			if (!isShaking) {
				restPosition = transform.localPosition;
				isShaking = true;
			}
			transform.localPosition = restPosition + new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
			shake -= Time.deltaTime * decrease;
		} else if (isShaking) {
			shake = 0;
			transform.localPosition = restPosition;
			isShaking = false;
		}
	}
}
