/*
 * Runs a three-lap tutorial race with two cpu01 machines placed at x = 0 and 4. When
 * tutorialFlag[0] is "0", the machines spawn frozen: kinematic, with their AI script disabled,
 * health 5000 and no attacks. On lap 2 the player is stopped, a message is shown and every
 * "Player"-tagged machine's AI and physics are switched on. On lap 3 those same machines are
 * allowed to attack. The failed UI appears once the race has ended after starting with a nonzero
 * rank or with forceMissionFinish at 2. After 3.5 seconds the scene resets state and loads scene
 * 6.
 */
using UnityEngine;

public class TutorialRaceScene : MonoBehaviour {

	/// <summary>
	/// Step latch: starts true, is cleared by the lap-2 step and is set again by the lap-3 step, so
	/// each step fires once and always in that order.
	/// </summary>
	bool turoOnceSw;
	float failedTimer;
	Vector3 targetPos;

	bool onceSw;
	int popCounter;
	/// <summary>
	/// Holds the machines found at lap 2 so that lap 3 enables attacks on exactly the same ones.
	/// </summary>
	GameObject[] callMachineObj = new GameObject[2];
	int[] popAddress = new int[] {2, 3};

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap = 3;
		onceSw = false;
		failedTimer = 0;
		turoOnceSw = true;

		popCounter = 0;

		scManager.syncArHealth = true;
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

		// The outer check allows a forced finish of 2 to count, but failure still needs raceEnd
		// and raceStart.
		if (btlUImanage.nowRank != 0 || scManager.forceMissionFinish == 2) {
			if (btlUImanage.raceEnd == true && btlUImanage.raceStart) {
				if (varMan.playMode == 3) { scManager.forceMissionFinish = 2; }
				GetComponent<scManager> ().failedUI.SetActive (true);
	
				failedTimer += Time.deltaTime;

				if (failedTimer >= 3.5f) {
					btlUImanage.initilizeVariable ();
					PhotonNetwork.Disconnect ();
					varMan.alertStack [0] = 0;
					Application.LoadLevel (6);
				}
			}
		}

		//チュートリアル敵召還・攻撃演出
		if (varMan.tutorialFlag[0] == "0") {
			if (btlUImanage.nowLap == 2 && turoOnceSw == true) {
				showMessage.tmpSw = true;
				showMessage.tmpNum = 1;
				config.moveStop = true;
				turoOnceSw = false;

				// Zeroes the player's velocity as well as setting moveStop, so the player does not
				// keep sliding during the message.
				GameObject.FindGameObjectWithTag ("myPlayer").GetComponent<Rigidbody> ().velocity = Vector3.zero;

				// Replaces the two-slot array with whatever the search returns; the lap-3 branch
				// depends on this having run first.
				callMachineObj = GameObject.FindGameObjectsWithTag ("Player");
				foreach (GameObject loopObj in callMachineObj) {
					basicCPU scrpt = loopObj.GetComponent<basicCPU> ();
					scrpt.enabled = true;
					loopObj.GetComponent<Rigidbody> ().isKinematic = false;
				}
			} else if (btlUImanage.nowLap == 3 && turoOnceSw == false) {
				showMessage.tmpSw = true;
				showMessage.tmpNum = 2;
				config.moveStop = true;
				turoOnceSw = true;

				GameObject.FindGameObjectWithTag ("myPlayer").GetComponent<Rigidbody> ().velocity = Vector3.zero;

				foreach (GameObject loopObj in callMachineObj) {
					basicCPU scrpt = loopObj.GetComponent<basicCPU> ();
					scrpt.cpuEnabledAtk = true;
				}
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
		prefabStr = "cpu/cpu01";

		GameObject tmp = Instantiate (Resources.Load (prefabStr), targetPos, Quaternion.identity) as GameObject;

		if (PhotonNetwork.offlineMode == true) {			
			tmp.name = UnityEngine.Random.Range(5000,99999).ToString();
		} else {			
			tmp.name = ((popCounter * 1000) + 1000).ToString();
			popCounter++;
		}

		//チュートリアル固定用
		if (varMan.tutorialFlag[0] == "0") {
			// Frozen until the lap-2 step turns physics and the AI script back on.
			tmp.GetComponent<Rigidbody> ().isKinematic = true;
			var cpu = tmp.GetComponent<basicCPU> ();
			cpu.health = 5000f;
			cpu.cpuEnabledAtk = false;
			cpu.enabled = false;
		}
	}
}
