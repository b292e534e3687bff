using UnityEngine;

public class DestroyTimer : MonoBehaviour {
	private Animator anim;
	private float timeOut;

	public Transform gun;

	private void Start() {
		this.anim = base.GetComponent<Animator>();
	}

	// Update is called once per frame
	private void Update() {
		if (!this.anim || !this.anim.enabled)
		{
			timeOut += Time.deltaTime;
			if(timeOut >= 5.0f)
			{
				Destroy(this.gameObject);
				if(gun != null)
				{
					Destroy(gun.gameObject);
				}
			}
		}
	}
}
