/*
 * Radar that rolls its UI with the player's yaw and places blip gr[i] at animal i's x/z offset
 * from the player. Each frame every blip is first made transparent, then each live animal in range
 * turns its blip red. Because animal i pairs with blip i, gr must be at least as long as
 * plc.animals.
 */
using UnityEngine;
using UnityEngine.UI;


public class Radar : MonoBehaviour {
	
	private Transform pltr;
	private PlayerController plc;
	public GameObject[] gr;
	private const float MAXR = 150f;
	private Color calpha;
	private float x, y;
	private float a;
	
	void Awake() {
		calpha = new Color(1f,1f,1f,0f);
		pltr = GameObject.Find("Player").transform;
		plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
	}
	
	void Update() {
		a = pltr.transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(0f,0f,a);
		
		for (int i=0;i<gr.Length;i++)
			gr[i].GetComponent<Image>().color = calpha;
		for (int i=0;i<plc.animals.Length;i++)
			if (plc.animals[i] != null)
				if (i < plc.animals.Length) {
					Vector3 d = plc.animals[i].transform.position - pltr.position;
					// 4950 is a squared distance, about 70.4 units from the player.
					if (d.sqrMagnitude < 4950f) 
						if (plc.animals[i].GetComponent<BotController>() != null) {
							if (plc.animals[i].GetComponent<BotController>().botType == 1)
								gr[i].GetComponent<Image>().color = Color.red;
							else 
								gr[i].GetComponent<Image>().color = Color.red;
						} else gr[i].GetComponent<Image>().color = Color.red;
					else gr[i].GetComponent<Image>().color = calpha;
					
					a = pltr.rotation.eulerAngles.y;
					// The world x/z offset becomes local x/y without scaling. The parent's
					// rotation by the player's yaw turns the map.
					gr[i].transform.localPosition = new Vector3(d.x, d.z, 0f);
				}
				
	}
	
}
