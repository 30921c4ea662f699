/*
 * Pins this UI element to its parent's origin every frame, undoing any other offset.
 */
using UnityEngine;

public class CreateOnAwake : MonoBehaviour {

    void Update() {
       GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
    }
}
