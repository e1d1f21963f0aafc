/*
 * Runs a timed round. On the first frame it spawns one drone above each of four named scene
 * objects, then polls Player-tagged objects every tenth of a second to count how many drones are
 * gone. With all four gone and no failure, it sets btlUImanage.nowLap to 100 after a 2-second
 * delay. Exceeding the scaled time limit, breaking three times, or scManager.forceMissionFinish
 * being 3 instead shows failedUI. After 3.5 seconds it resets shared state, clears
 * config.noRespawn and loads scene 6.
 */
using UnityEngine;

public class TimeLimitBreakSpawner : MonoBehaviour {
	
	bool onceSw = false;

	int breakDroneCount = 0;

	string[] popAddress = new string[]{
			"08",
			"16",
			"24",
			"32"
		};

	Vector3 targetPos;
	
	float countTimer = 0;
	float endDelay = 0;
	float failedTimer = 0;
	bool raceFailed = false;

	int popCounter = 0;

	int myBreakCount = 0;
	bool myBreakSw = true;

	/// <summary>
	/// Time-limit multipliers indexed by varMan.snglSelectClass, valid for 0..15. For example,
	/// class 1 turns a 100-second limit into 135, and class 8 leaves it unchanged.
	/// </summary>
	float[] levelValue = new float[]{
		0,1.35f,1.30f,1.25f,1.20f,
		1.15f,1.10f,1.05f,1.00f,0.90f,
		0.90f,0.90f,0.90f,0.90f,0.90f,0.90f
	};
	
	void Start ()
	{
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
		varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}
	
	void Update ()
	{
		if(!onceSw)
		{
			foreach(string ad in popAddress)
			{
				targetPos = GameObject.Find(ad).gameObject.transform.position;
				targetPos = new Vector3(targetPos.x,25,targetPos.z); //y座標は25で固定 060322
				popDrone();
			}
			onceSw = true;
		}
		
		countTimer += Time.deltaTime;
		if(countTimer > 0.1f)
		{
			// Treats every Player-tagged object as a surviving drone. For example, one left gives
			// 4 - 1 = 3 broken.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer = 0;
		}
		
		Debug.Log(breakDroneCount);
		
		// raceFailed keeps a timed-out or broken-out round from also taking the success path.
		if(breakDroneCount >= 4 && !raceFailed)
		{
			endDelay += Time.deltaTime;
			if(endDelay >= 2)
			{
				// 100 is above the maxLap of 99 set in Start.
				btlUImanage.nowLap = 100;
			}
		}
		
		// The first matching branch wins, so a time-out takes precedence over the break-count
		// failure.
		if(varMan.snglTimeLimit < btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart)
		{
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
                Application.LoadLevel(6);
			}
		}
		else if(myBreakCount >= 3 && btlUImanage.raceStart)
		{
			if(varMan.playMode == 3)
			{
				scManager.forceMissionFinish = 3;
			}
			
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
                Application.LoadLevel(6);
			}
		}
		else if(scManager.forceMissionFinish == 3)
		{
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			raceFailed = true;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
				config.noRespawn = false;
                Application.LoadLevel(6);
			}
		}
		
		// Health below 2 counts one break until health rises above 1000, which re-arms the latch.
		if(btlUImanage.sHealth < 2f && myBreakSw && btlUImanage.raceStart) 
		{
			myBreakSw = false;
			myBreakCount++;
		}
		else if(btlUImanage.sHealth > 1000f)
		{
			myBreakSw = true;
		}
	}
	
	void popDrone()
	{
		string dName = string.Empty;
		int rnd = 0;
		// Range(6,7) always returns 6, so every drone is cpu06.
		rnd = Random.Range(6,7);
		dName = "cpu/cpu0" + rnd.ToString();
		
		GameObject drone = Instantiate(Resources.Load(dName),targetPos,Quaternion.identity) as GameObject;
		basicCPU _script = null;

		_script = drone.GetComponent<basicCPU>();
		_script.cpuType = 2;
		
		if(PhotonNetwork.offlineMode)
		{
			drone.name = Random.Range(5000,99999).ToString();
		}
		else
		{
			drone.name = (popCounter * 1000 + 1000).ToString();
			popCounter ++;
		}
	}
}
