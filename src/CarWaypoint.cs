/*
 * Holds the Transforms a BotCar picks from at random when it enters this waypoint's trigger.
 */
using UnityEngine;

public class CarWaypoint : MonoBehaviour {
	
	public Transform[] Ways;
}
