/*
 * Switches the trail on at startup only when effectQuality is 2 or higher.
 */
using UnityEngine;

public class graphicQualityTrailChanger : MonoBehaviour {

	public TrailRenderer myTrail;
	// Use this for initialization
	void Start () {
		if (config.effectQuality >= 2)
		{
			myTrail.enabled = true;
		}
	}
	

}
