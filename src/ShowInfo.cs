/*
 * OnClick calls Play on df, df1 and df2 together; OnClick1 calls Stop on the same three.
 */
using UnityEngine;

public class ShowInfo : MonoBehaviour {	
	public dfTweenVector3 df;
	public dfTweenVector3 df1;
	public dfTweenVector3 df2;	
	
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent) {
		df.Play();
		df1.Play();
		df2.Play();
	}
	public void OnClick1 (dfControl control, dfMouseEventArgs mouseEvent)
	{
		df.Stop();
		df1.Stop();
		df2.Stop();
	}
}
