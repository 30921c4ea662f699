/*
 * At start, places this object 2 units above the object named Player, with the same rotation.
 */
using UnityEngine;

public class CameraSetPos : MonoBehaviour 
{
	void Start () 
	{
		this.transform.position = GameObject.Find("Player").transform.position + new Vector3(0,2,0);
		this.transform.rotation = GameObject.Find("Player").transform.rotation;
	}
		
	
}
