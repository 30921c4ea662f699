/*
 * Building that tilts randomly, drops by Height and spawns an explosion on every hit, granting 10
 * XP per hit. It counts toward mission buildings and is destroyed only once Health goes below
 * zero. With inMenu set, cwps is never looked up.
 */
using UnityEngine;

public class Building : MonoBehaviour {
	
	public int Health = 150;
	public float AnimTime = 5f;
	public float Height = 10f;
	public GameObject ExplodeFX;
	private int maxHealth;
	public bool inMenu;
	
	private CarWaypointsDrawLines cwps;
	
	
	void Awake() {
		if (!inMenu) {
			maxHealth = Health;
			GameObject go = GameObject.Find("CarWaypoints");
			if (go != null)
				cwps = go.GetComponent<CarWaypointsDrawLines>();
		}
	}
					
									
	public void Damage(int d) {
		// Destroy waits for the end of the frame: a fallen building takes no further hit.
		if (Health < 0) return;
		Health -= d;
		
		Instantiate(ExplodeFX, transform.position, Quaternion.identity);
		// Integer Random.Range gives a tilt of -15 to 14 degrees about x.
		transform.Rotate(Random.Range(-15,15),0f,0f);
		transform.position -= new Vector3(0f,Height,0f);
		
		cwps.GM.playerInfo.XP += 10;
		// Health of exactly zero survives. With Health 150 and hits of 50 the values run 100, 50,
		// 0, then -50, so the fourth hit destroys the building.
		if (Health < 0) {
			cwps.MissionBuildingCounter++;
			Destroy(gameObject);
		}
	}
}
