/*
 * Removes its object Timer seconds after waking; with IsHide set it deactivates the object
 * instead, and each re-enable restarts the countdown.
 */
using UnityEngine;

public class DeleteByTimer : MonoBehaviour {

	public float Timer = 1;
	public bool IsHide;
	float t;
	
	void  Awake (){
		t = Timer ;
	}

	void OnEnable()
	{
		if (IsHide) {
			t = Timer ;
		}
	}
	
	void  Update (){
		t -= Time.deltaTime ;
		if ( t < 0) {
			if (IsHide)
					gameObject.SetActive(false);
			else
					Destroy(gameObject);
		}
	}
}
