/*
 * Runs a two-lap race scene that ends in failure under any of three conditions. On the first frame
 * it spawns four CPU machines in a row. After that, each frame fails the race if it has ended with
 * a nonzero rank, if the player's machine has broken twice, or if forceMissionFinish is 3. A
 * failure shows the failed UI, and after 3.5 seconds it resets shared race state, disconnects
 * Photon and loads scene 6. Breaks are counted from btlUImanage.sHealth, using a latch so that one
 * stretch of low health counts only once.
 */
using UnityEngine;

public class BreakCountRaceScene : MonoBehaviour {

	float failedTimer;
	Vector3 targetPos;
	bool onceSw;
	/// <summary>
	/// Counter used only for online spawn names: the four spawns are named 1000, 2000, 3000 and
	/// 4000.
	/// </summary>
	int popCounter;
	/// <summary>
	/// These values only set spacing: (value - 2) * 4 places the machines at x = 0, 4, 8 and 12.
	/// </summary>
	int[] popAddress = new int[] {2, 3, 4, 5};

	/// <summary>
	/// Number of counted breaks of the player's machine; two or more fails the race.
	/// </summary>
	int myBreakCount;
	/// <summary>
	/// Latch that is cleared when a break is counted and re-armed only after health recovers.
	/// </summary>
	bool myBreakSw;

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap = 2;
		onceSw = false;
		failedTimer = 0;

		popCounter = 0;
		scManager.syncArHealth = true;
		myBreakCount = 0;
		myBreakSw = true;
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
			// Set after the loop so spawning happens on exactly one frame.
			onceSw = true;
		}

		// Only the first matching branch runs each frame; failedTimer builds up over the frames a
		// condition keeps holding.
		if (btlUImanage.nowRank != 0 && btlUImanage.raceEnd == true && btlUImanage.raceStart) {
			if (varMan.playMode == 3) { scManager.forceMissionFinish = 3; }
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
				Application.LoadLevel (6);
			}
		} else if (myBreakCount >= 2 && btlUImanage.raceStart ) {
			if (varMan.playMode == 3) { scManager.forceMissionFinish = 3; }
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
				Application.LoadLevel (6);
			}
		} else if (scManager.forceMissionFinish == 3) {
			GetComponent<scManager> ().failedUI.SetActive (true);

			failedTimer += Time.deltaTime;

			if (failedTimer >= 3.5f) {
				btlUImanage.initilizeVariable ();
				PhotonNetwork.Disconnect ();
				varMan.alertStack [0] = 0;
				Application.LoadLevel (6);
			}
		}

		//自機が壊れたかチェック
		if (btlUImanage.sHealth < 2 && myBreakSw == true && btlUImanage.raceStart) {
			myBreakSw = false;

			myBreakCount += 1;
		} else if (btlUImanage.sHealth > 1000) { //きっと修復完了してる
			myBreakSw = true;
		}



	}

	/// <summary>
	/// pop drone
	/// </summary>
	void popDrone()
	{
		string prefabStr = string.Empty;
		int addressTmp = 0;

		// Integer Random.Range excludes the maximum, so the prefab is cpu02, cpu03 or cpu04.
		addressTmp = UnityEngine.Random.Range (2, 5);
		prefabStr = "cpu/cpu0" + addressTmp.ToString ();

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;

		if (PhotonNetwork.offlineMode == true) {			
			tmp.name = UnityEngine.Random.Range(5000,99999).ToString();
		} else {			
			tmp.name = ((popCounter * 1000) + 1000).ToString();
			popCounter++;
		}
	}
}
