/*
 * Sets all five sprite states of this button to "shotgun1" when the player's Animator has
 * IsHighGun false, and to "gun1" when it is true.
 */
using UnityEngine;

public class ToogleSwitchGun : MonoBehaviour {

		GameObject player;
		Animator anim;
		dfButton btn;
		
		void Start () {
				player = GameObject.FindGameObjectWithTag ("Player");
				anim = player.GetComponent<Animator> ();
				btn = GetComponent<dfButton> ();
		}

		public void LateUpdate () {
				// The icon changes only while the player is in Idle; during other states it keeps
				// its last sprite.
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
						return;
				}
				if (!anim.GetBool ("IsHighGun")) {
						btn.BackgroundSprite = "shotgun1";
						btn.FocusSprite = "shotgun1";
						btn.HoverSprite = "shotgun1";
						btn.PressedSprite = "shotgun1";
						btn.DisabledSprite = "shotgun1";
				} else {
						btn.BackgroundSprite = "gun1";
						btn.FocusSprite = "gun1";
						btn.HoverSprite = "gun1";
						btn.PressedSprite = "gun1";
						btn.DisabledSprite = "gun1";
				}
		}
}
