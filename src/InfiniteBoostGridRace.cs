/*
 * Sets a four-lap limit with infinite boost and spawns four random CPU drones in a row on the
 * first frame. If the race ends with a nonzero rank, it shows the failure UI, then resets, clears
 * boost and loads scene 6.
 */
using UnityEngine;

public class InfiniteBoostGridRace : MonoBehaviour
{
	float failedTimer;
	Vector3 targetPos;
	
	bool onceSw;
	int popCounter;
	
	int[] popAddress = {
		2, 3, 4, 5
	};
	
	void Start()
	{
		btlUImanage.maxLap = 4;
		onceSw = false;
		failedTimer = 0.0f;
		popCounter = 0;
		scManager.syncArHealth = true;
		config.bstInfinity = true;
	}
	
	
	void Update()
	{
		if (btlUImanage.raceEnd) {}

		if (!onceSw) {

			targetPos = new Vector3(0, 2.5f , 0);
			
			foreach (int popInt in popAddress) {
				
				// popDrone reads the shared targetPos, so it is set before each call; entries 2 to
				// 5 give x = 0, 4, 8, 12.
				targetPos.x = (popInt - 2) * 4;
				popDrone();
			}
			
			onceSw = true;	
		}
		
		if (btlUImanage.nowRank != 0 && btlUImanage.raceEnd && btlUImanage.raceStart)	{

			if ( varMan.playMode == 3 ) { scManager.forceMissionFinish = 2; }

			GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			
			if (failedTimer >= 3.5f) {

				btlUImanage.initilizeVariable();
				config.bstInfinity = false;
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				Application.LoadLevel(6);

			}
		}
		
	}
	
	
	void popDrone()
	{
		string popStr = string.Empty;
		int randCpu = 0;

		// The integer upper bound is exclusive, so values run 1 to 5, one per prefab.
		randCpu = Random.Range(1, 6);
		
		if (randCpu == 1) {
			popStr = "cpu/cpu11";
		}
		else if (randCpu == 2) {
			popStr = "cpu/cpu05";
		}
		else if (randCpu == 3) {			
			popStr = "cpu/cpu17";
		}
		else if (randCpu == 4) {			
			popStr = "cpu/cpu07";
		}
		else if (randCpu == 5) {			
			popStr = "cpu/cpu13";
		}
		
		GameObject enterTur = Instantiate(Resources.Load(popStr), targetPos, Quaternion.identity) as GameObject;
		
		if (PhotonNetwork.offlineMode) {
			enterTur.name = Random.Range(5000, 99999).ToString();
		} else {
			// Online names follow spawn order: 1000, 2000, 3000, 4000.
			enterTur.name = (popCounter*1000+1000).ToString();
			popCounter ++;
		}
	}
	
}
