/*
 * On the first contact with a collider tagged playercat, launches this rigidbody upward and spins
 * it about x. The flag x prevents a second launch.
 */
using UnityEngine;

public class RotateOnTriggerEnter : MonoBehaviour {
	
	
	bool x;
	
	void OnTriggerEnter(Collider col) {
		if (!x) 
			if (col.tag == "playercat") {
				x = true;
				GetComponent<Rigidbody>().AddForce(new Vector3(0f, 1400f, 0f));
				GetComponent<Rigidbody>().AddTorque(new Vector3(30000f, 0f, 0f));
			}
	}
}
