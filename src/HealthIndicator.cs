/*
 * Sizes a two-part health bar and turns it toward the camera each frame. The bar reads health from
 * the parent BotController, or in house mode from the parent Explosion.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour 
{
    private GameObject  p;

    public  BotController    botc;
    public  Transform   ind;
    public  Transform   indb;

    public  float   proc;
   
    public  Explosion	Exp;
    public  bool    house;

    public  float   houseMax;

    /// <summary>
    /// The house maximum is captured once here, so the bar assumes the house starts at full health.
    /// </summary>
    private void Awake() {
        p = GameObject.Find("Camera");

        if(!house) {
           botc = GetComponentInParent<BotController>();    
       }
        else {
           Exp = GetComponentInParent<Explosion>();
           houseMax = Exp.houseHeatlth;
       }
    }

    private void Update() {

        if(house) {
            proc = Exp.houseHeatlth/houseMax;
            if(proc < 0){
                proc = 0;
            }
        }
        if(!house) {
            // The float cast keeps the division from truncating; e.g. 30 of 120 gives 0.25 for ind
            // and 0.75 for indb.
            proc = botc.healthCurrent/(float)botc.healthMax;
            if(proc < 0){
                proc = 0;
            }
        }

        ind.localScale = new Vector3(proc,1,1);
       indb.localScale = new Vector3(1f - proc,1,1);

       transform.LookAt(p.transform.position);
    }

}
