/*
 * Spins the object 20 degrees about its local Y axis every physics step, with inverseSw reversing
 * the direction.
 */
using UnityEngine;

public class droneRotor : MonoBehaviour {

	public bool inverseSw;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (inverseSw)
		{
			gameObject.transform.Rotate(0, 20, 0);
		}
		else 
		{
			gameObject.transform.Rotate(0, -20, 0);
		}
	}
}
