/*
 * Drives a car that stands still until it enters its first CarWaypoint trigger, then turns toward
 * and drives to a target chosen at random from that waypoint's Ways. Damage lowers Health. At zero
 * it spawns an explosion, lowers the shared car count, raises the mission counter for its CarType,
 * grants 5 XP and destroys the car. All shared counters live on the CarWaypointsDrawLines found in
 * Awake.
 */
using UnityEngine;

public class BotCar : MonoBehaviour {
	
	public float Speed = 10f;
	public GameObject ExplodeFX;
	public int Health = 100;
	public int CarType;
	
	private Transform target;
	private Rigidbody rb;
	private Vector3 fr;
	private CarWaypointsDrawLines cwps;
	
	void Awake() {
		// Local forward: Translate works in self space, so after LookAt the car moves along its
		// facing at Speed units per second.
		fr = new Vector3(0f, 0f, 1f);
		rb = GetComponent<Rigidbody>();
		cwps = GameObject.Find("CarWaypoints").GetComponent<CarWaypointsDrawLines>();
	}
	
	void Update() {
		if ((target != null))
		if (Health > 0) {
			transform.LookAt(target);
			transform.Translate(fr * Speed * Time.deltaTime);
		}
	}
	
	public void Damage(int d) {
		// Destroy waits for the end of the frame: a wrecked car takes no further hit, so the
		// counters and XP apply once.
		if (Health <= 0) return;
		Health -= d;
		if (Health <= 0) {
			Health = 0;
			Instantiate(ExplodeFX, transform.position + new Vector3(0f,1f,0f), Quaternion.identity);
			cwps.CurrentCars--;
			
			// CarType values outside 1 to 4 raise no mission counter.
			if (CarType == 1) cwps.MissionWhiteCarCounter++;
			else if (CarType == 2) cwps.MissionGreyCarCounter++;
			else if (CarType == 3) cwps.MissionYellowCarCounter++;
			else if (CarType == 4) cwps.MissionRedCarCounter++;
			cwps.GM.playerInfo.XP += 5;
			cwps.SoundExplodeFX.Play();
						
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.CompareTag("CarWaypoint")) {
			// Integer Random.Range excludes its maximum, so the index is 0 to Length-1. Ways must
			// hold at least one Transform.
			target = col.GetComponent<CarWaypoint>().Ways[Random.Range(0, col.GetComponent<CarWaypoint>().Ways.Length)];
		}
	}
}
