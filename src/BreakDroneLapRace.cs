/*
 * Runs a drone-breaking stage. On its first frame it spawns one random CPU drone above each of
 * four named scene objects. After that, each frame it tracks how many drones are gone, how often
 * the player has broken, and the time limit. Success sets the lap counter past maxLap after a
 * short delay. Failure shows the failed UI, then after 3.5 seconds resets shared race state,
 * disconnects and loads another scene. The targetPos field carries each spawn position from Update
 * into popDrone, so it must be set before each call.
 */
using UnityEngine;

public class BreakDroneLapRace : MonoBehaviour {
	
	private bool onceSw = false;
	private int breakDroneCount = 0;
	private Vector3 targetPos = new Vector3();
	private float countTimer = 0;
	private float endDelay = 0;
	private float failedTimer = 0;
	private bool raceFailed = false;
	private int popCounter = 0;
	/// <summary>
	/// Counts separate drops of the player's health below 2; myBreakSw arms the count so one drop
	/// adds only 1.
	/// </summary>
	private int myBreakCount;
	private bool myBreakSw;
	
   string[] popAddress = new string[]{
	   "15", "30", "45", "60"
		};
		
   	/// <summary>
   	/// Time-limit multiplier per class index, so varMan.snglSelectClass must be 0 to 15. Class 1
   	/// gives 1.35, turning a 60 second limit into 81; classes 9 and up give 0.90.
   	/// </summary>
   	private float[] levelValue = new float[]{
		0,
		1.35f,
		1.30f,
		1.25f,
		1.20f,
		1.15f,
		1.10f,
		1.05f,
		1.00f,
		0.90f,
		0.90f,
		0.90f,
		0.90f,
		0.90f,
		0.90f,
		0.90f
		};
		
		
	
	void Start () {
		btlUImanage.maxLap = 99;
		onceSw = false;
		breakDroneCount = 0;
		
		countTimer = 0;
		endDelay = 0;
		failedTimer = 0;
		raceFailed = false;
		popCounter = 0;
		config.noRespawn = true;
		myBreakCount = 0;
		myBreakSw = true;
		
		// The shared limit is rewritten in place, so it is scaled again on each Start.
		varMan.snglTimeLimit = varMan.snglTimeLimit * levelValue[varMan.snglSelectClass];
	}
	
	void Update () {
		if(onceSw == false){
			foreach(string popTarget in popAddress){
		targetPos = GameObject.Find(popTarget).gameObject.transform.position;
		targetPos = new Vector3(targetPos.x, 25f, targetPos.z);
		this.popDrone();
		}
		onceSw = true;
		}
		
		countTimer = countTimer + Time.deltaTime;
		if(countTimer > 0.1f){
			// Refreshed every 0.1 seconds rather than each frame: 4 minus the number of
			// Player-tagged objects, so one such object gives 3.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer = 0;
			
		}
		Debug.Log(breakDroneCount);
		// Success waits 2 seconds after the count reaches 4, then sets nowLap to 100, above the
		// maxLap of 99 set in Start; raceFailed blocks this once any failure branch has run.
		if(breakDroneCount >= 4 && raceFailed == false){
			endDelay = endDelay + Time.deltaTime;
			if(endDelay >= 2.0f){
			btlUImanage.nowLap = 100;
			}
			
		}
		// The failure causes form an else-if chain, so only one advances failedTimer per frame:
		// time limit passed mid-race, two own breaks, or forceMissionFinish set to 3 elsewhere.
		if(varMan.snglTimeLimit < btlUImanage.runTime &&  btlUImanage.raceEnd == false && btlUImanage.raceStart == true){
			if(varMan.playMode==3){
			}
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer = failedTimer + Time.deltaTime;
			raceFailed = true;
			// After 3.5 seconds of failed UI, shared race state is reset and the config.noRespawn
			// set in Start is cleared before the scene load.
			if(failedTimer >= 3.5f){
			btlUImanage.initilizeVariable();
			PhotonNetwork.Disconnect();
			varMan.alertStack[0] = 0;
			config.noRespawn = false;
			Application.LoadLevel(6);			
			}
		}else if(myBreakCount >= 2 && btlUImanage.raceStart == true){
			if(varMan.playMode==3){
			    scManager.forceMissionFinish = 3;
			}
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer = failedTimer + Time.deltaTime;
			raceFailed = true;
			
			if(failedTimer >= 3.5f){
			btlUImanage.initilizeVariable();
			PhotonNetwork.Disconnect();
			varMan.alertStack[0] = 0;
			
			config.noRespawn = false;
			Application.LoadLevel(6);			
			}
			
	
		}else if(scManager.forceMissionFinish == 3){
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer = failedTimer + Time.deltaTime;
			raceFailed = true;
			
			if(failedTimer >= 3.5f){
			btlUImanage.initilizeVariable();
			PhotonNetwork.Disconnect();
			varMan.alertStack[0] = 0;
			
			config.noRespawn = false;
			Application.LoadLevel(6);			
			}
		}
		
		// A break counts once when health falls below 2, and counting is rearmed only after health
		// climbs above 1000.
		if(btlUImanage.sHealth < 2.0f && myBreakSw == true && btlUImanage.raceStart == true){
			myBreakSw = false;
			myBreakCount ++;
		}else if(btlUImanage.sHealth > 1000.0f){
			myBreakSw = true;
		}
				
		if(btlUImanage.raceEnd == true){
			
		}
	}
	
	void popDrone(){
		string popTarget = string.Empty;
		int popCpuID = 0;
		// Integer Random.Range excludes its upper bound, so this picks 1, 2 or 3 and one branch
		// always sets popTarget.
		popCpuID = Random.Range(1, 4);
		if(popCpuID == 1){
		popTarget = "cpu/cpu16";
		}
		else if(popCpuID == 2){
		popTarget = "cpu/cpu05";
		}
		else if(popCpuID == 3){
		popTarget = "cpu/cpu20";
		}
		GameObject popDrone = Instantiate(Resources.Load(popTarget), targetPos, Quaternion.identity) as GameObject;
		popDrone.GetComponent<basicCPU>().cpuType = 2;
		
		// Offline names are random from 5000 up to 99999 exclusive; online names follow spawn
		// order, 1000, 2000, 3000, 4000, from popCounter.
		if(PhotonNetwork.offlineMode == true)
		popDrone.name = Random.Range(5000, 99999).ToString();
		else{
		popDrone.name = ((popCounter * 1000) + 1000).ToString();
		popCounter ++;
		}
		
		
		}
}
