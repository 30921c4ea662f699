/*
 * Player bullet that, when created, aims at the PlayerController's targetPip, or at dv when no pip
 * is set. Entering an Animal-tagged trigger takes 10 from that animal's BotController current
 * health.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
        
		public PlayerController plc;
		public Transform target;
        
       
        public void Awake () {
			plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
			if (plc.targetPip != null) {
				target = plc.targetPip;
			}
			else target = plc.dv;
            transform.LookAt(target);
        }
 
        public void OnTriggerEnter (Collider other) {
            if (other.CompareTag ("Animal")) {
				// The Animal-tagged collider must carry a BotController.
				other.GetComponent<BotController>().healthCurrent-=10;
					
                
            }
           
        }
       
        private void Update () {
            
        }
       
}
