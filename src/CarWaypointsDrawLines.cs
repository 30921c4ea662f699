/*
 * Spawns cars and helicopters at objects tagged CarWaypoint. Start caches each waypoint's
 * transform, hides its mesh, seeds cars and sizes the helicopter cap from the player's maximum
 * health. Update then runs a repeating countdown that adds cars up to MaxCars and, on a slower
 * cycle, helicopters gated by mission counters that this class only reads.
 */
using UnityEngine;

public class CarWaypointsDrawLines : MonoBehaviour {
	public bool isOn = true;
	public Color color = Color.green;
	public int CurrentCars;
	public int MaxCars =  50;
	public GameObject[] Cars;
	public int CurrentHelis;
	public GameObject Heli;
	public float Timer = 1;
	public int MaxHelis = 10;
	public AudioSource SoundExplodeFX;
	
	public int MissionWhiteCarCounter, MissionGreyCarCounter, MissionYellowCarCounter, MissionRedCarCounter, MissionTankCounter, MissionHeliCounter, MissionPeopleCounter, MissionBuildingCounter;
	
	private float t;
	GameObject[] gos;
	Transform[] trs;
	CarWaypoint[] cws;
	MeshRenderer[] mrs;
	Vector3 up;
	public GameManager GM;
	void  Start (){
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		up = new Vector3(0, 2, 0);
		gos = GameObject.FindGameObjectsWithTag("CarWaypoint");
		trs = new Transform[gos.Length];
		cws = new CarWaypoint[gos.Length];
		mrs = new MeshRenderer[gos.Length];
		
		for (int i = 0; i<gos.Length; i++){
			trs[i] = gos[i].transform;
			cws[i] = gos[i].GetComponent<CarWaypoint>();
			mrs[i] = gos[i].GetComponent<MeshRenderer>();
			mrs[i].enabled = false;
		}
		//for cars
		for (int i=0; i<trs.Length;i+=2){
			Instantiate (Cars[Random.Range(0, Cars.Length)],  trs[i].position, Quaternion.identity);
			CurrentCars++;
		}
		// Both checks stack: a healthMax of 600 passes both, lifting the default cap of 10 to 25.
		if (GM.PLC.healthMax > 200){
			MaxHelis += 5;
		}
		if (GM.PLC.healthMax > 500){
			MaxHelis += 10;
		}
		
	}
	void  Update (){
		if (isOn){
			// t starts at 0, so the first frame already triggers a spawn; after that a tick
			// happens every Timer seconds.
			t -= Time.deltaTime;
			if (t < 0){
				t = Timer;
				if (CurrentCars < MaxCars){
					Instantiate (Cars[Random.Range(0, Cars.Length)],  trs[Random.Range(0, trs.Length)].position, Quaternion.identity);
					CurrentCars++;
				}
				// k counts ticks and resets once it passes 10, so the helicopter checks run once
				// every 11 ticks.
				k++;
				if (k > 10){
					k = 0;
					if (CurrentHelis < MaxHelis){
						if (MissionGreyCarCounter + MissionRedCarCounter + MissionWhiteCarCounter + MissionYellowCarCounter + MissionBuildingCounter > 1){
							Debug.Log("Create Heli");
							// Integer Random.Range(20, 40) puts the helicopter 20 to 39 units
							// above a random waypoint.
							Instantiate (Heli,  trs[Random.Range(0, trs.Length)].position + new Vector3(0, Random.Range(20, 40),0), Quaternion.identity);
							CurrentHelis++;
						}
					}
					// This check is independent of the one above: once the summed car and building
					// counters exceed 10, one cycle can add two helicopters instead of one.
					if (CurrentHelis < MaxHelis){
						if (MissionGreyCarCounter + MissionRedCarCounter + MissionWhiteCarCounter + MissionYellowCarCounter + MissionBuildingCounter > 10){
							Debug.Log("Create Heli");
							Instantiate (Heli,  trs[Random.Range(0, trs.Length)].position + new Vector3(0, Random.Range(20, 40),0), Quaternion.identity);
							CurrentHelis++;
						}
					}
				}
			}
		}
	}
	int  k ;
}
