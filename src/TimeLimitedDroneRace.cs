/*
 * Runs a timed mode in which four drones, set to notRaceMode, spawn 25 units above scene objects
 * "15", "30", "45" and "60". Start disables respawn and scales the shared time limit by the
 * selected class. Update spawns the drones once, recounts "Player"-tagged objects every 0.1
 * seconds, and sets nowLap to 100 after two seconds with all four counted as gone. Failure comes,
 * in priority order, from overrunning the limit, two counted breakdowns, or forceMissionFinish at
 * 3. Each failure shows failedUI and, after 3.5 seconds, clears noRespawn, disconnects and loads
 * scene 6.
 */
using UnityEngine;

public class TimeLimitedDroneRace : MonoBehaviour {
    private bool onceSw;
    private int breakDroneCount;
    /// <summary>
    /// Names of scene objects; their x and z positions become spawn points.
    /// </summary>
    private string[] popAddress = new string[] {"15","30","45","60"};
    private Vector3 targetPos;
    private float countTimer;
    private float endDelay;
    private float failedTimer;
    /// <summary>
    /// Once set by a failure branch, it blocks the success path for the rest of the scene.
    /// </summary>
    private bool raceFailed;
    private int popCounter;
    private int myBreakCount;
    private bool myBreakSw;
    /// <summary>
    /// Multiplier by class index. There are 16 entries, so varMan.snglSelectClass must be 0 to 15.
    /// </summary>
    private float[] levelValue = new float[] {
        0.0f,1.35f,1.3f,1.25f,1.2f,1.15f,1.1f,1.05f,1.0f,0.9f,0.9f,0.9f,0.9f,0.9f,0.9f,0.9f
    };

	private void Start () {
        btlUImanage.maxLap = 99;
        onceSw = false;
        breakDroneCount = 0;
        countTimer = 0.0f;
        endDelay = 0.0f;
        failedTimer = 0.0f;
        raceFailed = false;
        popCounter = 0;
        config.noRespawn = true;
        myBreakCount = 0;
        myBreakSw = true;
        // Example: class 5 gives 1.15, so a limit of 200 becomes 230.
        varMan.snglTimeLimit *= levelValue[varMan.snglSelectClass];
	}
	
	private void Update () {
        if (!onceSw) {
            foreach (string tmp in popAddress) {
                // GameObject.Find returns null for a missing name, and the transform read then
                // throws.
                targetPos = GameObject.Find(tmp).gameObject.transform.position;
                targetPos = new Vector3(targetPos.x,25.0f,targetPos.z);
                popDrone();
            }
            onceSw = true;
        }

        countTimer += Time.deltaTime;
        if (countTimer > 0.1f) {
            // The count is refreshed at most about ten times a second and holds its last value
            // between refreshes.
            breakDroneCount = popAddress.Length - GameObject.FindGameObjectsWithTag("Player").Length;
            countTimer = 0.0f;
        }
        Debug.Log(breakDroneCount);
        // Example: with every tagged object gone the count is 4, and endDelay reaches 2.0 after
        // two seconds of frames.
        if (breakDroneCount >= 4 && !raceFailed) {
            endDelay += Time.deltaTime;
            if (endDelay >= 2.0f) {
                btlUImanage.nowLap = 100;
            }
        }
        

        // プレーヤーの失敗
        if (varMan.snglTimeLimit < btlUImanage.runTime && !btlUImanage.raceEnd && btlUImanage.raceStart) {
            GetComponent<scManager>().failedUI.SetActive(true);
            failedTimer += Time.deltaTime;
            raceFailed = true;
            if (failedTimer >= 3.5f) {
                btlUImanage.initilizeVariable();
                PhotonNetwork.Disconnect();
                varMan.alertStack[0] = 0;
                config.noRespawn = false;
                Application.LoadLevel(6);
            }
        }
        // 本体破壊
        else if (myBreakCount >= 2 && btlUImanage.raceStart) {
            if (varMan.playMode == 3) {
                scManager.forceMissionFinish = 3;
            }
            GetComponent<scManager>().failedUI.SetActive(true);
            failedTimer += Time.deltaTime;
            raceFailed = true;
            if (failedTimer >= 3.5f) {
                btlUImanage.initilizeVariable();
                PhotonNetwork.Disconnect();
                varMan.alertStack[0] = 0;
                config.noRespawn = false;
                Application.LoadLevel(6);
            }
        }
        else if (scManager.forceMissionFinish == 3) {
            GetComponent<scManager>().failedUI.SetActive(true);
            failedTimer += Time.deltaTime;
            raceFailed = true;
            if (failedTimer >= 3.5f) {
                btlUImanage.initilizeVariable();
                PhotonNetwork.Disconnect();
                varMan.alertStack[0] = 0;
                config.noRespawn = false;
                Application.LoadLevel(6);
            }
        }

        // Counted only after the race starts; sHealth must exceed 1000 before the latch rearms.
        if (btlUImanage.sHealth < 2f && myBreakSw && btlUImanage.raceStart) {
            myBreakSw = false;
            myBreakCount += 1;
        }
        else if (btlUImanage.sHealth > 1000.0f) {
            myBreakSw = true;
        }
	}

    private void popDrone() {
        string targetDrone = string.Empty;
        int ranVal = 0;
        // ranVal is 1 to 3.
        ranVal = Random.Range(1,4);
        if (ranVal == 1) {
            targetDrone = "cpu/cpu11";
        }
        else if (ranVal == 2) {
            targetDrone = "cpu/cpu12";
        }
        else if (ranVal == 3) {
            targetDrone = "cpu/cpu26";
        }
        
        GameObject nextCPU = Instantiate(Resources.Load(targetDrone),targetPos,Quaternion.identity) as GameObject;
        basicCPU cpu = nextCPU.GetComponent<basicCPU>();
        // notRaceMode and cpuType 2 are set on each drone's basicCPU.
        cpu.notRaceMode = true;
        cpu.cpuType = 2;
        if (PhotonNetwork.offlineMode) {
            nextCPU.name = Random.Range(5000,99999).ToString();
        }
        else {
            // Online names step by 1000 starting at 1000.
            nextCPU.name = (popCounter * 1000 + 1000).ToString();
            popCounter++;
        }
    }
}
