/*
 * Spawn point that creates an animal from Resources when CreateBot is called and the conditions
 * hold. Awake removes its mesh so the marker is invisible and marks it as a fish point when below
 * plc.waterHeight. Start and each CreateBot call refresh plc.animals, which Radar also reads.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour {
	
	private PlayerController plc;
	private Transform pl;
	private float d, md;
	private float t, timer;
	private int max;
	private GameObject g;
	private int rnd;
	private float dhi, dlow;
	private Transform trBots;
	public bool isFish;
	public bool isBird;
	
	void Awake() {
		max = 7;
		timer = 1f;
		// Ranges are squared to compare with sqrMagnitude: a bot spawns only while the player is
		// between 30 and 120 units away.
		dhi = 120f * 120f;
		dlow = 30f * 30f;
		trBots = GameObject.Find("_Bots").transform;
		pl = GameObject.Find("Player").transform;
		plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());
		
		if (transform.position.y < plc.waterHeight) 
			isFish = true;
	}
	
	void Start() {
		plc.animals = GameObject.FindGameObjectsWithTag("Animal");
	}
	
	public void CreateBot(string botName, float h) {
		d = (transform.position - pl.position).sqrMagnitude;
		if (d < dhi)
		if (d > dlow) {
			plc.animals = GameObject.FindGameObjectsWithTag("Animal");
			if (plc.animals.Length >= 0) 
			if (plc.animals.Length < max) {
				md = 9999999f;
				for (int i=0;i<plc.animals.Length;i++) 
					if (plc.animals[i].activeSelf) {
						d = (plc.animals[i].transform.position - transform.position).sqrMagnitude;
						// Ignores an animal within about 0.03 units. With no other animals, md
						// stays 9999999 and spawning goes ahead.
						if (d > 0.001f) 
						if ( d < md)
							md = d;
					}
				
				// 20 is squared: the nearest other animal must be more than about 4.47 units away.
				if (md > 20f) {
					// The prefab named botName must exist under Resources. h raises the spawn
					// height, and the yaw is a whole number from 0 to 358.
					g = Instantiate(Resources.Load(botName) as GameObject, transform.position + new Vector3(0f,h,0f), Quaternion.Euler(0,Random.Range(0,359),0));
					g.transform.SetParent(trBots);
					// Renames the instance to botName, dropping the "(Clone)" suffix that
					// Instantiate adds.
					g.name = botName;
				}
			}
		}
	}
	
}
