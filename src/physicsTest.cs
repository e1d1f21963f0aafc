/*
 * Turns a rigidbody around the world up axis while the left or right arrow is held and logs its
 * angular speed.
 */
using UnityEngine;

// 空中戦での旋回の感触を試すためのスクリプト

public class physicsTest : MonoBehaviour {

	/// <summary>
	/// Torque applied is half of this value per physics step.
	/// </summary>
	public float baseCoe;

	// 0:straight / 1:left / 2:right
	private int currentMode;

	void Start () {
		currentMode = 0;
	}
	
	/// <summary>
	/// Input is read in Update and stored for FixedUpdate; Left wins when both arrows are held.
	/// </summary>
	void Update () {
		if(Input.GetKey(KeyCode.LeftArrow)){
			currentMode = 1;
		}else if(Input.GetKey(KeyCode.RightArrow)){
			currentMode = 2;
		}else{
			currentMode = 0;
		}
	}

	/// <summary>
	/// Left gives positive torque about world up and right negative; with no key, no torque is
	/// added.
	/// </summary>
	void FixedUpdate () {
		if(currentMode == 1){
			GetComponent<Rigidbody>().AddTorque(Vector3.up * 0.5f * baseCoe);
		}else if(currentMode == 2){
			GetComponent<Rigidbody>().AddTorque(Vector3.up * -0.5f * baseCoe);
		}
		// Logs every physics step, whether or not a key is held.
		Debug.Log(this.gameObject.name + " is " + GetComponent<Rigidbody>().angularVelocity.magnitude);
	
	}

}
