/*
 * Records the object and tag of the last car, helicopter, building or food trigger entered, but
 * only while freezet is zero. freezet counts down to zero and stays clamped there. A food record
 * is cleared once the food is more than 11 units away.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTriggerCollider : MonoBehaviour
{
	public string coltag;
	public GameObject colobj;
	public float freezet;
	public float d;
	
	void Update() {
		freezet -= Time.deltaTime;
		if (freezet < 0f)
			freezet = 0f;
		if (coltag == "food" && colobj != null) {
			d = Vector3.Distance(colobj.transform.position, transform.position);
			if (d > 11f) {
				freezet = 0f;
				colobj = null;
				// Clears to the text "null", not a null reference.
				coltag = "null";
			}
		}
	}
	
	/// <summary>
	/// OnTriggerExit is empty, so a record stays until a new trigger replaces it or the food
	/// distance check clears it.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		
		// Only cars, helicopters, buildings and food are recorded, and only while freezet has run out.
		if (col.CompareTag("Car") || col.CompareTag("Heli") || col.CompareTag("Building") || col.CompareTag("food"))
			if (freezet == 0)
				if (col.gameObject != null) {
					colobj = col.gameObject;
					coltag = col.gameObject.tag;
				} else coltag = "null";
		
	}
	
	void OnTriggerExit(Collider col) {
		
	}
}
