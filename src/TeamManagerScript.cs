/*
 * CreateTeam spawns two copies of the teammate prefab for UserProfile.currentChar, 10 units behind
 * the player on z, 1.5 units to each side and with different yaw offsets. Update then glides each
 * one toward a goal 9 to 9.5 units further along z.
 */
using UnityEngine;

public class TeamManagerScript : MonoBehaviour {

		public bool haveTeam;
		public GameObject[] teamList;

		GameObject team1, team2, player;
		Vector3 positionT1, positionT2;

		public void CreateTeam() {
				player = GameObject.FindGameObjectWithTag ("Player");
				Vector3 v3 = player.transform.position;
				v3.x -= 1.5f;
				v3.z -= 10f;
				Vector3 euler = player.transform.eulerAngles;
				euler.y += 7.3f;
				team1 = Instantiate (teamList [UserProfile.currentChar], v3, Quaternion.Euler (euler)) as GameObject;
				v3 = player.transform.position;
				v3.x += 1.5f;
				v3.z -= 10f;
				euler = player.transform.eulerAngles;
				euler.y += 36.7f;
				team2 = Instantiate (teamList [UserProfile.currentChar], v3, Quaternion.Euler (euler)) as GameObject;
				positionT1 = team1.transform.position;
				positionT1.z += Random.Range (9, 9.5f);
				positionT2 = team2.transform.position;
				positionT2.z += Random.Range (9, 9.5f);
				haveTeam = true;
		}

		void Update () {
				// A factor of 5 * deltaTime closes about 8% of the gap per frame at 60 fps. If
				// either teammate is destroyed, both stop moving.
				if(haveTeam && team1 && team2) {
						team1.transform.position = Vector3.Lerp(team1.transform.position, positionT1, 5 * Time.deltaTime);
						team2.transform.position = Vector3.Lerp(team2.transform.position, positionT2, 5 * Time.deltaTime);
				}
		}
}
