/*
 * Plays a flash 2.5 seconds after start. It brightens the "Directional light" to intensity 8 and
 * sets the "BiMu" animator flag on every Enemy-tagged object. The light then eases back to its
 * original intensity. Within 0.01 of it, the light is restored, switched off in the Habor scene,
 * and the flag is cleared on enemies that still exist. The object then destroys itself.
 */
using UnityEngine;

public class FlashScript : MonoBehaviour {
	private Light directionLight;
	private float tmpTime;
	private float timeToKill = 2.5f;
	private float originalIntensity;
	GameObject[] enemies;
	bool isFlashed;

	// Use this for initialization
	private void Start() {
		directionLight = GameObject.Find ("Directional light").light;
		originalIntensity = directionLight.intensity;
	}

	// Update is called once per frame
	private void Update() 
	{
		if (directionLight == null) {
			return;
		}
		if (!isFlashed) {
			tmpTime += Time.deltaTime;
		}
		if (tmpTime >= timeToKill && isFlashed == false) {
			directionLight.enabled = true;
			directionLight.intensity = 8;
			isFlashed = true;
			enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enemy in enemies)
			{
				enemy.GetComponent<Animator>().SetBool("BiMu",true);
			}
		}
		// At 60 fps this closes about a sixth of the gap each frame.
		directionLight.intensity = Mathf.Lerp(directionLight.intensity,originalIntensity,10 * Time.deltaTime);
		if ((directionLight.intensity - originalIntensity) <= 0.01f && isFlashed == true)
		{
			directionLight.intensity = originalIntensity;
			if(Application.loadedLevelName == "Habor")
			{
				directionLight.enabled = false;
			}
			
			foreach (GameObject enemy in enemies)
			{
				// Skips enemies destroyed during the flash.
				if(enemy){
					enemy.GetComponent<Animator>().SetBool("BiMu",false);
				}
			}
			Destroy(gameObject);
		}
	
	}
}
