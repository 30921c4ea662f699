/*
 * Turns the linked bot around on its first trigger contact and tracks whether the head is inside
 * any trigger.
 */
using UnityEngine;

public class BotHeadTrigger : MonoBehaviour {
    public  GameObject  bot;
    public  bool        inWall;

    public  float   t;

    private void Awake() {
        inWall = false;
    }

    private void ReverseBot() {
        // t becomes 1 after the first contact, so later contacts no longer rotate the bot.
        if(t == 0) {
           bot.transform.Rotate(0,180,0);
       }
    } 

   void OnTriggerEnter(Collider col) 
   {

       inWall = true;
       ReverseBot();
       t = 1;
    }

   void OnTriggerExit(Collider col) 
   {

       inWall = false;
    }

}
