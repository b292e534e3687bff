using UnityEngine;

/// <summary>
/// Types the mission description out on its label, one character a frame. The static charIndex is
/// how far it has come.
/// </summary>
public class LabelDescription : MonoBehaviour {
	public static int charIndex;

	private dfLabel label;
	private string description;

	void Start () {
		label = GetComponent<dfLabel>();
		description = label.Text;
		label.Text = string.Empty;
	}

	void Update () {
		if (charIndex < description.Length) {
			charIndex++;
			label.Text = description.Substring(0, charIndex);
		} else {
			label.Text = description;
		}
	}
}
