/*
 * Spins its object every frame by VectorRot times Speed degrees per second.
 */
using UnityEngine;

public class PropellorAnim : MonoBehaviour {
	
	public float Speed = 200;
	public Vector3 VectorRot;
	
	void  Update (){
		transform.Rotate (VectorRot * Speed * Time.deltaTime);
	}
}
