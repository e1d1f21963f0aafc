/*
 * Spawns a drone above each named spawn object and points it at object "01". It then counts
 * destroyed drones and passes the mission by setting nowLap to 100. The run fails if
 * btlUImanage.runTime exceeds the time limit first. Start scales that limit by the selected class
 * and turns respawn off until the failure path restores it.
 */
using UnityEngine;

public class TimeLimitSpawnerA : MonoBehaviour {

	bool onceSw = false;

	int breakDroneCount = 0;

	string[] popAddress = new string[]{"03","04","05","06"};

	Vector3 targetPos;
	
	float countTimer = 0;
	float endDelay = 0;
	float failedTimer = 0;
	bool raceFailed = false;

	int popCounter = 0;

	/// <summary>
	/// Indexed by varMan.snglSelectClass. Class 1 gives 1.35, class 8 gives 1.00, and classes 9 to
	/// 15 give 0.90.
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

		// The limit is scaled in place, so 60 s at class 3 becomes 75 s.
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
			// Refreshed every 0.1 s. Broken drones are four minus the objects still tagged
			// "Player", so one remaining gives 3.
			breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
			countTimer = 0;
		}

		Debug.Log(breakDroneCount);

		// After all four break, nowLap is set to 100 on every frame once 2 s have passed. A
		// time-limit failure blocks this.
		if(breakDroneCount >= 4 && !raceFailed)
		{
			endDelay += Time.deltaTime;
			if(endDelay >= 2)
			{
				btlUImanage.nowLap = 100;
				Debug.Log("#lap100#");
			}
		}

		if(varMan.snglTimeLimit < btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart)
		{
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			// This stops a later clear from counting as a success.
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
	}

	void popDrone()
	{
		string dName = string.Empty;
		int rnd = 0;
		// This yields 1 to 3, and each value maps to a prefab.
		rnd = Random.Range(1,4);

		if(rnd == 1)
		{
			dName = "cpu/cpu06";
		}
		else if(rnd == 2)
		{
			dName = "cpu/cpu11";
		}
		else if(rnd == 3)
		{
			dName = "cpu/cpu03";
		}
		
		GameObject drone = Instantiate(Resources.Load(dName),targetPos,Quaternion.identity) as GameObject;
		drone.transform.rotation = Quaternion.LookRotation(GameObject.Find("01").transform.position - drone.transform.position);
		basicCPU _script = null;
		
		_script = drone.GetComponent<basicCPU>();
		_script.notRaceMode = true;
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
