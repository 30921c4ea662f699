/*
 * Helicopter enemy that targets the player transform held by the shared game manager. While alive
 * it fires a Bullet on a timer, alternating between the left and right muzzles. When farther than
 * RangeDistance it also yaws toward the player, flies forward and keeps its height 5 to 7 units
 * above the player. When Damage brings Health to zero it updates counters and XP once and releases
 * the rigidbody to fall and spin. DeathTimer seconds later it explodes again and destroys itself.
 */
using UnityEngine;

public class BotHeli : MonoBehaviour {
	
	public float Speed = 5f;
	public GameObject ExplodeFX;
	public GameObject Bullet;
	public int Health = 200;
	public float AttackTimer;
	public Transform FireTrL;
	public Transform FireTrR;
	public AudioSource SoundAttack;
	public float RangeDistance = 5f;
	public float DeathTimer = 4f;
	
	private Transform target;
	private Rigidbody rb;
	private Vector3 fr, up;
	private CarWaypointsDrawLines cwps;
	/// <summary>
	/// d is the latest distance to the player and dt the remaining fall time. Inside Damage the
	/// parameter d hides this field.
	/// </summary>
	public float d, dt;
	private float at;
	private bool flr;
	
	private bool isdead;
	
	
	void Awake() {
		dt = DeathTimer;
		// The first shot waits twice the regular AttackTimer interval.
		at = AttackTimer * 2f;
		fr = new Vector3(0f, 0f, 1f);
		up = new Vector3(0f, 1f, 0f);
		rb = GetComponent<Rigidbody>();
		cwps = GameObject.Find("CarWaypoints").GetComponent<CarWaypointsDrawLines>();
		target = cwps.GM.PLC.PlayerTransform;
		SoundAttack = GameObject.Find("soundHeliAttack").GetComponent<AudioSource>();
	}
	
	public void Damage(int d) {
		if (!isdead) {
			Health -= d;
			if (Health <= 0) {
				Health = 0;
				Instantiate(ExplodeFX, transform.position + new Vector3(0f,1f,0f), Quaternion.identity);
				cwps.CurrentHelis--;
				cwps.MissionHeliCounter++;
				cwps.GM.playerInfo.XP += 15;
				cwps.SoundExplodeFX.Play();
				// Freeing constraints and enabling gravity lets the wreck tumble. isdead makes
				// later Damage calls do nothing and moves Update to the falling branch.
				rb.constraints = RigidbodyConstraints.None;
				rb.AddTorque(new Vector3(0f, 1500f, 0f));
				rb.useGravity = true;
				isdead = true;
			}
		}
	}
	
	void Update() {
		if (!isdead) {
			if (Health > 0) {
				d = Vector3.Distance(transform.position, target.position);
				
		
				at -= Time.deltaTime;
				if (at < 0f) {
					// Toggling before firing means the first shot leaves from FireTrL, the next
					// from FireTrR, and so on.
					flr = !flr;
					at = AttackTimer;
					if (flr) 
						Instantiate(Bullet,FireTrL.position, FireTrL.rotation);
					else Instantiate(Bullet,FireTrR.position, FireTrR.rotation);
					// The attack sound plays only near the player: with RangeDistance 5, when
					// closer than 10 units.
					if (d < RangeDistance + 5f)
						SoundAttack.Play();
				}
				
				if (d > RangeDistance) {
				transform.LookAt(target);
				// LookAt also pitches toward the target; keeping only the yaw holds the helicopter
				// level.
				transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
				transform.Translate(fr * Speed * Time.deltaTime);
				// With the player at y 0, the helicopter climbs below 5, descends above 7 and
				// holds between. Vertical speed is half of Speed.
				if (transform.position.y < target.position.y + 5f) 
					transform.Translate(up * Speed / 2f * Time.deltaTime);
				else if (transform.position.y > target.position.y + 7f) 
					transform.Translate(up * Speed / -2f * Time.deltaTime);
				}
				
			}
		}
		else {
			// dt starts at DeathTimer, set in Awake.
			dt -= Time.deltaTime;
			rb.AddTorque(new Vector3(0f, 30f, 0f));
			if (dt < 0f) {
				Instantiate(ExplodeFX, transform.position + new Vector3(0f,0,0f), Quaternion.identity);
				Destroy(gameObject);
			}
		}
	}
	
}
