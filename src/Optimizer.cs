/*
 * Distance culling for objects with the tag gtag, collected once in Start. Each frame it checks
 * steps objects in turn, deactivating those at or beyond the squared distance sqrDist and
 * reactivating those within it.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour 
{
	public bool 	on;
	public float 	sqrDist;
	public int 			steps;
	public string 	gtag;

	private int 		x;
	private GameObject[] 	g;
	private Transform[] trg;
	private Vector3 vdist;
	private Transform tr;

	void Start () 
	{
      tr = transform;
		// FindGameObjectsWithTag returns only active objects, so objects inactive at start are
		// never managed.
		g = GameObject.FindGameObjectsWithTag(gtag);
      trg = new Transform[g.Length];
		
		for(int i = 0; i < g.Length; i++) {
			trg[i] = g[i].transform;
		}
		Debug.Log("<color=red>LOD OBJS = " + g.Length + "</color>");
	}

	void Update() 
	{
		if(on) {
			// The index wraps around the list, so the full set is covered every ceil(count /
			// steps) frames.
			for(int i = 1; i <= steps; i ++) {
				x++;
				if(x >= g.Length) {
					x = 0;
				}

				if(g[x] != null) {
					vdist = trg[x].position - tr.position;
					if(g[x].activeSelf) {
						
						// sqrDist is squared, e.g. 2500 culls beyond 50 units.
						if(vdist.sqrMagnitude >= sqrDist) {
							g[x].SetActive(false);
						}
					}
					else {
						if(vdist.sqrMagnitude <= sqrDist) {
							g[x].SetActive(true);
						}
					}
				}
			}
		}
	}



}
