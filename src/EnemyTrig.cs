/*
 * Sets the player's current target: an Animal or Hous collider entering the trigger becomes
 * PlayerController.TargetEnem, and an animal also has its StrelkaB object shown.
 */
using UnityEngine;

public class EnemyTrig : MonoBehaviour {
	
	void  Start (){
		plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
	}
	public bool enter;
	
	public void OnTriggerEnter (Collider other){
		if (other.CompareTag ("Animal") || other.CompareTag ("Hous")){
			plc.TargetEnem = other.gameObject; 
			if (other.CompareTag("Animal")){
				other.gameObject.GetComponent<BotController>().StrelkaB.SetActive(true);
			}
			enter = true;
		}
	}
	
	/// <summary>
	/// When any qualifying object leaves, enter and TargetEnem are cleared, whichever object that
	/// is.
	/// </summary>
	public void OnTriggerExit (Collider other){
		if (other.CompareTag ("Animal") || other.CompareTag ("Hous")){
			enter = false;
			plc.TargetEnem = null; 
			if (other.CompareTag("Animal")){
				other.gameObject.GetComponent<BotController>().StrelkaB.SetActive(false);
			}
		}
	}
		
	private PlayerController plc;	
	
	void  Update (){
		
	}
}
