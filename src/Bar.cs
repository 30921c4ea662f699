using UnityEngine;

/// <summary>
/// A stat bar: pcur within 0 to pmax, shown by scaling ind along x.
/// </summary>
public class Bar : MonoBehaviour {
	public int pcur;
	public int pmax;
	public Transform ind;
	
	public void SetMax(int m) {
		pmax = m;
	}
	
	public void SetCurrent(int c) {
		pcur = Mathf.Clamp(c, 0, pmax);
		ind.localScale = new Vector3(pcur / (float)pmax, 1, 1);
	}
}
