/*
 * Runs a single-boss battle. Start scales the shared time limit by class and zeroes the boss
 * health. Update spawns the boss once, 0.5 s after raceStart, then polls the shared boss health to
 * detect its defeat and, 2 s later, sets the lap counter to 100. A time-out shows the failure UI,
 * then after 3.5 s resets shared state, disconnects and loads scene 6. Once raceFailed is set, the
 * win delay stops advancing.
 */
using UnityEngine;

public class BossOnlyControl : MonoBehaviour {
	bool  		onceSw;
	int 		breakDroneCount;
	Vector3 	targetPos;
	float 		countTimer;
	float 		endDelay;
	float 		failedTimer;
	bool 		raceFailed;
	string[] 	popAddress = new string[]{"01"};
	int 		popCounter;
	float 		popEnTimer;
	/// <summary>
	/// Time-limit multiplier indexed by varMan.snglSelectClass: class 1 gives 1.35x, class 8 gives
	/// 1.0x, classes 9 to 15 give 0.9x, and index 0 gives 0.
	/// </summary>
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
		popEnTimer = 0;
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
		btlUImanage.bossHealth = 0;
		varMan.bossMode = 1;
	}
	
	// Update is called once per frame
	void  Update (){
		if(!onceSw && btlUImanage.raceStart){
			popEnTimer += Time.deltaTime;
			if(popEnTimer>0.5f){
				popDrone();
				onceSw = true;

			}
		}
		
		countTimer += Time.deltaTime;
		if(countTimer>0.2f){
			// Polled every 0.2 s; the boss counts as broken only at -100 or below.
			if(btlUImanage.bossHealth<=-100){
				breakDroneCount = 1;
			}
			countTimer = 0;
		}
		Debug.Log(breakDroneCount+" # "+btlUImanage.bossHealth);
		if(breakDroneCount >= 1 && !raceFailed){
			endDelay += Time.deltaTime;
			if(endDelay>=2){
				// 100 is past the maxLap of 99 set in Start.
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
				Application.LoadLevel(6);
			}
		}
	}
	void  popDrone (){
		string targetCPU = string.Empty;
		GameObject myCPU = null;
		
		btlUImanage.bossHealth = 13000 * varMan.snglSelectClass + 120000;
		// This replaces the class-based value above, so the boss always starts with 60000 health
		// whatever the class.
		btlUImanage.bossHealth = 60000f;
		targetCPU = "cpu/bs02";
		myCPU = Instantiate(Resources.Load(targetCPU), new Vector3(0,8,0), Quaternion.identity) as GameObject;
	}
}
