/*
 * Spawns drone prefabs for a time-attack run and keeps a running count of destroyed drones, with
 * every choice keyed on varMan.selectMapCode. On the first Update it sets varMan.snglSelectClass
 * and, for most map codes, spawns one drone above each named scene object listed in that map's
 * address array. To do so it writes the shared targetPos and then calls popDrone, which picks the
 * prefab for the map. After that, every 0.1 seconds it derives the destroyed count from the live
 * "drone"-tagged objects and copies it to varMan.tatkBreakCount. Map "6" instead keeps refilling
 * drones at random points and ends the run through btlUImanage once the count reaches 15.
 */
using UnityEngine;

public class scTimeatk : Photon.MonoBehaviour {
    /// <summary>
    /// Spawn position shared with popDrone, which reads it without a parameter, so it must be
    /// assigned before each popDrone call.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// Becomes true at the end of the first Update, so the initial spawn pass runs a single time
    /// per instance.
    /// </summary>
    private bool onceSw;

    public int breakDroneCount;

    /// <summary>
    /// Accumulates frame time; the count refresh runs when it passes 0.1 seconds and then resets to
    /// zero.
    /// </summary>
    private float countTimer;
    /// <summary>
    /// Flipped by popDrone on maps that alternate prefabs; starting false means the first drone of
    /// map "4" is drone02b, the second drone04b, then drone02b again.
    /// </summary>
    private bool popSw;

    //エリアONの番号
    string[] couse01PopAddress = {"05", "15", "25", "35","40","45","50","55"};
    /// <summary>
    /// Each array's length is also the total drones spawned for that map, which the refresh uses:
    /// map "1" has 8 entries, so with 3 drones still alive the count is 8 - 3 = 5. Array order also
    /// decides which entry gets which prefab where popSw alternates.
    /// </summary>
    string[] couse02PopAddress = {"05", "15", "35", "55", "75"};
    string[] couse03PopAddress = {"05", "10","15", "20", "25", "30", "45", "50", "55", "60", "65"};
    string[] couse04PopAddress = {"10","20","50","40","60","90","100"};
    string[] couse05PopAddress = { "10", "20", "30", "50", "60", "70","80","85","90","120","130","140","150","170" };
    string[] couse07PopAddress = {"04","10","18", "26", "34","42","58","60","82","86"};
    string[] couse08PopAddress = { "04", "10", "18", "26", "34", "42", "58", "60", "82", "86" };
    string[] couse09PopAddress = { "70", "80", "90","100" };
    string[] couse11PopAddress = {"04","08","12","16","20","30","34","38", "42"};

