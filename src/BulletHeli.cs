/*
 * Helicopter bullet aimed at the object named Player when spawned. It moves Speed units per second
 * along its local forward and is removed after Timer seconds. Hitting the Player subtracts Power
 * from the health on GameManager.PLC, starts the red fade and spawns an explosion.
 */
using UnityEngine;

public class BulletHeli : MonoBehaviour {
	
	public float Speed = 20f;
	public GameObject ExplosionFX;
	public int Power = 100;
	public float Timer = 4f;
	private float t;
	
	private Vector3 fw;
	
	void Awake() {
		t = Timer;
		fw = new Vector3(0f, 0f, 1f);		
		transform.LookAt(GameObject.Find("Player").transform);
	}
	
	void Update() {
		t -= Time.deltaTime;
		// Destroy is deferred, so the bullet still moves on the frame its timer expires.
		if (t < 0f) {
			Destroy(gameObject);
		}
		transform.Translate(fw * Speed * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.CompareTag("Player")) {
			GameObject.Find("GameManager").GetComponent<GameManager>().PLC.healthCurrent -= Power;
				GameObject.Find("GameManager").GetComponent<GameManager>().PLC.FadeRed.GetComponent<FadeRed>().StartFade();
			Instantiate(ExplosionFX,transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
