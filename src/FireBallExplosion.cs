/*
 * Destroys its object about one second after it wakes.
 */
using UnityEngine;

public class FireBallExplosion : MonoBehaviour {
	private float t;
	
	void  Awake (){
		t = 1;
	}
	
	void  Update (){
		t -= Time.deltaTime;
		if (t < 0){
			Destroy (gameObject);
		}
	}
}
