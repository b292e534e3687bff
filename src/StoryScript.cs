using UnityEngine;

/// <summary>
/// Static flag set elsewhere. While it is true, a two-second fade to ChooseMap is requested on
/// every late frame, and the story is over for good.
/// </summary>
public class StoryScript : MonoBehaviour {	
	public static bool goTo = false;

	void LateUpdate () {
		if (goTo) {
			if (UserProfile.isFirstTime == 1) {
				UserProfile.isFirstTime = 0;
				UserProfile.SaveAll();
			}
			AutoFade.LoadLevel("ChooseMap",2f,0.5f,Color.black);
		}
	}
}
