/*
 * Visits the child SpawnBot points round-robin, checking step points per frame. For each point
 * within dist of the player it rolls a number and may call CreateBot. Fish points may spawn
 * BotFish and land points one of eleven named prefabs. Positions are cached in Start, so moving a
 * point later has no effect on the distance check.
 */
using UnityEngine;

public class SpawnBotInit : MonoBehaviour {
	
	public float dist;
	public int step;
	
	public SpawnBot[] spawns;
	
	private Vector3[] vspawns;
	private GameObject[] gospawns;
	
	private Transform playertr;
	private float d, timer, t;
	private int x, n, rnd;
	
	void Start() {
		
		playertr = GameObject.Find("Player").transform;
		spawns = gameObject.GetComponentsInChildren<SpawnBot>();
		// n is the last index, and x wraps to 0 after it. x starts at 0 and is incremented before
		// use, so with 3 points and step 2 the first frame visits 1 and 2, the next 0 and 1. At
		// least one child SpawnBot is needed when step is above 0.
		n = spawns.Length - 1;
		vspawns = new Vector3[spawns.Length];
		for (int i=0;i<spawns.Length;i++) 
			vspawns[i] = spawns[i].transform.position;
		gospawns = new GameObject[spawns.Length];
		for (int i=0;i<spawns.Length;i++) 
			gospawns[i] = spawns[i].gameObject;
		
		
	}
	
	void Update() {
		for(int i=0;i<step;i++) {
			x++;
			if (x > n) x = 0;
			d = (vspawns[x] - playertr.position).sqrMagnitude;
			// dist is compared against a squared distance, so dist 900 means 30 units.
			if (d < dist) {
			  // Integer range 1 to 239. A fish point spawns on 1 or 2, a 2 in 239 chance. A land
			  // point spawns one prefab for each value 4 to 14, an 11 in 239 chance; other values
			  // do nothing.
			  rnd = Random.Range(1, 240);
				if (spawns[x].isFish) {
					if (rnd < 3) 
						spawns[x].CreateBot("BotFish",Random.Range(-1f,1f));
				}
				else if (rnd == 4) 
					spawns[x].CreateBot("BotFemale",0.4f);
				else if (rnd == 5) 
					spawns[x].CreateBot("BotFemale 1",0.4f);
				else if (rnd == 6) 
					spawns[x].CreateBot("BotFemale 2",0.4f);
				else if (rnd == 7) 
					spawns[x].CreateBot("BotFemale 3",0.4f);
				else if (rnd == 8) 
					spawns[x].CreateBot("BotFemale 4",0.4f);
				else if (rnd == 9) 
					spawns[x].CreateBot("BotFemale 5",0.4f);
				else if (rnd == 10) 
					spawns[x].CreateBot("BotFemale 6",0.4f);
				else if (rnd == 11) 
					spawns[x].CreateBot("BotFemale 7",0.4f);
				else if (rnd == 12) 
					spawns[x].CreateBot("BotMale",0.4f);
				else if (rnd == 13) 
					spawns[x].CreateBot("BotMale 1",0.4f);
				else if (rnd == 14) 
					spawns[x].CreateBot("BotMale 2",0.4f);
					
			}
		}
	}
		
	
}
