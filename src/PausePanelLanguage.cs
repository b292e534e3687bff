/*
 * Sets the pause panel texts from Language at Start and again every LateUpdate, so a language
 * switch made in options shows without reopening the panel.
 */
using UnityEngine;

public class PausePanelLanguage : MonoBehaviour {
	public dfButton btnResume;
	public dfButton btnOption;
	public dfButton btnExit;
	public dfLabel pnlPause;
	
	void Start () {
		btnExit.Text = Language.EXIT;
		btnOption.Text = Language.OPTION;
		btnResume.Text = Language.CONTINUE;
		pnlPause.Text = Language.PAUSE;
	}
	
	void LateUpdate() {
		btnExit.Text = Language.EXIT;
		btnOption.Text = Language.OPTION;
		btnResume.Text = Language.CONTINUE;
		pnlPause.Text = Language.PAUSE;
	}
}
