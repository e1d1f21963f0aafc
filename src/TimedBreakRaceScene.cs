/*
 * Runs a timed drone-breaking scene with eight drones, one placed at the height of 3 above each of
 * eight named scene objects. Start scales the shared time limit by the selected class. Every 0.1
 * seconds the destroyed count is set to eight minus the number of "drone"-tagged objects left.
 * When all eight are gone and the race has not failed, it waits two seconds and sets nowLap to
 * 100, past the maxLap of 99. Running out of time shows the failed UI and, after 3.5 seconds,
 * leaves for scene 6.
 */
using UnityEngine;

public class TimedBreakRaceScene : MonoBehaviour {

	bool onceSw;
	int breakDroneCount;
	Vector3 targetPos;
	float countTimer;
	float endDelay;
	float failedTimer;
	bool raceFailed;

	string[] popAddress = new string[] {"04", "08", "12", "16", "20", "28", "32", "36"};

	/// <summary>
	/// Index 0 multiplies the limit to zero; class 8 keeps it unchanged, and classes 9 to 15 cut it
	/// to 90 percent.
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

		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}

	// Update is called once per frame
	void Update () {

		//pop drone once
		if (onceSw == false) {
			foreach (string loopAddress in popAddress) {
				// Each named object must exist, or the position access throws.
				targetPos = GameObject.Find (loopAddress).gameObject.transform.position;
				targetPos = new Vector3 (targetPos.x, 3, targetPos.z);
				popDrone ();
			}
			onceSw = true;
		}

		countTimer += Time.deltaTime;
		if (countTimer > 0.1f) {
			// Example: with 5 drones left, 8 - 5 = 3 broken.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag ("drone").Length;
			countTimer = 0;
		}
		Debug.Log(breakDroneCount);

		if (breakDroneCount >= 8 && raceFailed == false) {
			endDelay += Time.deltaTime;
				if (endDelay >= 2f) { 
					btlUImanage.nowLap = 100;
				}
		}

		//タイム切れ
		if (varMan.snglTimeLimit < btlUImanage.runTime && btlUImanage.raceEnd == false && btlUImanage.raceStart) {
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;
			// Set before the timer finishes, so the clear branch can no longer run once time is
			// up.
			raceFailed = true;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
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

		// With the maximum excluded, this only yields 2, so every drone is drone02.
		addressTmp = UnityEngine.Random.Range (2, 3);
		prefabStr = "cpu/drone0" + addressTmp.ToString ();

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;
		tmp.name = UnityEngine.Random.Range(5000,99999).ToString();
	}
}
