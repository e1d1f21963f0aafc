/*
 * Spawns four randomly picked CPU drones once, then watches each frame for three ways the mission
 * can fail. Any failure shows the failure UI from scManager and advances the shared failedTimer.
 * After 3.5 s the code resets the battle variables, disconnects Photon, clears the first alert
 * slot and loads scene 6. The player's breaks are counted from btlUImanage.sHealth and feed the
 * second failure condition.
 */
using UnityEngine;

public class BreakCountSpawnerB : MonoBehaviour {

	private float failedTimer = 0;
	Vector3 targetPos;
	
	bool onceSw = false;
	int[] popAddress = new int[]{2,3,4,5};
	int popCounter = 0;
	
	int myBreakCount = 0;
	bool myBreakSw = true;
	
	void Start ()
	{
		btlUImanage.maxLap = 2;
		onceSw = false;
		failedTimer = 0;
		popCounter = 0;
		
		scManager.syncArHealth = true;
		myBreakCount = 0;
		myBreakSw = true;
	}
	
	void Update ()
	{
		if(!onceSw)
		{
			targetPos = new Vector3(0,2.5f,0);
			foreach(int ad in popAddress)
			{
				// With popAddress 2, 3, 4 and 5, x becomes 0, 4, 8 and 12, while y stays 2.5 and z
				// stays 0.
				targetPos.x = (ad-2)*4f;
				popDrone();
			}
			// Start clears onceSw, so the spawn runs only on the first Update.
			onceSw = true;
		}
		
		// All three branches add to the same failedTimer, so time counts toward 3.5 s whichever
		// branch fires.
		if(btlUImanage.nowRank != 0 && btlUImanage.raceEnd && btlUImanage.raceStart)
		{
			if(varMan.playMode == 3)
			{
				// Once this value is 3, the last branch keeps the failure going on later frames
				// too.
				scManager.forceMissionFinish = 3;
			}
			
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
                Application.LoadLevel(6);
			}
		}
		else if(myBreakCount >=2 && btlUImanage.raceStart)
		{
			if(varMan.playMode == 3)
			{
				scManager.forceMissionFinish = 3;
			}
			
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
                Application.LoadLevel(6);
			}
		}
		else if(scManager.forceMissionFinish == 3)
		{
			this.GetComponent<scManager>().failedUI.SetActive(true);
			failedTimer += Time.deltaTime;
			if(failedTimer >= 3.5f)
			{
				btlUImanage.initilizeVariable();
				PhotonNetwork.Disconnect();
				varMan.alertStack[0] = 0;
                Application.LoadLevel(6);
			}
		}
		
		// A break counts once per dip below 2. myBreakSw only re-arms when sHealth goes above
		// 1000, so a value staying between 2 and 1000 adds nothing.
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
		// The int overload excludes the upper bound, so rnd is 1 to 4 and every value picks a
		// name.
		rnd = Random.Range(1,5);
		
		if(rnd == 1)
		{
			dName = "cpu/cpu02";
		}
		else if(rnd == 2)
		{
			dName = "cpu/cpu05";
		}
		else if(rnd == 3)
		{
			dName = "cpu/cpu06";
		}
		else if(rnd == 4)
		{
			dName = "cpu/cpu07";
		}
		
		GameObject drone = Instantiate(Resources.Load(dName),targetPos,Quaternion.identity) as GameObject;
		if(PhotonNetwork.offlineMode)
		{
			// The offline name is a random number from 5000 to 99998.
			drone.name = Random.Range(5000,99999).ToString();
		}
		else
		{
			// Online, the four drones are named 1000, 2000, 3000 and 4000 in spawn order.
			drone.name = (popCounter * 1000 + 1000).ToString();
			popCounter ++;
		}
	}
}