    // Use this for initialization
    void Start () {
        targetPos = Vector3.zero;
        onceSw = false;
        breakDroneCount = 0;

        countTimer = 0f;

        popSw = false;

        // Map "6" spawns one drone per tick while fewer than five exist, adding 1 each time, so
        // starting at -5 brings the count to 0 once the first five are up; after that each
        // replacement spawn adds 1.
        if(varMan.selectMapCode == "6")
        {
            breakDroneCount = -5; //やり直しになったときのために残す
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        if (!onceSw) 
        {
            if(varMan.selectMapCode == "1")
            {
                // The class value is set before spawning and differs per map code.
                varMan.snglSelectClass = 3;
                foreach (string sAddress in couse01PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    // Only x and z come from the marker object; y is replaced by a fixed per-map
                    // height (3 here, and 30, 10 or 70 in the other branches).
                    targetPos = new Vector3(targetPos.x, 3, targetPos.z);
                    popDrone();
                }
            }else if(varMan.selectMapCode == "2")
            {
                varMan.snglSelectClass = 5;
                foreach (string sAddress in couse02PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 30, targetPos.z);
                    popDrone();
                }
            }else if(varMan.selectMapCode == "3")
            {
                varMan.snglSelectClass = 10;
                foreach (string sAddress in couse03PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 30, targetPos.z);
                    popDrone();
                }
            }
            else if(varMan.selectMapCode == "4")
            {
                varMan.snglSelectClass = 5;
                foreach (string sAddress in couse04PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 10, targetPos.z);
                    popDrone();
                }
            }
            else if(varMan.selectMapCode == "5")
            {
                varMan.snglSelectClass = 10;
                foreach (string sAddress in couse05PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 10, targetPos.z);
                    popDrone();
                }
            }
            else if(varMan.selectMapCode == "6")
            {
                // No initial spawn here; map "6" drones all come from the timed branch below.
                varMan.snglSelectClass = 8;
            }
            else if(varMan.selectMapCode == "7")
            {
                varMan.snglSelectClass = 5;
                foreach (string sAddress in couse07PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 70, targetPos.z);
                    popDrone();
                }
            }
            else if(varMan.selectMapCode == "8")
            {
                varMan.snglSelectClass = 10;
                foreach (string sAddress in couse08PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 70, targetPos.z);
                    popDrone();
                }
            }
            else if (varMan.selectMapCode == "9")
            {
                varMan.snglSelectClass = 8;
                foreach (string sAddress in couse09PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 30, targetPos.z);
                    popDrone();
                }
            }else if (varMan.selectMapCode == "11")
            {
                varMan.snglSelectClass = 13;
                foreach (string sAddress in couse11PopAddress)
                {
                    targetPos = GameObject.Find(sAddress).gameObject.transform.position;
                    targetPos = new Vector3(targetPos.x, 30, targetPos.z);
                    popDrone();
                }
            }
            onceSw = true;
        }

        // Refresh is throttled to roughly ten times a second rather than every frame.
        countTimer += Time.deltaTime;
        if(countTimer > 0.1f)
        {
            if(varMan.selectMapCode == "1")
            {
                // Drones that no longer exist are counted as destroyed, so the count is spawned
                // total minus live tagged objects; map "6" has no branch here and keeps its
                // incremented value instead.
                breakDroneCount = couse01PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }else if(varMan.selectMapCode == "2")
            {
                breakDroneCount = couse02PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }else if(varMan.selectMapCode == "3")
            {
                breakDroneCount = couse03PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }else if(varMan.selectMapCode == "4")
            {
                breakDroneCount = couse04PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }else if(varMan.selectMapCode == "5")
            {
                breakDroneCount = couse05PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }
            else if(varMan.selectMapCode == "7")
            {
                breakDroneCount = couse07PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }
            else if (varMan.selectMapCode == "8")
            {
                breakDroneCount = couse08PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }
            else if(varMan.selectMapCode == "9")
            {
                breakDroneCount = couse09PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }else if(varMan.selectMapCode == "11")
            {
                breakDroneCount = couse11PopAddress.Length - GameObject.FindGameObjectsWithTag("drone").Length;
            }
            

            // For map "6" this publishes the value from before this tick's possible spawn
            // increment below.
            varMan.tatkBreakCount = breakDroneCount;
            
            countTimer = 0f;
            if (varMan.selectMapCode == "6")
            {
                // The raceEnd check makes this block run once; it stops the race and zeroes both
                // the local and the shared count.
                if(breakDroneCount >= 15 && !btlUImanage.raceEnd)
                {
                    Debug.Log("####");
                    btlUImanage.raceEnd = true;
                    btlUImanage.raceStart = false;
                    
                    PhotonNetwork.player.customProperties["ready"] = 0 + ""; //JSONに送るとき０しか受け付けない
                    varMan.tatkBreakCount = 0;
                    breakDroneCount = 0;
                }

                // At most one drone is added per tick, so refilling from zero to five takes five
                // ticks, about half a second.
                if (GameObject.FindGameObjectsWithTag("drone").Length < 5 && !btlUImanage.raceEnd)
                {
                    // Random.Range with int arguments excludes the maximum, so the suffix is 1 to
                    // 5 and the name is "01" through "05". Unlike the initial pass, targetPos here
                    // keeps the marker's own height.
                    string target = "0"+Random.Range(1,6);
                    targetPos = GameObject.Find(target).gameObject.transform.position;
                    popDrone();
                    // Each refill adds 1, which after the initial five tracks the destroyed
                    // drones: 15 replacements reach the threshold above.
                    breakDroneCount++;
                }
            }

        }
	}

    /// <summary>
    /// Chooses a prefab path from the map code and instantiates it at targetPos; it holds no
    /// position logic of its own.
    /// </summary>
    void popDrone()
    {
        // The path stays empty if the map code matches none of the branches below.
        string dString = string.Empty;
        int lvInt = 0;

        if (varMan.selectMapCode == "1"){
            dString = "cpu/drone01";
        }else if(varMan.selectMapCode == "2"){
            dString = "cpu/drone02";
        }else if(varMan.selectMapCode == "3") {
            dString = "cpu/drone02";
        }else if(varMan.selectMapCode == "4") {
            // Maps "4" and "5" alternate between two prefabs on successive calls, sharing popSw
            // across the whole spawn loop.
            if (popSw) {
                popSw = false;
                dString = "cpu/drone04b";
            } else {
                popSw = true;
                dString = "cpu/drone02b";
            }
        }else if(varMan.selectMapCode == "5") {
            if (popSw) {
                popSw = false;
                dString = "cpu/drone04b";
            } else {
                popSw = true;
                dString = "cpu/drone02b";
            }
        }else if(varMan.selectMapCode == "6") {
            // Map "6" always loads drone02c.
            lvInt = Random.Range(2, 8);
            dString = "cpu/drone02c";
        }else if(varMan.selectMapCode == "7") {
            // Maps "7" and "8" alternate drone02c first, then drone03c.
            if (popSw) {
                popSw = false;
                dString = "cpu/drone03c";
            } else {
                popSw = true;
                dString = "cpu/drone02c";
            }
        }
        else if (varMan.selectMapCode == "8")
        {
            if (popSw) {
                popSw = false;
                dString = "cpu/drone03c";
            } else {
                popSw = true;
                dString = "cpu/drone02c";
            }
        }else if(varMan.selectMapCode == "9")
        {
            if (popSw)
            {
                popSw = false;
                dString = "cpu/drone02";
            }
            else
            {
                popSw = true;
                dString = "cpu/drone02";
            }
        }else if (varMan.selectMapCode == "11")
        {
            if (popSw)
            {
                popSw = false;
                dString = "cpu/drone02";
            }
            else
            {
                popSw = true;
                dString = "cpu/drone02";
            }
        }




        // The prefab is loaded from a Resources path and placed at targetPos with no rotation.
        GameObject g = Instantiate(Resources.Load(dString), targetPos, Quaternion.identity) as GameObject;
    }
}
