/*
 * Deactivates its object after more than 6 seconds of being active, resetting t so the next
 * activation waits 6 seconds again.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {
	
	private float t;
	
	void Update() {
		t += Time.deltaTime;
		if (t > 6f) {
			t = 0f;
			gameObject.SetActive(false);
		}
	}
}
