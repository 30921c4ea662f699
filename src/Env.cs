/*
 * Keeps a weather anchor 5 units above the player and starts rain at random. While rain is on, it
 * counts the rain time down and spawns rain objects around itself; DayNight reads the on flag to
 * dim the light.
 */
using UnityEngine;

public class Env : MonoBehaviour 
{
	public GameObject rain;
    public GameObject smoke;

    public float    sp;
    public bool     on;

    private Transform   pltr;
    private Transform   camtr;

    private Vector3 vu;
    private float   t;
    private float   rr;
    private GameObject go;

    public float    raint;

    private void Awake() {
        rr = 3;
        vu = new Vector3(0,5,0);
        pltr = GameObject.Find("Player").transform;
        camtr = GameObject.Find("Camera").transform;
    }

    /// <summary>
    /// Called every frame while it rains. Every 0.1 seconds it spawns three rain objects within 3
    /// units in x and z, turned toward the camera on yaw only and parented here so they move along.
    /// </summary>
    public void Rain() {

        t += Time.deltaTime;
        if(t > 0.1f) {
            t=0;

            for(int i = 0; i < 3; i++){
                go = Instantiate(rain, transform.position + new Vector3(UnityEngine.Random.Range(-rr, rr), 0, UnityEngine.Random.Range(-rr, rr)), transform.rotation);
                go.transform.LookAt(camtr);
                go.transform.rotation = Quaternion.Euler(0,go.transform.rotation.eulerAngles.y,0);
            go.transform.parent = transform;
            }

            
        }

    }


    void Update () 
	{
        
        // Random.Range(1,16000) returns 1 to 15999, so rain starts on about one frame in 15999 and
        // lasts 15 to 100 seconds; a new start during rain resets the duration.
        if(UnityEngine.Random.Range(1,16000) == 7) {
            raint = UnityEngine.Random.Range(15f,100f);
            on = true;
        }
        

        transform.position = pltr.position + vu;

        if(on) {
            raint -= Time.deltaTime;
            if(raint < 0){
                raint = 0;
                on = false;
            }

            Rain();
        }
	}

	
}
