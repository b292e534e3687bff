/*
 * Destroys this object, and the gun if one is assigned, once its Animator has been missing or
 * disabled for five seconds in total.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {
	private Animator anim;
	private float timeOut;

	public Transform gun;

	private void Start() {
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	private void Update() {
		if (!anim || !anim.enabled)
		{
			// timeOut is never reset, so disabled spells add up.
			timeOut += Time.deltaTime;
			if(timeOut >= 5.0f)
			{
				Destroy(gameObject);
				if(gun != null)
				{
					Destroy(gun.gameObject);
				}
			}
		}
	}
}
