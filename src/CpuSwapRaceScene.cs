/*
 * Runs a three-lap race with three CPU machines placed at x = 0, 4 and 8, each spawned with
 * attacks disabled. Start sets config.wpLock to 3. Once the race has ended with a nonzero rank,
 * the failed UI is shown. After 3.5 seconds the scene resets race state, clears wpLock to 0,
 * disconnects Photon and loads scene 6.
 */
using UnityEngine;

public class CpuSwapRaceScene : MonoBehaviour {

	float failedTimer;
	Vector3 targetPos;
	bool onceSw;
	int popCounter;
	int[] popAddress = new int[] {2, 3, 4};

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap = 3;
		onceSw = false;
		failedTimer = 0;
		// Stays at 3 for the whole scene and is cleared only on the failure path below.
		config.wpLock = 3;

		popCounter = 0;
	}

	// Update is called once per frame
	void Update () {

		//pop drone once
		if (onceSw == false) {
			targetPos = new Vector3 (0, 2.5f, 0);
			foreach (int loopAddress in popAddress) {
				targetPos.x = (loopAddress - 2) * 4f;
				popDrone ();
			}
			onceSw = true;
		}

		// Needs raceStart as well as raceEnd and a nonzero rank.
		if (btlUImanage.nowRank != 0 && btlUImanage.raceEnd == true && btlUImanage.raceStart) {
			if (varMan.playMode == 3) { scManager.forceMissionFinish = 2; }
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
				config.wpLock = 0;
				varMan.alertStack[0] = 0;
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

		addressTmp = UnityEngine.Random.Range (1, 2);
		prefabStr = "cpu/cpu04";

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;
		// Every machine spawned here is left unable to attack.
		tmp.GetComponent<basicCPU> ().cpuEnabledAtk = false;

		// Offline spawns get a random name from 5000 to 99998; online spawns get 1000, 2000, 3000
		// in order.
		if (PhotonNetwork.offlineMode == true) {			
			tmp.name = UnityEngine.Random.Range(5000,99999).ToString();
		} else {			
			tmp.name = ((popCounter * 1000) + 1000).ToString();
			popCounter++;
		}
	}
}
