/*
 * When a Player-tagged collider enters, calls GBNHZshow with a fixed key, then destroys this
 * object.
 */
using UnityEngine;

public class ShowOnEnter : MonoBehaviour {
	
	void  Start (){
		
	}
	
	public void OnTriggerEnter ( Collider Other  ){
		if (Other.CompareTag("Player")){
			GBNHZshow.Instance.Show("missiontrigger1");
			Destroy (gameObject);
		}
	}

}
