/*
 * Spawns enemies for testing: drones for test types 1 to 3 and CPU machines for types 4 to 6.
 * Roughly every 0.4 seconds it picks a random name from 1 to 149, zero-padded to two digits, and
 * moves the spawn point 3 units above the object with that name if one exists. Every 3 seconds it
 * spawns one enemy of the current type, as long as fewer than 4 objects with the matching tag
 * exist. Changing testType destroys all "drone" and "Player" objects.
 */
using System;
using UnityEngine;

/// <summary>
/// テスト用：testTypeに応じてドローン(1〜3)またはCPU機体(4〜6)を一定間隔で出現させる
/// </summary>
public class sc00testPlay : MonoBehaviour
{

	float popRate;
	float popTimer;
	int maxPop;
	Vector3 targetPos;
	float calcTimer;
	/// <summary>
	/// Public, but Start sets it to 1, so any value set before Start is replaced.
	/// </summary>
	public int testType;
	/// <summary>
	/// The last value seen, compared each frame to spot a change in testType.
	/// </summary>
	int testTypeTmp;
	// Use this for initialization
	void Start()
	{
		popTimer = 0;
		popRate = 3;
		maxPop = 4;
		targetPos = Vector3.zero;
		calcTimer = 0;
		testType = 1;
		testTypeTmp = testType;
	}

	// Update is called once per frame
	void Update()
	{
		if (calcTimer > 0.4f) {
			calcTimer = 0;
			// Gives 1 to 149; 7 becomes "07", while 120 stays "120".
			int tmp = UnityEngine.Random.Range (1, 150);
			string addStr;
			if (tmp < 10) {
				addStr = "0" + tmp.ToString ();
			} else {
				addStr = tmp.ToString ();
			}
			// When no object has the picked name, the previous spawn point is kept.
			if (GameObject.Find (addStr) != null) {
				targetPos = GameObject.Find (addStr).gameObject.transform.position;
				targetPos = new Vector3 (targetPos.x, 3, targetPos.z);
			}
		}
		calcTimer += Time.deltaTime;

		if (testType < 4) {
			// popTimer is reset only when a spawn happens, so at the cap the timer keeps running
			// and the next spawn fires as soon as the count drops.
			if (GameObject.FindGameObjectsWithTag ("drone").Length < maxPop && popTimer >= popRate) {
				popTimer = 0;
				// Type 0 resets the timer but never spawns.
				if (testType != 0) {
					popDrone ();
				}
			}
		} else {
			if (GameObject.FindGameObjectsWithTag ("Player").Length < maxPop && popTimer >= popRate) {
				popTimer = 0;
				if (testType != 0) {
					popMachine ();
				}
			}
		}

		popTimer += Time.deltaTime;

		if (testType != testTypeTmp) {
			testTypeTmp = testType;
			resetDrone();
		}

	}

	/// <summary>
	/// pop drone
	/// </summary>
	void popDrone()
	{
		string prefabStr = string.Empty;
		int addressTmp = 0;
		if (testType == 1) {
			prefabStr = "cpu/drone01";
		} else if (testType == 2) {
			// Gives 2 to 7, so the prefab is drone02 to drone07; type 3 adds "b", for example
			// drone05b.
			addressTmp = UnityEngine.Random.Range (2, 8);
			prefabStr = "cpu/drone0" + addressTmp.ToString ();
		} else if (testType == 3) {
			addressTmp = UnityEngine.Random.Range (2, 8);
			prefabStr = "cpu/drone0" + addressTmp.ToString () + "b";
		}

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;

	}

	/// <summary>
	/// pop machine
	/// </summary>
	void popMachine()
	{
		string prefabStr = string.Empty;
		int addressTmp = 0;
		if (testType == 4) {
			prefabStr = "cpu/cpu01";
		} else if (testType == 5) {
			prefabStr = "cpu/cpu02";
		} else if (testType == 6) {
			prefabStr = "cpu/cpu07";
		}

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;
		tmp.name = UnityEngine.Random.Range (5000, 99999).ToString ();
	}

	/// <summary>
	/// Reset
	/// </summary>
	void resetDrone()
	{
		GameObject[] droneObjArray = GameObject.FindGameObjectsWithTag ("drone");
		foreach (GameObject droneObj in droneObjArray) {
			// Destroy is deferred to the end of the frame, so these objects still show up in
			// searches made later in the same frame.
			UnityEngine.Object.Destroy (droneObj);
		}

		GameObject[] machineObjArray = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject machineObj in machineObjArray) {
			UnityEngine.Object.Destroy (machineObj);
		}

	}

}
