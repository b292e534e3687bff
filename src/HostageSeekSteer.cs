using UnityEngine;

/// <summary>
/// Walks a hostage along its own waypoints and stops at the last. Not a SeekSteer: the death paths
/// reset the ShootArea of a SeekSteer's last waypoint, which a hostage's path lacks.
/// </summary>
public class HostageSeekSteer : MonoBehaviour {
	public Transform[] waypoints;

	private const float speed = 3f;
	private int current;

	void Update () {
		if (waypoints == null || current >= waypoints.Length) {
			return;
		}
		Vector3 target = waypoints[current].position;
		if ((target - transform.position).magnitude > 0.01f) {
			transform.LookAt(target);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		} else {
			current++;
		}
	}
}
