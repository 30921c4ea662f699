/*
 * Runs a fast game clock: each half real second adds one game minute and refreshes two HH:MM
 * labels. The minutes-of-day counter gt sets the sun colour, sun intensity and ambient light,
 * which are darker while Env reports rain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DayNight : MonoBehaviour {
	
	public int min;
    public int hour;

    private const float SPEED = 120;
    private float t;
    public float gt;
    private float lt;

    public Light sun;
    public Color col;
    public Text txt;
    public Text txtb;

    private float cr, cg, cb, ca;

    private Env env;


    private void Awake() {
       env = GameObject.Find("Env").GetComponent<Env>();
       min = 0;
       hour = 14;
    }

	void Update () 
    {
      // t gains 120 per second and resets past 60, so a game minute lasts about half a second and
      // a 1440-minute day about 12 real minutes.
      t += SPEED* Time.deltaTime;
      if(t > 60){
         t = 0;
         gt++;
         if(gt >= 1440) {
            gt = 0;
         }
        
         min++;
         if(min >= 60){
            min = 0;
            hour++;
            if(hour >= 24){
               hour = 0;
            }
         }
        // Each part is printed as two digits, e.g. hour 9 and min 5 give 09:05.
        txt.text = (hour / 10).ToString() + (hour % 10).ToString() + ":"+ (min / 10).ToString() + (min % 10).ToString();
        txtb.text = txt.text;
      }

      // lt is 0 at midnight and 2160 at noon (gt 720); e.g. 14:00 gives (720-120)*3 = 1800.
      lt = (720 - Math.Abs(gt - 720))*3f;
      // In rain the divisor rises from 256 to 450: at noon red is 363.6/256, clamped to 1, when
      // dry, and 0.81 in rain.
      if(env.on) {
          cr = (55 + lt / 7f) / 450f;
          cg = (55 + lt / 10f) / 450f;
          cb = (60 + lt / 12f) / 450f;
      }
      else {
          cr = (55 + lt / 7f) / 256;
          cg = (55 + lt / 10f) / 256;
          cb = (60 + lt / 12f) / 256;
      }
      if(cr > 1) {
         cr = 1;
      }
      else if(cr < 0) {
         cr = 0;
      }
      if(cg > 1) {
         cg = 1;
      }
      else if(cg < 0) {
         cg = 0;
      }
      if(cb > 1) {
         cb = 1;
      }
      else if(cb < 0) {
         cb = 0;
      }
      col = new Color(cr,cg,cb);
      cr = col.r * 256;
      cg = col.g * 256;
      cb = col.b * 256;
      sun.color = col;
      // From 0.17 at midnight up to 1.25 at noon.
      ca = 0.17f + lt/2000f;
      sun.intensity = ca;

      ca = 0.23f + lt/3000f;
        // At noon the ambient grey reaches 0.92 when dry and 0.64 in rain.
        if(env.on) {
            ca = 0.1f + lt / 4000f;
        }
        else {
            ca = 0.2f + lt / 3000f;
        }
      RenderSettings.ambientLight = new Color(ca,ca,ca);
   }
	
}
