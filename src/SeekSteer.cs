using UnityEngine;

/// <summary>
/// Walks an enemy along its waypoints to the last one, which holds the ShootArea that stops it.
/// With isTimeOut it walks back to the first, where it leaves and the ShootArea is reset so that
/// the next enemy from the spawn attacks again.
/// </summary>
public class SeekSteer : MonoBehaviour {
	public Transform[] waypoints;
	public bool isTimeOut;

	private const float speed = 3f;
	private int current;

	void Update () {
		if (waypoints == null || waypoints.Length == 0) {
			return;
		}
		Vector3 target = waypoints[current].position;
		if ((target - transform.position).magnitude > 0.01f) {
			transform.LookAt(target);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			return;
		}
		if (!isTimeOut) {
			if (current < waypoints.Length - 1) {
				current++;
			}
		} else if (current > 0) {
			current--;
		} else {
			waypoints[waypoints.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
			Destroy(gameObject);
		}
	}
}
