/*
 * Sets up a timed run: maxLap 99, noRespawn on, and the shared single-player time limit scaled by
 * class. On the first Update it spawns a drone 25 units above each of four named markers. Every
 * 0.1 seconds it recounts Player-tagged objects. When that count is 0 and nothing has failed, it
 * sets nowLap to 100 after 2 seconds. Exceeding the time limit, sHealth dropping below 2 three
 * times, or forceMissionFinish 3 each show failedUI, then clear noRespawn, disconnect and load
 * scene 6 after 3.5 seconds.
 */
using UnityEngine;


public class TimedBreakDroneRace : MonoBehaviour
{
	bool onceSw;
	int breakDroneCount;
	Vector3 targetPos;
	float countTimer, endDelay, failedTimer;
	bool raceFailed;

	int popCounter;
	int myBreakCount;
	bool myBreakSw;

	/// <summary>
	/// Time-limit multipliers indexed by varMan.snglSelectClass from 0 to 15: index 0 is 0, class 1
	/// gets 1.35, and classes 9 and up get 0.9.
	/// </summary>
	float[] levelValue = {
		0f, 
		1.35f, 1.3f, 1.25f, 1.2f, 1.15f, 
		1.1f,  1.05f, 1f, 0.9f, 0.9f,
		0.9f,  0.9f, 0.9f, 0.9f, 0.9f
	};
	
	string[] popAddress = {
		"08",
		"16",
		"24",
		"32",
	};
	
	void Start()
	{
		btlUImanage.maxLap = 99;
		onceSw = false;
		breakDroneCount = 0;
		countTimer = 0.0f; endDelay = 0.0f;
		failedTimer = 0.0f;
		raceFailed = false;
		popCounter = 0;
		config.noRespawn = true;

		myBreakCount = 0;
		myBreakSw = true;

		// Multiplies the shared static limit in place; for example, 100 seconds at class 1 becomes
		// 135. A class outside 0 to 15 throws IndexOutOfRangeException.
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}
	
	
	void Update()
	{
		if (!onceSw) {
			
			foreach (string popStr in popAddress) {
				
				targetPos = GameObject.Find(popStr).gameObject.transform.position;
				targetPos = new Vector3(targetPos.x, 25 ,targetPos.z);
				popDrone();
			}
			
			onceSw = true;	
		}

		countTimer += Time.deltaTime;
		
		if (countTimer > 0.1f) {
			
			// Four markers minus the Player-tagged objects still present; for example, one left
			// gives 3.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer = 0f;
		}
		
		Debug.Log(breakDroneCount);
		
		
		// endDelay keeps accumulating here, so from 2 seconds on nowLap is set again every frame.
		if (breakDroneCount >= 4 && !raceFailed) {
			
			endDelay += Time.deltaTime;
			
			if (endDelay >= 2.0f) {
				
				// 100 is above the maxLap of 99 set in Start.
				btlUImanage.nowLap = 100;
			}
		}
		
		// The failure branches are exclusive and tried in this order, so the time limit wins. All
		// three share failedTimer and raceFailed, which block the success path.
		if (varMan.snglTimeLimit < btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart) {

			if ( varMan.playMode == 3 ) {}

			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;			
			
			if (failedTimer >= 3.5f) {
				
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				// noRespawn was turned on in Start, so it is cleared before the scene changes.
				config.noRespawn = false;
				Application.LoadLevel(6);

			}
		}

		else if (myBreakCount >= 3 && btlUImanage.raceStart) {
			
			if ( varMan.playMode == 3 ) { scManager.forceMissionFinish = 3; }

			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			
			if (failedTimer >= 3.5f) {

				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
				Application.LoadLevel(6);
				
			}
		}

		else if ( scManager.forceMissionFinish == 3 ) {

			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			
			if (failedTimer >= 3.5f) {
				
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
				Application.LoadLevel(6);

			}
		}


		// myBreakSw lets each drop of sHealth below 2 count once. It re-arms only when sHealth
		// rises above 1000, so staying low counts a single time.
		if (btlUImanage.sHealth < 2 && myBreakSw && btlUImanage.raceStart) {
			
			myBreakSw = false;
			myBreakCount ++;
		}
		else if (btlUImanage.sHealth > 1000) {
			
			myBreakSw = true;
		}

		if (btlUImanage.raceEnd) {}
	}


	void popDrone()
	{
		string popStr = string.Empty;
		int randCpu = 0;
		
		// Random.Range(5, 8) gives 5 to 7, so the path is cpu05, cpu06 or cpu07.
		randCpu =  Random.Range(5, 8);
		
		popStr = "cpu/cpu0" + randCpu.ToString();
		
		GameObject enterTur = Instantiate(Resources.Load(popStr), targetPos, Quaternion.identity) as GameObject;
		
		// The prefab must carry basicCPU; GetComponent returns null otherwise and this assignment
		// throws.
		enterTur.GetComponent<basicCPU>().cpuType = 2;
		
		if (PhotonNetwork.offlineMode) {
			enterTur.name = Random.Range(5000, 99999).ToString();
		} else {
			enterTur.name = (popCounter*1000+1000).ToString();
			popCounter ++;
		}
	}
}
