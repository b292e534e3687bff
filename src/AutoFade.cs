using UnityEngine;
using System.Collections;

/// <summary>
/// One fader, kept across levels: fades the screen to a colour, loads the level, fades back. A call
/// while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour {
	private static AutoFade m_Instance;
	private Color m_Color = Color.black;
	private bool m_Fading;

	private static AutoFade Instance {
		get {
			if (!m_Instance) {
				m_Instance = new GameObject("AutoFade").AddComponent<AutoFade>();
				DontDestroyOnLoad(m_Instance.gameObject);
			}
			return m_Instance;
		}
	}

	public static void LoadLevel (string level) {
		LoadLevel(level, 0.5f, 0.5f, Color.black);
	}

	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color) {
		if (Instance.m_Fading) {
			return;
		}
		Instance.m_Fading = true;
		Instance.StartCoroutine(Instance.Fade(level, fadeOutTime, fadeInTime, color));
	}

	IEnumerator Fade (string level, float fadeOutTime, float fadeInTime, Color color) {
		m_Color = color;
		float t = 0f;
		while (t < 1f) {
			yield return null;
			t += Time.deltaTime / fadeOutTime;
			m_Color.a = Mathf.Clamp01(t);
		}
		Application.LoadLevel(level);
		while (t > 0f) {
			yield return null;
			t -= Time.deltaTime / fadeInTime;
			m_Color.a = Mathf.Clamp01(t);
		}
		m_Fading = false;
	}

	void OnGUI () {
		if (m_Fading) {
			GUI.color = m_Color;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	}
}
