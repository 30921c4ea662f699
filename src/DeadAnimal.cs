/*
 * Declares no members, so adding it to an object does nothing by itself.
 */
using UnityEngine;

public class DeadAnimal : MonoBehaviour {
		
}
