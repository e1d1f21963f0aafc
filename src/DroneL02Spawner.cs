/*
 * Spawns one droneL02 drone at height 35 above each of the four scene objects named in popAddress,
 * once, on the first Update. When the race ends with a nonzero rank, it shows the failure UI,
 * waits 3.5 seconds, resets shared race state, disconnects and loads scene 6.
 */
using UnityEngine;

public class DroneL02Spawner : MonoBehaviour {
	
	private float failedTimer = 0;
	private Vector3 targetPos = new Vector3();
	private bool onceSw = false;
	private int popCounter = 0;
	
   string[] popAddress = new string[]{
	   "12", "31", "52", "71"
		};
		
	void Start () {
		btlUImanage.maxLap = 2;
		onceSw = false;
		failedTimer = 0;
		
		popCounter = 0;
		scManager.syncArHealth = true;
	}
	
	void Update () {
		if(btlUImanage.raceEnd){
		}
		if(onceSw == false){
			foreach(string popTarget in popAddress){
		targetPos = GameObject.Find(popTarget).gameObject.transform.position;
		targetPos = new Vector3(targetPos.x, 35f, targetPos.z);
		this.popDrone();
		}
		onceSw = true;
		}
		
		if(btlUImanage.nowRank != 0 &&  btlUImanage.raceEnd == true && btlUImanage.raceStart == true){
		if(varMan.playMode==3){
		// In play mode 3 the mission is also forced to finish with code 2.
		scManager.forceMissionFinish = 2;
			}	
		this.GetComponent<scManager>().failedUI.SetActive(true);
		failedTimer = failedTimer + Time.deltaTime;
		if(failedTimer >= 3.5f){
		btlUImanage.initilizeVariable();
		PhotonNetwork.Disconnect();
		varMan.alertStack[0] = 0;
		Application.LoadLevel(6);		
		}}
	}
	
	void popDrone(){
		string popTarget = string.Empty;
		
		int popCpuID = 0;
		popCpuID = Random.Range(1, 6);
		popTarget = "cpu/droneL02";
		
		GameObject popDrone = Instantiate(Resources.Load(popTarget), targetPos, Quaternion.identity) as GameObject;
		
		// Offline names are random integers from 5000 to 99998; online names follow spawn order as
		// 1000, 2000, 3000 and 4000.
		if(PhotonNetwork.offlineMode == true)
		popDrone.name = Random.Range(5000, 99999).ToString();
		else{
		popDrone.name = ((popCounter * 1000) + 1000).ToString();
		popCounter ++;
		}
		
		}
}
