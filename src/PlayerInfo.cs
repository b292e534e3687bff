using UnityEngine;

/// <summary>
/// The player in a mission: HP, the counters of the mission, and its end. The statics outlive a
/// level, so Start clears or sets them.
/// </summary>
public class PlayerInfo : MonoBehaviour {
	public static bool isWon;
	// Set by the long map's end zone to win from outside the kill count
	public static bool callFromOut;
	public static GunInfo guninfo;
	public static int heInGame;

	public GameObject gameOverPanel;
	public int HP;
	// Kills that win this mission
	public int KillTime;
	public int Shooted;
	public int ShootedAcc;
	public int HeadShot;
	public int KilledGun;
	public int KilledBom;
	public int KillHostage;
	public int Bomb;

	private Animator anim;
	private bool isEnded;

	public int Killed {
		get { return KilledGun + KilledBom; }
	}

	void Start () {
		anim = GetComponent<Animator>();
		// HP as the character shop promises
		switch (UserProfile.currentChar) {
		case 1:
		case 2:
			HP = 110;
			break;
		case 3:
			HP = 120;
			break;
		case 4:
			HP = 150;
			break;
		default:
			HP = 100;
			break;
		}
		heInGame = UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon];
		isWon = false;
		callFromOut = false;
	}

	public int getHP () {
		return HP;
	}

	public void subHP (int value) {
		HP -= value;
		if (HP < 0) {
			HP = 0;
		}
		if (GameSetting.vibrate == 1) {
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// The mission ends once: HP 0 loses; the kills reaching KillTime, or a win called from outside,
	/// win. Either way the game over panel shows.
	/// </summary>
	void Update () {
		if (isEnded) {
			return;
		}
		if (HP <= 0) {
			anim.Play("Lose");
		} else if (Killed >= KillTime || callFromOut) {
			isWon = true;
			anim.Play("Win");
		} else {
			return;
		}
		isEnded = true;
		gameOverPanel.SetActive(true);
	}
}
