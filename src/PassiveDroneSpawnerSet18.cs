/*
 * Spawns four non-attacking drones in a row at height 55, once, on the first Update, each a random
 * pick of three CPU prefabs. It runs the same end-of-race failure sequence as the other stage
 * spawner and clears the wpLock it set in Start before loading scene 6.
 */
using UnityEngine;

public class PassiveDroneSpawnerSet18 : MonoBehaviour {
	
	private float failedTimer = 0;
	private Vector3 targetPos = new Vector3();
	private bool onceSw = false;
	private int popCounter = 0;
	private int[] popAddress = new int[]{
		2, 3, 4, 5
		};
	
	void Start () {
		btlUImanage.maxLap = 2;
		onceSw = false;
		failedTimer = 0;
		
		config.wpLock = 3;
		popCounter = 0;	
	}
	
	void Update () {
		if(btlUImanage.raceEnd){
		}
		if(onceSw == false){
		targetPos = new Vector3(0.0f, 55.0f, 0.0f);
		foreach(int popTarget in popAddress){
		// Entries 2 to 5 place the drones at x = 0, 4, 8 and 12, with z = 0.
		targetPos.x = (popTarget - 2) * 4;
		this.popDrone();	
			}
		onceSw = true;
		}
		
		if(btlUImanage.nowRank != 0 &&  btlUImanage.raceEnd == true && btlUImanage.raceStart == true){
		if(varMan.playMode==3){
		scManager.forceMissionFinish = 2;
			}	
		this.GetComponent<scManager>().failedUI.SetActive(true);
		failedTimer = failedTimer + Time.deltaTime;
		if(failedTimer >= 3.5f){
		btlUImanage.initilizeVariable();
		PhotonNetwork.Disconnect();
		varMan.alertStack[0] = 0;
		config.wpLock = 0;
		Application.LoadLevel(6);		
		}}
	}
	
	void popDrone(){
		string popTarget = string.Empty;
		
		int popCpuID = 0;
		// The integer overload excludes the upper bound, so this yields 1, 2 or 3 and each branch
		// below can be taken.
		popCpuID = Random.Range(1, 4);
		if(popCpuID == 1){
		popTarget = "cpu/cpu18";
		}
		else if(popCpuID == 2){
		popTarget = "cpu/cpu30";
		}
		else if(popCpuID == 3){
		popTarget = "cpu/cpu37";
		}
		
		GameObject popDrone = Instantiate(Resources.Load(popTarget), targetPos, Quaternion.identity) as GameObject;
		popDrone.GetComponent<basicCPU>().cpuEnabledAtk = false;
		
		if(PhotonNetwork.offlineMode == true)
		popDrone.name = Random.Range(5000, 99999).ToString();
		else{
		popDrone.name = ((popCounter * 1000) + 1000).ToString();
		popCounter ++;
		}
		
		}
}
