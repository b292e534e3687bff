using UnityEngine;

public class EnemyInfo : MonoBehaviour {
	public int HP;
	public int dame;
	public float reattackTime;
	public float timeWaitToAttack;



	public float timeToFallBack;

	public AudioClip gunSound;
	public AudioClip[] deadSound;

	private void Update() {
		if (this.HP <= 0)
		{
			base.GetComponent<Animator>().enabled = false;
			base.GetComponent<SeekSteer>().enabled = false;
			base.gameObject.AddComponent<DestroyTimer>();
		}
	}
}
