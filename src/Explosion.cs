/*
 * Lets a house collapse after repeated bullet hits. The trigger callbacks count hits and show the
 * health bar while a playercat collider is inside. Once five hits land, Update sinks the house,
 * then adds a house count and 50 XP and destroys the object.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public GameObject House;
	public int count;
	public int houseHeatlth;
	public int DeathTime;
	public GameObject HelthBar;
	public float t;
	
	public GameObject White , Red;
	void Start()
	{
	    Red = HelthBar.GetComponent<HealthIndicator>().ind.gameObject;
		White = HelthBar.GetComponent<HealthIndicator>().indb.gameObject;
		Red.SetActive (false);
	    White.SetActive (false);
	}
	public void OnTriggerEnter (Collider other){
		// A hit counts only while t is 3 or less, and each counted hit resets t to DeathTime: with
		// DeathTime 5, a new hit counts only after at least 2 seconds.
		if (other.CompareTag ("Bullet") && t <= 3){
			count++;
			houseHeatlth--;
			
			t = DeathTime;
		}
		if (other.CompareTag("playercat")){
			Red.SetActive(true);
		    White.SetActive(true);
		}
	}
	
	public void OnTriggerExit (Collider other){
		if (other.CompareTag("playercat")){   
			Red.SetActive(false);
		    White.SetActive(false);
		}
	}
	
	void  Update (){
		t -= Time.deltaTime;
		// Once collapsing, this block runs every frame. The house sinks 0.02 per frame until t
		// reaches zero, then counterHouses rises once.
		if (count >= 5){
			House.transform.localPosition -= new Vector3(0, 0.02f,0); 
			// Integer Random.Range(-1, 2) yields -1, 0 or 1, so the tilt jitters.
			House.transform.eulerAngles = new Vector3(House.transform.eulerAngles.x + Random.Range(-1, 2), House.transform.eulerAngles.y, House.transform.eulerAngles.z);
			if (t <= 0){
				GameObject.Find("GameManager").GetComponent<PlayerController>().counterHouses++;
				GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.XP += 50;
				Destroy (gameObject);
			}
		}
	}
}
