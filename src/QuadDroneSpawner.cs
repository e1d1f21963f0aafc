using UnityEngine;

// random
public class QuadDroneSpawner : MonoBehaviour {
	float failedTimer; // failed timer start at 0
	Vector3 targetPos; // target teleport position
	bool onceSw; // initialize switch start as false
	int popCounter;
	int[] popAddress;

	// Use this for initialization
	void Start () {
		btlUImanage.maxLap=2; // set maximum lap

		onceSw=false;
		failedTimer=0.0f;

		popCounter=0;
		popAddress=new int[4]{2,3,4,5};

		// enemy need extra health
		scManager.syncArHealth=true;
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
				Application.LoadLevel(6);
			}
		}
	}

	void popDrone() {
		string dPath=string.Empty;
		int dCase=0;
		// random select first
		dCase=Random.Range(1,5);
		switch(dCase){
		case 1: dPath="cpu/cpu13"; break; // ModelZ
		case 2: dPath="cpu/cpu16"; break; // IzumiZ
		case 3: dPath="cpu/cpu32"; break; // SSR-01
		case 4: dPath="cpu/cpu05"; break; // BlackRhythm
		}
		GameObject tempObj=Instantiate(Resources.Load(dPath),targetPos,Quaternion.identity) as GameObject;
		if(PhotonNetwork.offlineMode){
			tempObj.name=Random.Range(5000,99999).ToString(); // random name
		}else{
			tempObj.name=(popCounter*1000+1000).ToString();
			popCounter++;
		}
	}
}
