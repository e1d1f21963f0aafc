/*
 * Sets up a one-lap race against four CPU racers spawned in a row on the first frame. Finishing at
 * any rank other than 0 counts as failure: it shows the failure UI, sets the shared finish code to
 * 2 in playMode 3, and after 3.5 s resets shared state, disconnects and loads scene 6.
 */
using UnityEngine;

public class PopSequenceRaceControlB : MonoBehaviour {
	float 		failedTimer;
	Vector3 	targetPos;
	bool  		onceSw;
	int 		popCounter;
	int[] 		popAddress = new int[]{2,3,4,5};
	
	// Use this for initialization
	void  Start (){
		btlUImanage.maxLap = 1;
		onceSw = false;
		failedTimer = 0;
		popCounter = 0;
		scManager.syncArHealth = true;
		
	}
	
	// Update is called once per frame
	void  Update (){
		if(!onceSw){
			targetPos = new Vector3(0,2.5f,0);
			foreach(int iter in popAddress){
				// popAddress values 2 to 5 place the racers at x = 0, 4, 8 and 12, at height 2.5.
				targetPos.x = (iter-2) * 4;
				popDrone();
			}
			onceSw = true;
		}
		
		
		if( btlUImanage.nowRank != 0 && btlUImanage.raceEnd && btlUImanage.raceStart){
			//mission failed
			if(varMan.playMode==3){
				scManager.forceMissionFinish = 2;
			}
			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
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
		if(PhotonNetwork.offlineMode){
			myCPU.name = Random.Range(5000,99999).ToString();
		}else{
			// Online names are 1000, 2000, 3000 and 4000 in spawn order.
			myCPU.name = (popCounter*1000+1000).ToString();
			popCounter++;
		}
		
		
	}
}
