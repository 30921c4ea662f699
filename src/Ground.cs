using UnityEngine;

/// <summary>
/// Switches the player to ground mode as a non-bullet collider enters, and to bird mode once it
/// has left them all.
/// </summary>
public class Ground : MonoBehaviour {
	public PlayerController plc;
	public bool IsGround;
	public float count;
	private int touching;

	void  Update (){
		count -= Time.deltaTime;
		if (count < 0){
			count = 0;
		}
	}
		
	
	public void OnTriggerEnter (Collider col){
		if (!col.CompareTag("Bullet")){
			touching++;
			// The 1.5 second window only starts once the previous one has run out, so re-entering
			// does not extend it. Update clamps count at 0 so that this equality test can match.
			if (count == 0){
				count = 1.5f; 
			}
			IsGround = true;
			plc.animalType = PlayerController.AnimalType.GROUNDANIMAL;
		}
	}
	
	public void OnTriggerExit (Collider col){
		if (!col.CompareTag("Bullet") && --touching == 0){
			IsGround = false;
			plc.animalType = PlayerController.AnimalType.BIRD;
		}
	}
}
