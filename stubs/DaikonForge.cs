// Stand-in for the Daikon Forge GUI controls that the scripts use. They keep their text, values and
// sprites and draw nothing; a click is the host calling a script's OnClick with the clicked control.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public bool IsEnabled = true;
	public Vector3 RelativePosition;
	public float Width, Height;
}

public class dfButton : dfControl
{
	public enum ButtonState { Default, Focus, Hover, Pressed, Disabled }

	public string Text = string.Empty;
	public ButtonState State;
	public string BackgroundSprite, HoverSprite, FocusSprite, PressedSprite, DisabledSprite;
}

public class dfLabel : dfControl
{
	public string Text = string.Empty;
}

public class dfProgressBar : dfControl
{
	public float Value;
}

public class dfSprite : dfControl { }

public class dfTweenVector3 : MonoBehaviour
{
	public bool IsPlaying { get; private set; }
	public void Play() { IsPlaying = true; }
	public void Stop() { IsPlaying = false; }
}

public class dfMouseEventArgs
{
	public dfControl Source;
	public dfMouseEventArgs(dfControl source) { Source = source; }
}
