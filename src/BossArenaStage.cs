/*
 * Runs a single-player boss stage. It scales the time limit by class and spawns one boss once the
 * race starts. It then polls the shared boss health for defeat and pushes the lap count past the
 * limit. If time runs out first, it shows the failure UI and leaves for scene 6.
 */
using UnityEngine;

public class BossArenaStage : MonoBehaviour
{
	bool onceSw;
	int breakDroneCount;
	Vector3 targetPos;
	float countTimer, endDelay, failedTimer;
	bool raceFailed;
	int popCounter;
	float popEnTimer;

	/// <summary>
	/// Time-limit multiplier indexed by the selected class; class 1 gets 1.35 times the limit,
	/// while class 9 and above get 0.9 times.
	/// </summary>
	float[] levelValue = {
		0f, 
		1.35f, 1.3f, 1.25f, 1.2f, 1.15f, 
		1.1f,  1.05f, 1f, 0.9f, 0.9f,
		0.9f,  0.9f, 0.9f, 0.9f, 0.9f
	};
	
	string[] popAddress = {
		"01",
	};
	
	void Start()
	{
		btlUImanage.maxLap = 99;
		onceSw = false;
		breakDroneCount = 0;
		countTimer = 0.0f; endDelay = 0.0f;
		failedTimer = 0.0f;
		raceFailed = false;
		popCounter = 0;
		popEnTimer = 0.0f;
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];

		btlUImanage.bossHealth = 0;		
		varMan.bossMode = 1;
	}
	
	
	void Update()
	{
		if (!onceSw && btlUImanage.raceStart) {
			
			popEnTimer += Time.deltaTime;

			if (popEnTimer > 0.5f) {

				popDrone();
				onceSw = true;	
			}
		}
		
		countTimer += Time.deltaTime;
		
		if (countTimer > 0.2f) {
			
			// Checked every 0.2 seconds; defeat latches once health reaches -100, and later health
			// changes never clear it.
			if (btlUImanage.bossHealth <= -100f) {

				breakDroneCount = 1;
			}

			countTimer = 0f;
		}
		
		Debug.Log(breakDroneCount + " # " + btlUImanage.bossHealth);
		
		
		if (breakDroneCount >= 1 && !raceFailed) {
			
			endDelay += Time.deltaTime;
			
			if (endDelay >= 2.0f) {
				
				// 100 is above the maxLap of 99 set in Start.
				btlUImanage.nowLap = 100;
			}
		}
		
		if (varMan.snglTimeLimit < btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart) {
			
			if ( varMan.playMode == 3 ) {}

			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;			
			
			if (failedTimer >= 3.5f) {
				
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				Application.LoadLevel(6);

			}
		}
		
		if (btlUImanage.raceEnd) {}
	}
	

	void popDrone()
	{
		string popStr = string.Empty;

		// Class 3 gives 18000*3+160000 = 214000 health.
		btlUImanage.bossHealth = 18000 * varMan.snglSelectClass + 160000;

		popStr = "cpu/bs01";
		
		GameObject enterTur = null;
		
		enterTur = Instantiate(Resources.Load(popStr), new Vector3(0, 8, 0), Quaternion.identity) as GameObject;
	}
}
