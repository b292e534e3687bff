using UnityEngine;

/// <summary>
/// Static flag set elsewhere. While it is true, a two-second fade to ChooseMap is requested on
/// every late frame.
/// </summary>
public class StoryScript : MonoBehaviour {	
	public static bool goTo = false;

	void LateUpdate () {
		if (goTo) {
			AutoFade.LoadLevel("ChooseMap",2f,0.5f,Color.black);
		}
	}
}
