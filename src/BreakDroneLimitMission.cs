using UnityEngine;

// sab mission!!!
public class BreakDroneLimitMission : MonoBehaviour {
	/// <summary>
	/// Spawns one drone at each marker "03" to "06". Succeeds once all are gone for 2 seconds.
	/// Fails after sHealth drops below 2 twice, or when forceMissionFinish is 3.
	/// </summary>
	bool onceSw; // initialize switch start as false
	int breakDroneCount; // breaked drone counter check
	Vector3 targetPos; // target teleport position
	float countTimer;
	float endDelay;
	float failedTimer;
	bool raceFailed;
	int popCounter;
	
	int myBreakCount;
	bool myBreakSw;

	string[] popAddress={"03","04","05","06"};
	/// <summary>
	/// Indexed by varMan.snglSelectClass, so that must stay in 0..15. Class 1 turns a 100 second
	/// limit into 135; index 0 zeroes it.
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

		// Set back to false only on the failure paths below.
		config.noRespawn=true;
		// Scales in place, so each run of Start multiplies the limit again.
		varMan.snglTimeLimit*=levelValue[varMan.snglSelectClass];

		myBreakCount=0;
		myBreakSw=true;
	}
	
	// Update is called once per frame
	void Update () {
		// initialize and spawn all other drones
		if(!onceSw){
			// position refer
			foreach(string a in popAddress){
				targetPos=GameObject.Find(a).gameObject.transform.position;
				targetPos=new Vector3(targetPos.x,25,targetPos.z);
				popDrone();
			}
			onceSw=true;
		}
		
		countTimer+=Time.deltaTime;
		if(countTimer>0.1f){
			// Recomputed only every 0.1 seconds. Goes negative when more than four objects carry
			// the Player tag.
			breakDroneCount=popAddress.Length-GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer=0.0f;
		}
		// end point
		Debug.Log(breakDroneCount);
		// The 4 must match popAddress.Length. endDelay is never reset, so the 2 seconds add up
		// over every frame this holds.
		if(breakDroneCount>=4 && !raceFailed){
			endDelay+=Time.deltaTime;
			if(endDelay>=2){
				btlUImanage.nowLap=100; // stop game
			}
		}
		
		if(myBreakCount>=2 && btlUImanage.raceStart){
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
		
		
		// Counts one break per drop below 2 and re-arms only above 1000, so health between the two
		// changes nothing.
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
		case 1: dPath="cpu/cpu19"; break; // b-ozz
		case 2: dPath="cpu/cpu11"; break; // wing
		case 3: dPath="cpu/cpu21"; break; // s-tealth
		}
		GameObject tempObj=Instantiate(Resources.Load(dPath),targetPos,Quaternion.identity) as GameObject;
		tempObj.transform.rotation=Quaternion.LookRotation(GameObject.Find("01").transform.position-tempObj.transform.position);
		basicCPU tempCPU=tempObj.GetComponent<basicCPU>();
		tempCPU.notRaceMode=true;
		tempCPU.cpuType=2;

		if(PhotonNetwork.offlineMode){
			tempObj.name=Random.Range(5000,99999).ToString(); // random name
		}else{
			// Online names follow spawn order: 1000, 2000, 3000, 4000.
			tempObj.name=(popCounter*1000+1000).ToString();
			popCounter++;
		}
	}
}
