/*
 * Flies a fireball along its local forward axis at Speed units per second. It is destroyed after
 * Timer seconds, or on the first Car, Heli or Building it touches, which takes Power damage.
 */
using UnityEngine;

public class FireBallNew : MonoBehaviour {
	public float Speed = 20;
	public int Power = 100;
	private float t;
	public float Timer = 4;
	public GameObject ExplosionFX;
	Vector3 fw;
	
	void  Awake (){
		t = Timer;
		fw = new Vector3(0, 0, 1);
	}
	
	void  Update (){
		t -= Time.deltaTime;
		if (t < 0){
			Destroy (gameObject);
		}
		transform.Translate (fw * Speed * (Time.deltaTime));
	}
	
	void  OnTriggerEnter ( Collider  col  ){
		if (col.CompareTag("Car")){
			col.GetComponent<BotCar>().Damage(Power);
			Destroy (gameObject);
		} else
			if (col.CompareTag("Heli")){
				col.GetComponent<BotHeli>().Damage(Power);
				Destroy (gameObject);
			} else
				if (col.CompareTag("Building")){
					col.GetComponent<Building>().Damage(Power);
					Destroy (gameObject);
				}
					
	}
}
