/*
 * Switches global fog and skybox between above-water and underwater settings as this object's y
 * crosses waterHeight. The underWater flag applies each set of settings once per crossing instead
 * of every frame. With underWater false at start, nothing changes until the object first goes
 * below waterHeight.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour {
	
	public bool underWater;
	public float waterHeight;
	
	public Material sky;
	public Color skyFogColor;
	public float skyFogEndDist;
	public float skyFogDensity;
	
	public Material noSky;
	public Color noSkyFogColor;
	public float noSkyFogEndDist;
	public float noSkyFogDensity;
	
	void Update() {
		// A height exactly at waterHeight counts as above water.
		if (transform.position.y < waterHeight) {
			if (!underWater) {
				underWater = true;
				RenderSettings.fogColor = noSkyFogColor;
				RenderSettings.fogEndDistance = noSkyFogEndDist;
				RenderSettings.fogDensity = noSkyFogDensity;
				RenderSettings.skybox = noSky;
			}
		}
		else 
			if (underWater) {
				underWater = false;
				RenderSettings.fogColor = skyFogColor;
				RenderSettings.fogEndDistance = skyFogEndDist;
				RenderSettings.fogDensity = skyFogDensity;
				RenderSettings.skybox = sky;
			}
	}
	
}
