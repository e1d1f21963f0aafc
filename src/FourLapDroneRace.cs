/*
 * Spawns four CPU drones on the first Update, then, once the race has started and ended with a
 * nonzero rank, shows the failure UI and after a delay disconnects and loads another scene.
 * popDrone reads the shared targetPos that Update sets before each call.
 */
using UnityEngine;

public class FourLapDroneRace : MonoBehaviour {
    private float failedTimer;
    private int[] popAddress = new int[] { 2, 3, 4, 5 };
    private Vector3 targetPos;
    private bool onceSw;
    private int popCounter;

	private void Start () {
        btlUImanage.maxLap = 4;
        onceSw = false;
        failedTimer = 0.0f;
        popCounter = 0;
        scManager.syncArHealth = true;
	}
	
	private void Update () {
        if (!onceSw) {
            targetPos = new Vector3(0.0f, 2.5f, 0.0f);
            foreach (int pAdr in popAddress) {
                // Entries 2 to 5 give x values of 0, 4, 8 and 12, all at height 2.5.
                targetPos.x = (pAdr - 2) * 4.0f;
                popDrone();
            }
            onceSw = true;
        }

        if (btlUImanage.nowRank != 0 && btlUImanage.raceEnd && btlUImanage.raceStart) {
            if (varMan.playMode == 3) {
                scManager.forceMissionFinish = 2;
            }
            GetComponent<scManager>().failedUI.SetActive(true);
            failedTimer += Time.deltaTime;
            // deltaTime accumulates each frame, so teardown runs about 3.5 seconds after the end
            // condition first holds.
            if (failedTimer >= 3.5f) {
                btlUImanage.initilizeVariable();
                PhotonNetwork.Disconnect();
                varMan.alertStack[0] = 0;
                varMan.alertStack[0] = 0;
                Application.LoadLevel(6);
            }
        }
	}

    private void popDrone() {
        string targetDrone = string.Empty;
        int ranVal = 0;
        // Integer Range excludes the upper bound, so ranVal is 1 to 4 and one branch always
        // matches.
        ranVal = Random.Range(1,5);
        if (ranVal == 1) {
            targetDrone = "cpu/cpu33";
        }
        else if (ranVal == 2) {
            targetDrone = "cpu/cpu34";
        }
        else if (ranVal == 3) {
            targetDrone = "cpu/cpu08";
        }
        else if (ranVal == 4) {
            targetDrone = "cpu/cpu09";
        }

        GameObject nextCPU = Instantiate(Resources.Load(targetDrone),targetPos,Quaternion.identity) as GameObject;
        if (PhotonNetwork.offlineMode) {
            nextCPU.name = Random.Range(5000,99999).ToString();
        }
        else {
            // Successive online spawns are named 1000, 2000, 3000 and 4000.
            nextCPU.name = (popCounter * 1000 + 1000).ToString();
            popCounter++;
        }
    }
}
