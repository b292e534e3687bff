using UnityEngine;

// Measures frames/second over each FPSUpdateInterval by accumulating
// the FPS of each frame; if the average drops below 15, the
// ColorCorrectionCurves effect and this script are disabled.

public class HUDFPS : MonoBehaviour {
  public float FPSUpdateInterval = 0.5f;

  private float accum = 0;
  private int frames = 0;
  private float timeleft;
 
  void Start() {
	timeleft = FPSUpdateInterval;
  }

  void Update() {
    timeleft -= Time.deltaTime;
    // Frame FPS scaled by timeScale; e.g. 0.02-second frames at timeScale 1 add 50 each.
    accum += Time.timeScale/Time.deltaTime;
    ++frames;
 
    // Interval ended - check FPS and start new interval
    if( timeleft <= 0.0 ) {
     float fps = accum/frames;	
	 if (fps < 15)
	 {
		(GetComponent("ColorCorrectionCurves") as MonoBehaviour).enabled = false;
		// Disabling this script ends the checks, so the effect is never switched back on here.
		enabled = false;
	 }
	 
     timeleft = FPSUpdateInterval;
     accum = 0.0f;
     frames = 0;
    }
  }
}
