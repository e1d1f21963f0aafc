/*
 * Runs an elimination mission against two CPU drones. On the first frame it spawns one drone at
 * each object named in popAddress. Every 0.1 s it works out how many are gone from the count of
 * Player-tagged objects, and 2 s after both are gone it sets the lap counter to 100. The player
 * fails on time-out, on the first break of their own, or when scManager.forceMissionFinish is 3.
 * Each failure path shows the failure UI, then after 3.5 s resets shared state, disconnects,
 * clears noRespawn and loads scene 6.
 */
using UnityEngine;

public class TwoSpawnRaceControl : MonoBehaviour {
	bool  		onceSw;
	int 		breakDroneCount;
	Vector3 	targetPos;
	float 		countTimer;
	float 		endDelay;
	float 		failedTimer;
	bool 		raceFailed;
	string[] 	popAddress = new string[]{"03","04"};
	int 		popCounter;
	/// <summary>
	/// Counts how often the player's health has dropped below 2; myBreakSw keeps one drop from
	/// being counted twice.
	/// </summary>
	int			myBreakCount;
	bool		myBreakSw;
	float[]		levelValue = new float[]{0,1.35f,1.30f,1.25f,1.20f,1.15f,1.10f,1.05f,1f,0.90f,0.90f,0.90f,0.90f,0.90f,0.90f,0.90f};
	
	// Use this for initialization
	void  Start (){
		btlUImanage.maxLap = 99;
		onceSw = false;
		breakDroneCount = 0;
		countTimer = 0;
		endDelay = 0;
		failedTimer = 0f;
		raceFailed = false;
		popCounter = 0;
		// Set for this mission and cleared only just before a failure path leaves the scene.
		config.noRespawn = true;
		myBreakCount = 0;
		myBreakSw = true;
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}
	
	// Update is called once per frame
	void  Update (){
		if(!onceSw){
			foreach(string iter in popAddress){
				// Spawning runs on the first frame, before raceStart, so both names must match
				// objects in the scene.
				targetPos = GameObject.Find(iter).gameObject.transform.position;
				targetPos = new Vector3(targetPos.x,25,targetPos.z);
				popDrone();
			}
			onceSw = true;
		}
		
		countTimer += Time.deltaTime;
		if(countTimer>0.1f){
			// With two spawned and one Player-tagged object left, this gives 1.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer = 0;
		}
		Debug.Log(breakDroneCount);
		if(breakDroneCount >= 2 && !raceFailed){
			endDelay += Time.deltaTime;
			if(endDelay>=2){
				btlUImanage.nowLap = 100;
			}
		}
		
		
		
		
		if(varMan.snglTimeLimit<btlUImanage.runTime &&!btlUImanage.raceEnd && btlUImanage.raceStart ){
			//mission failed (time out)
			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer>=3.5f){
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
				Application.LoadLevel(6);
			}
		}else if( myBreakCount >= 1 && btlUImanage.raceStart){
			//mission failed (player break)
			if(varMan.playMode==3){
				// In playMode 3, this failure is also reported through the shared finish code.
				scManager.forceMissionFinish = 3;
			}
			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer>=3.5f){
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
				Application.LoadLevel(6);
			}
		}else if( scManager.forceMissionFinish == 3){
			//mission failed (player break)
			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer>=3.5f){
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
				Application.LoadLevel(6);
			}
		}
		
		// A break counts on the frame health falls below 2. The switch re-arms only after health
		// climbs above 1000.
		if(btlUImanage.sHealth<2 && myBreakSw && btlUImanage.raceStart){
			myBreakSw = false;
			myBreakCount++;
		}else if(btlUImanage.sHealth>1000){
			myBreakSw = true;
		}
	}
	void  popDrone (){
		string targetCPU = string.Empty;
		int pattern = 0;
		
		// The upper bound is excluded, so pattern is 1, 2 or 3.
		pattern = Random.Range(1,4);
		if(pattern == 1){
			targetCPU = "cpu/cpu23";
		}else if(pattern == 2){
			targetCPU = "cpu/cpu24";
		}else if(pattern == 3){
			targetCPU = "cpu/cpu38";
		}
		
		GameObject myCPU = Instantiate(Resources.Load(targetCPU), targetPos, Quaternion.identity) as GameObject;
		basicCPU MybasicCPU = myCPU.GetComponent<basicCPU>();
		MybasicCPU.notRaceMode = true;
		MybasicCPU.cpuType = 2;
		if(PhotonNetwork.offlineMode){
			myCPU.name = Random.Range(5000,99999).ToString();
		}else{
			// Online names are 1000 and 2000 in spawn order; offline names are random values from
			// 5000 to 99998.
			myCPU.name = (popCounter*1000+1000).ToString();
			popCounter++;
		}
		
		
	}
}
