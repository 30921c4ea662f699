/*
 * Keeps this sky object centered on the object named Camera each frame.
 */
using UnityEngine;

public class SphereSky : MonoBehaviour {
	
	private Transform trpl;
	
	void Awake() {
		trpl = GameObject.Find("Camera").transform;
	}
	
	void Update() {
		transform.position = trpl.transform.position;
	}
}
