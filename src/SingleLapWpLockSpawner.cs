using UnityEngine;

// defender random
public class SingleLapWpLockSpawner : MonoBehaviour {
	float failedTimer; // failed timer start at 0
	Vector3 targetPos; // target teleport position
	bool onceSw; // initialize switch start as false
	int popCounter;
	int[] popAddress;

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap=1; // set maximum lap to 1
		
		onceSw=false;
		failedTimer=0.0f;

		config.wpLock=3;

		popCounter=0;
		popAddress=new int[4]{2,3,4,5};

	}
	
	// Update is called once per frame
	void Update () {
		// initialize and spawn all other drones
		if(!onceSw){
			targetPos=new Vector3(0.0f,2.5f,0.0f); // add Y for safety landing
			foreach(int a in popAddress){
				targetPos.x=(a-2)*4.0f;
				popDrone();
			}
			onceSw=true;
		}
		if(btlUImanage.nowRank!=0 && btlUImanage.raceEnd && btlUImanage.raceStart){
			// because our driver not in first place in first count
			if(varMan.playMode==3){
				scManager.forceMissionFinish=2;
			}

			GetComponent<scManager>().failedUI.SetActive(true); // show FAILED
			failedTimer+=Time.deltaTime; // timer start
			if(failedTimer>=3.5f){ // wait 3.5 second and pull back to missionroom with mission-failed
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
            	varMan.alertStack[0]=0; // alert disbaled
				config.wpLock=0;
				Application.LoadLevel(6);
			}
		}
	}

	void popDrone() {
		string dPath=string.Empty;
		int dCase=0;
		// random select first
		dCase=Random.Range(1,4);
		switch(dCase){
		case 1: dPath="cpu/cpu27"; break; // wind-jammer
		case 2: dPath="cpu/cpu17"; break; // stealth
		case 3: dPath="cpu/cpu36"; break; // n-winder
		}
		GameObject tempObj=Instantiate(Resources.Load(dPath),targetPos,Quaternion.identity) as GameObject;
		// fire off attack
		tempObj.GetComponent<basicCPU>().cpuEnabledAtk=false;

		if(PhotonNetwork.offlineMode){
			tempObj.name=Random.Range(5000,99999).ToString(); // random name
		}else{
			tempObj.name=(popCounter*1000+1000).ToString();
			popCounter++;
		}
	}
}
