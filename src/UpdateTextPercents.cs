/*
 * On each enable, writes PlayerController's healthMax and energyMax with a percent sign into the
 * texts found by the names TextHealthPercent and TextEnergyPercent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextPercents : MonoBehaviour {

	void OnEnable(){
			GameObject.Find("TextHealthPercent").GetComponent<Text>().text = GameObject.Find("GameManager").GetComponent<PlayerController>().healthMax.ToString() + "%";
			GameObject.Find("TextEnergyPercent").GetComponent<Text>().text = GameObject.Find("GameManager").GetComponent<PlayerController>().energyMax.ToString() + "%";
	}
}
