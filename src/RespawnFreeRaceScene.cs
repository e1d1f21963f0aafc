/*
 * Runs a timed elimination scene in which respawning is switched off. Start scales the shared time
 * limit by the selected class. On the first frame, one CPU machine is spawned above each of four
 * named scene objects. Every 0.1 seconds it counts how many "Player"-tagged objects are left. Once
 * all four are gone and the race has not failed, it waits two seconds and then sets nowLap to 100,
 * past the maxLap of 99. If runTime goes past the limit first, the failed UI is shown, and after
 * 3.5 seconds the scene resets state, turns respawning back on and loads scene 6.
 */
using UnityEngine;

public class RespawnFreeRaceScene : MonoBehaviour {

	bool onceSw;
	int breakDroneCount;
	Vector3 targetPos;
	float countTimer;
	float endDelay;
	float failedTimer;
	bool raceFailed;

	int popCounter;

	string[] popAddress = new string[] {"08", "16", "24", "32"};

	/// <summary>
	/// Time-limit multipliers indexed by varMan.snglSelectClass, which must be 0 to 15; index 0
	/// multiplies the limit to zero.
	/// </summary>
	float[] levelValue = new float[] {0, 1.35f,1.30f, 1.25f, 1.20f, 1.15f, 1.10f, 1.05f, 1.00f, 0.90f, 0.9f, 0.9f, 0.9f, 0.9f, 0.9f, 0.9f};

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap = 99;
		onceSw = false;
		breakDroneCount = 0;
		countTimer = 0;
		endDelay = 0;
		failedTimer = 0;
		raceFailed = false;

		popCounter = 0;

		config.noRespawn = true;

		// Example: class 1 with a limit of 100 gives 100 * 1.35 = 135.
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}

	// Update is called once per frame
	void Update () {

		//pop drone once
		if (onceSw == false) {
			foreach (string loopAddress in popAddress) {
				// Find must locate an object with each name; otherwise the position access throws.
				targetPos = GameObject.Find (loopAddress).gameObject.transform.position;
				targetPos = new Vector3 (targetPos.x, 25, targetPos.z);
				popDrone ();
			}
			onceSw = true;
		}

		countTimer += Time.deltaTime;
		if (countTimer > 0.1f) {
			// Example: with one machine left, 4 - 1 = 3 destroyed. The count is only refreshed
			// every 0.1 seconds, so it can lag by up to that long.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag ("Player").Length;
			countTimer = 0;
		}
		Debug.Log(breakDroneCount);

		// raceFailed stops a late clear from winning after the time limit has already run out.
		if (breakDroneCount >= 4 && raceFailed == false) {
			endDelay += Time.deltaTime;
				if (endDelay >= 2f) { 
					btlUImanage.nowLap = 100;
				}
		}

		//タイム切れ
		if (varMan.snglTimeLimit < btlUImanage.runTime && btlUImanage.raceEnd == false && btlUImanage.raceStart) {
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;
			// This stays true even after failedTimer runs, which blocks the clear branch above for
			// the rest of the scene.
			raceFailed = true;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
				config.noRespawn = false;
				Application.LoadLevel (6);
			}
		}

	}

	/// <summary>
	/// pop drone
	/// </summary>
	void popDrone()
	{
		string prefabStr = string.Empty;
		int addressTmp = 0;

		// With the maximum excluded, this range only yields 3, so the prefab is cpu03.
		addressTmp = UnityEngine.Random.Range (3, 4);
		prefabStr = "cpu/cpu0" + addressTmp.ToString ();

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;
		tmp.GetComponent<basicCPU> ().cpuType = 2;
		if (PhotonNetwork.offlineMode == true) {			
			tmp.name = UnityEngine.Random.Range(5000,99999).ToString();
		} else {			
			tmp.name = ((popCounter * 1000) + 1000).ToString();
			popCounter++;
		}
	}
}
