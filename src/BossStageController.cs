/*
 * Runs a boss stage. Start scales the shared time limit by the selected class and enters boss
 * mode, and Update spawns the boss half a second after the race starts and then polls its health
 * for defeat. If run time passes the limit first, it shows the failure UI and loads scene 6 after
 * 3.5 seconds, and raceFailed then blocks the victory path.
 */
using UnityEngine;

public class BossStageController : MonoBehaviour {
	
	private bool onceSw = false;
	private int breakDroneCount = 0;
	private Vector3 targetPos = new Vector3();
	private float countTimer = 0;
	private float endDelay = 0;
	private float failedTimer = 0;
	private bool raceFailed = false;
	private int popCounter = 0;
	float popEnTimer;
	
   string[] popAddress = new string[]{
	   "01"
		};
		
   	/// <summary>
   	/// Time-limit multiplier indexed by varMan.snglSelectClass; for example, class 2 gives a limit
   	/// of 1.30 times the base value.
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
		popEnTimer = 0;
		varMan.snglTimeLimit = varMan.snglTimeLimit * levelValue[varMan.snglSelectClass];
		btlUImanage.bossHealth = 0;
		varMan.bossMode = 1;
	}
	
	void Update () {
		
		if(onceSw == false && btlUImanage.raceStart == true){
			popEnTimer += Time.deltaTime;
			
			if(popEnTimer > 0.5f){
		this.popDrone();
		onceSw = true;
			}
		}
		
		countTimer = countTimer + Time.deltaTime;
		if(countTimer > 0.2f){
			
			// Defeat is checked only every 0.2 seconds and latches once health reaches -100 or
			// below.
			if(btlUImanage.bossHealth <= -100){
			breakDroneCount = 1;
			}
			countTimer = 0;
		}
		
		Debug.Log(breakDroneCount + " # " + btlUImanage.bossHealth);
		if(breakDroneCount >= 1 && raceFailed == false){
			endDelay = endDelay + Time.deltaTime;
			if(endDelay >= 2.0f){
			// After a 2-second delay this pushes nowLap past the maxLap of 99 set in Start.
			btlUImanage.nowLap = 100;
			}
			
		}
		if(varMan.snglTimeLimit < btlUImanage.runTime &&  btlUImanage.raceEnd == false && btlUImanage.raceStart == true){
			if(varMan.playMode==3){
			}
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer = failedTimer + Time.deltaTime;
			raceFailed = true;
			if(failedTimer >= 3.5f){
			btlUImanage.initilizeVariable();
			PhotonNetwork.Disconnect();
			varMan.alertStack[0] = 0;
			Application.LoadLevel(6);			
			}
		}
		
		if(btlUImanage.raceEnd == true){
			
		}
	}
	
	void popDrone(){
		string popTarget = string.Empty;
		
		// Health grows with class: class 3 gives 18000 * 3 + 160000 = 214000.
		btlUImanage.bossHealth = (18000 * varMan.snglSelectClass) + 160000;
		
		popTarget = "cpu/bs01";
		
		GameObject popDrone = null;
		popDrone = Instantiate(Resources.Load(popTarget), new Vector3(0, 8, 0), Quaternion.identity) as GameObject;
		
		}
}
