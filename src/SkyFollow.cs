/*
 * Keeps this object at the Player's position each frame, using transforms cached in Awake.
 */
using UnityEngine;

public class SkyFollow : MonoBehaviour {
	
	private Transform trpl;
	
	private Transform tr;
	
	void Awake() {
		tr = transform;
		trpl = GameObject.Find("Player").transform;
	}
	
	void Update() {
		tr.position = trpl.position;
	}
}
