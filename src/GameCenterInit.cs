/*
 * A component whose Awake runs no code, so it has no effect.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{	
	void Awake()
	{
		
	}
}
