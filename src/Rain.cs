/*
 * Moves a drop down 0.4 units per frame along its local y, independent of frame time, and destroys
 * it after one second.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
	
	public float sp;
	public float t;
	
	void Awake() {
		sp = -0.4f;
	}
	
	void Update() {
		t += Time.deltaTime;
		if (t > 1f) Destroy(gameObject);
		transform.Translate(0f, sp,0f, Space.Self);
	}
}
