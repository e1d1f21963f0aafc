using UnityEngine;

// breakdrone random
public class BreakDroneTimeLimitMission : MonoBehaviour {
	/// <summary>
	/// Spawns one drone at each marker "15", "30", "45" and "60", and succeeds once all are gone
	/// for 2 seconds. Fails on the time limit, a third break, or forceMissionFinish 3, checked in
	/// that order.
	/// </summary>
	bool onceSw; // initialize switch start as false
	int breakDroneCount; // breaked drone counter check
	Vector3 targetPos; // target teleport position
	float countTimer;
	float endDelay;
	float failedTimer;
	bool raceFailed;
	int popCounter;
	int[] popAddress;

	int myBreakCount;
	bool myBreakSw;

	/// <summary>
	/// Indexed by varMan.snglSelectClass, which must stay in 0..15. Class 8 keeps the limit; class
	/// 9 and up cut it to 90 percent.
	/// </summary>
	float[] levelValue={0.0f,1.35f,1.3f,1.25f,1.2f,1.15f,1.1f,1.05f,1.0f,0.9f,0.9f,0.9f,0.9f,0.9f,0.9f,0.9f};

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap=99; // set 99 lap In order to play infinity

		onceSw=false;
		breakDroneCount=0;
		countTimer=0.0f;
		endDelay=0.0f;
		failedTimer=0.0f;
		raceFailed=false;

		popCounter=0;
		// Markers are found by these numbers turned into strings, so scene objects must carry
		// those names.
		popAddress=new int[4]{15,30,45,60};

		config.noRespawn=true;

		myBreakCount=0;
		myBreakSw=true;

		varMan.snglTimeLimit*=levelValue[varMan.snglSelectClass];
	}
	
	// Update is called once per frame
	void Update () {
		// initialize and spawn all other drones
		if(!onceSw){
			// position refer
			foreach(int a in popAddress){
				// GameObject.Find returns null for a missing name, which throws here.
				targetPos=GameObject.Find(a.ToString()).gameObject.transform.position;
				targetPos=new Vector3(targetPos.x,25,targetPos.z);
				popDrone();
			}
			onceSw=true;
		}

		countTimer+=Time.deltaTime;
		if(countTimer>0.1f){
			breakDroneCount=popAddress.Length-GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer=0.0f;
		}
		// end point
		Debug.Log(breakDroneCount);
		// Once raceFailed is set, success can no longer trigger.
		if(breakDroneCount>=popAddress.Length && !raceFailed){
			endDelay+=Time.deltaTime;
			if(endDelay>=2){
				btlUImanage.nowLap=100; // stop game
			}
		}

		// Of the three failure branches, only this one leaves forceMissionFinish untouched in
		// playMode 3.
		if(varMan.snglTimeLimit<btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart){
			GetComponent<scManager>().failedUI.SetActive(true); // show FAILED
			failedTimer+=Time.deltaTime; // timer start
			raceFailed=true;
			if(failedTimer>=3.5f){ // wait 3.5 second and pull back to missionroom with mission-failed
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
            	varMan.alertStack[0]=0; // alert disbaled
				config.noRespawn=false;
				varMan.alertStack[0]=0;
				Application.LoadLevel(6);
			}
		}else if(myBreakCount>=3 && btlUImanage.raceStart){
			// because our driver not in first place in first count
			if(varMan.playMode==3){
				scManager.forceMissionFinish=3;
			}
			
			GetComponent<scManager>().failedUI.SetActive(true); // show FAILED
			failedTimer+=Time.deltaTime; // timer start
			raceFailed=true;
			if(failedTimer>=3.5f){ // wait 3.5 second and pull back to missionroom with mission-failed
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
            	varMan.alertStack[0]=0; // alert disbaled
				config.noRespawn=false;
				Application.LoadLevel(6);
			}
		}else if(scManager.forceMissionFinish==3){
			GetComponent<scManager>().failedUI.SetActive(true); // show FAILED
			failedTimer+=Time.deltaTime; // timer start
			raceFailed=true;
			if(failedTimer>=3.5f){ // wait 3.5 second and pull back to missionroom with mission-failed
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
            	varMan.alertStack[0]=0; // alert disbaled
				config.noRespawn=false;
				Application.LoadLevel(6);
			}
		}


		// One break per drop below 2, re-armed only once sHealth exceeds 1000.
		if(btlUImanage.sHealth<2.0f && myBreakSw && btlUImanage.raceStart){
			myBreakSw=false;
			myBreakCount++;
		}else if(btlUImanage.sHealth>1000.0f){
			myBreakSw=true;
		}
	}

	void popDrone() {
		string dPath=string.Empty;
		int dCase=0;
		// random select first
		dCase=Random.Range(1,4);
		switch(dCase){
		case 1: dPath="cpu/cpu06"; break; // b-ound
		case 2: dPath="cpu/cpu07"; break; // s-tepi
		case 3: dPath="cpu/cpu33"; break; // r-ox2
		}
		GameObject tempObj=Instantiate(Resources.Load(dPath),targetPos,Quaternion.identity) as GameObject;
		
		tempObj.GetComponent<basicCPU>().cpuType=2;

		if(PhotonNetwork.offlineMode){
			tempObj.name=Random.Range(5000,99999).ToString(); // random name
		}else{
			tempObj.name=(popCounter*1000+1000).ToString();
			popCounter++;
		}
	}
}
