/*
 * Remembers the last rankTrigger collider touched on scene 3, for the player or for a CPU racer.
 */
using UnityEngine;

public class triggerReturn : MonoBehaviour {

	public GameObject currentTouchTrigger; 
	public bool playerSw;

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "rankTrigger" && Application.loadedLevel == 3) {

			if (playerSw)
			{
				currentTouchTrigger = col.gameObject;
			}
			else 
			{
				// CPU racers only accept triggers whose names parse as whole numbers.
				float checkpointNumber = float.Parse(col.gameObject.name, System.Globalization.CultureInfo.InvariantCulture);
				if (Mathf.Floor(checkpointNumber) == checkpointNumber)
				{
					currentTouchTrigger = col.gameObject;
				}
			}
		}
	}
}
