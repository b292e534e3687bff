using UnityEngine;

/// <summary>
/// The Loading level: loads the level named by levelName, or by its index when isLoadById.
/// </summary>
public class LoadAsync : MonoBehaviour {
	public static string levelName;
	public static bool isLoadById;

	void Start () {
		if (isLoadById) {
			Application.LoadLevel(int.Parse(levelName));
		} else {
			Application.LoadLevel(levelName);
		}
	}
}
