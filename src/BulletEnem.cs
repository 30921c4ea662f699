/*
 * Enemy bullet that aims at the object named Player when spawned and flies forward at speed until
 * timeD runs out. Touching an EnemyBT-tagged collider removes it. Touching the Player removes it,
 * takes 15 health through the PlayerController and starts the red fade.
 */
using UnityEngine;

public class BulletEnem : MonoBehaviour {
        public Transform target;
        public GameObject GM;
		public float speed;
		public float timeD;
       
        private void Awake () {
            GM = GameObject.Find("GameManager");
            target = GameObject.Find("Player").transform;
            transform.rotation = target.rotation;
            transform.LookAt(target); 
        }
       
        public void Update () {
            timeD -= Time.deltaTime;
			
            // Moves in world space along the facing set by LookAt in Awake, at speed units per
            // second.
            transform.position += (transform.forward * speed * Time.deltaTime);

            if (timeD <= 0)
            {
                Destroy(gameObject);

            }
        }
		
		public void OnTriggerEnter (Collider other) {
            if (other.CompareTag ("EnemyBT"))
				Destroy(gameObject);
			if (other.CompareTag ("Player")) {
				GM.GetComponent<PlayerController>().healthCurrent -= 15;
				Destroy(gameObject);
				// Destroy is deferred to the end of the frame, so this call still runs after the
				// bullet is marked for removal.
				GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
			}
            
        }
       
        
       
}
