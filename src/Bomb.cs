using UnityEngine;

/// <summary>
/// The bomb of a defusal level. When its object becomes active it deals a 6-digit code and opens the
/// bomb panel; DefuseBoom types into inputString and sets enter or dead. When it goes off, the bomb
/// panel closes and the controls stay hidden. An empty randomString means there is no bomb to defuse,
/// so play goes on.
/// </summary>
public class Bomb : MonoBehaviour {
	public static string inputString = string.Empty;
	public static string randomString = string.Empty;
	public static bool dead;
	public static bool enter;

	public dfLabel lblCode;
	public GameObject bombPanel;
	public GameObject gameControlPanel;

	void OnEnable () {
		randomString = string.Empty;
		for (int i = 0; i < 6; i++) {
			randomString += Random.Range(0, 10);
		}
		inputString = string.Empty;
		dead = false;
		enter = false;
		lblCode.Text = randomString;
		bombPanel.SetActive(true);
		gameControlPanel.SetActive(false);
	}

	void Update () {
		if (enter) {
			// Defused: DefuseBoom has closed the panel already
			enter = false;
			randomString = string.Empty;
		}
		if (dead) {
			// Gone off: the bomb panel closes, the player dies and the mission is lost
			dead = false;
			randomString = string.Empty;
			bombPanel.SetActive(false);
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInfo>().HP = 0;
		}
	}
}
