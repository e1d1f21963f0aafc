/*
 * Sets up a race scene according to varMan.playMode and, in online mode 3, keeps peers in step
 * over Photon. Start removes the component in mode 0, adds the sc00testPlay component and its
 * settings panel in mode 99, adds a scenario component at once in mode 1, and adds scTimeatk in
 * mode 2. Only mode 3 keeps Update running. There, once every player's "ready" property is "2", it
 * adds the scenario, then turns static flags set by other scripts into RPCs and sends CPU health
 * every 0.2 seconds. missionFinishSync, droneBreak and syncHealth2 are the receiving ends of those
 * RPCs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from Photon.MonoBehaviour, and all outgoing RPCs go through myPV, so that PhotonView
/// must be assigned in the inspector before mode 3 runs.
/// </summary>
public class scManager : Photon.MonoBehaviour {
    public int testModeType; //デバッグ用

    public GameObject testSettings;
    /// <summary>
    /// Assigned only in Start's mode 99 branch, so setLeft and setRight work only in that mode.
    /// </summary>
    private sc00testPlay ss00Sc;
    public UILabel testSettingName;

    public GameObject failedUI;
    /// <summary>
    /// Written by other scripts. 1, 2 and 3 are sent to peers as finish codes 0, 1 and 2, and 0
    /// means nothing pending. Being static, it outlives this object, so Start resets it.
    /// </summary>
    public static int forceMissionFinish;
    /// <summary>
    /// Latches after the first finish code is sent or received, so each client sends at most one
    /// finish RPC per scene.
    /// </summary>
    private bool onceSw;

    public PhotonView myPV;
    /// <summary>
    /// One-shot request from other scripts, cleared as soon as the droneBreak RPC goes out.
    /// </summary>
    public static bool sendDroneBreak;
    /// <summary>
    /// While true during a started mode 3 race, Update looks for the five CPU objects and samples
    /// their health.
    /// </summary>
    public static bool syncArHealth;
    /// <summary>
    /// Counts up to 0.2 seconds between health samples.
    /// </summary>
    private float syncArHealthTimer;

    private bool loadComplate;

    /// <summary>
    /// Stops the mode 3 readiness check once the scenario has been loaded, so loadScenarioData adds
    /// its component only once.
    /// </summary>
    private bool onceSw2;

    /// <summary>
    /// One-based slot of arHealthMaster to push to every client at the next sample, with 0 meaning
    /// none; for example 3 sends slot 2. Any value above 5 would index outside the arrays.
    /// </summary>
    public static int refreshHealthNum;

    /// <summary>
    /// Slot i holds the last health read from arContainer[i], and a slot whose object has not been
    /// found stays 0.
    /// </summary>
    private float[] arHealthMaster = new float[5];
    /// <summary>
    /// Filled lazily by setContainer. Slots keep their references once found, unless the object is
    /// destroyed and Unity's null check makes them null again.
    /// </summary>
    private GameObject[] arContainer = new GameObject[5];

    void Start()
    {
        // These statics survive scene loads, so they are cleared here before any other script
        // reads them in this scene.
        forceMissionFinish = 0;
        onceSw = false;
        sendDroneBreak = false;
        syncArHealth = false;
        syncArHealthTimer = 0f;
        loadComplate = false;
        onceSw2 = false;
        refreshHealthNum = 0;

        if (varMan.playMode == 0)
        {
            // Destroy removes only this component and takes effect at the end of the frame, so the
            // line that disables the component below still runs.
            Destroy(this);
        }else if (varMan.playMode == 99)
        {
            // The component is added and then fetched so that setLeft and setRight can change its
            // testType.
            gameObject.AddComponent<sc00testPlay>();
            ss00Sc = GetComponent<sc00testPlay>();
            testSettings.SetActive(true);
        }else if(varMan.playMode == 1)
        {
            loadScenarioData();   
        }else if(varMan.playMode == 2)
        {
            gameObject.AddComponent<scTimeatk>();
        }

        // Scenario components added above run on their own. Only mode 3 needs this Update for
        // networking and the delayed scenario load.
        if (varMan.playMode != 3) enabled = false;

    }
    
	// Update is called once per frame
	void Update () {
        // Sends only the first nonzero value of forceMissionFinish. It goes to Others only, so the
        // sender's own state is left to whoever set the flag.
        if (!onceSw && varMan.playMode == 3) { 
            if (forceMissionFinish == 1) //ゴール完→ゴール済みにする
            {
                onceSw = true;
                myPV.RPC("missionFinishSync", PhotonTargets.Others, 0);
            }else if(forceMissionFinish == 2) //バトル完→バトル済にする
            {
                onceSw = true;
                myPV.RPC("missionFinishSync", PhotonTargets.Others, 1);
            }
            else if (forceMissionFinish == 3) //難易度赤と青（ボスあり）クリアしたらシナリオで続きを歩く
            {
                onceSw = true;
                myPV.RPC("missionFinishSync", PhotonTargets.Others, 2);
            }
        }

        // btlUImanage.raceStart gates both the drone break request and health syncing, so flags
        // raised before the race starts wait until it does.
        if(varMan.playMode == 3 && btlUImanage.raceStart)
        {
            //ドローンのマシン停止処理
            if (sendDroneBreak)
            {
                myPV.RPC("droneBreak", PhotonTargets.Others);
                sendDroneBreak = false;
            }

            //ARについて
            if(syncArHealth)
            {
                // Runs every frame, not only on the 0.2 second tick, so CPU objects that spawn
                // later are found as soon as they exist.
                setContainer();
                syncArHealthTimer += Time.deltaTime;
                // Resetting to 0 rather than subtracting 0.2 drops the overshoot. At 60 frames per
                // second a sample falls roughly every 13 frames.
                if(syncArHealthTimer > 0.2f)
                {
                    syncArHealthTimer = 0f;
                    funcSyncHealth();

                    // The sample taken just above supplies the value, so the pushed health is at
                    // most one tick old.
                    if (refreshHealthNum != 0)//ピンポイント更新があるならば実行
                    {
                        // PhotonTargets.All makes the sender run syncHealth2 too, writing back the
                        // value it just read.
                        myPV.RPC("syncHealth2", PhotonTargets.All, refreshHealthNum-1, arHealthMaster[refreshHealthNum-1]);
                        refreshHealthNum = 0;
                    }
                }
            }
        }

        //マシンの生成タイミング
        if (varMan.playMode == 3 && !onceSw2)
        {
            // Becomes true if any player in the room has not reported ready "2".
            bool notAllReady = false;
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                // Appending "" turns a missing property (null) into "" and so counts as not ready,
                // while an int 2 and a string "2" both match.
                if (player.customProperties["ready"] + "" != "2") notAllReady = true;

            }

            // With an empty player list the loop never sets the flag, so the scenario loads at
            // once.
            if (!notAllReady){
                loadScenarioData();
                onceSw2 = true;
            }
        }
    }

    /// <summary>
    /// デバッグ用
    /// </summary>
    public void setLeft()
    {
        // Steps testType down, stopping at 0, then relabels the panel for the value 0 to 6.
        if (ss00Sc.testType != 0)
        {   ss00Sc.testType--;}

        // gameLang 0 selects the Japanese labels and any other value selects the English ones.
        if (config.gameLang == 0)
        {
            if (ss00Sc.testType == 0) { testSettingName.text = "ドローンなし"; }
            else if (ss00Sc.testType == 1) { testSettingName.text = "移動のみ"; }
            else if (ss00Sc.testType == 2) { testSettingName.text = "ドローンレベル１"; }
            else if (ss00Sc.testType == 3) { testSettingName.text = "ドローンレベル２"; }
            else if (ss00Sc.testType == 4) { testSettingName.text = "アーキテクチャ１"; }
            else if (ss00Sc.testType == 5) { testSettingName.text = "アーキテクチャ２"; }
            else if (ss00Sc.testType == 6) { testSettingName.text = "アーキテクチャ３"; }
        }
        else
        {
            if (ss00Sc.testType == 0) { testSettingName.text = "no targets"; }
            else if (ss00Sc.testType == 1) { testSettingName.text = "only moving"; }
            else if (ss00Sc.testType == 2) { testSettingName.text = "drone Lv1"; }
            else if (ss00Sc.testType == 3) { testSettingName.text = "drone Lv2"; }
            else if (ss00Sc.testType == 4) { testSettingName.text = "machine Lv1"; }
            else if (ss00Sc.testType == 5) { testSettingName.text = "machine Lv2"; }
            else if (ss00Sc.testType == 6) { testSettingName.text = "machine Lv3"; }
        }
    }

    /// <summary>
    /// デバッグ用
    /// </summary>
    public void setRight()
    {
        // Mirror of setLeft: steps up, stopping at 6, and relabels the panel the same way.
        if (ss00Sc.testType != 6)
        { ss00Sc.testType++; }

        if (config.gameLang == 0)
        {
            if (ss00Sc.testType == 0) { testSettingName.text = "ドローンなし"; }
            else if (ss00Sc.testType == 1) { testSettingName.text = "移動のみ"; }
            else if (ss00Sc.testType == 2) { testSettingName.text = "ドローンレベル１"; }
            else if (ss00Sc.testType == 3) { testSettingName.text = "ドローンレベル２"; }
            else if (ss00Sc.testType == 4) { testSettingName.text = "アーキテクチャ１"; }
            else if (ss00Sc.testType == 5) { testSettingName.text = "アーキテクチャ２"; }
            else if (ss00Sc.testType == 6) { testSettingName.text = "アーキテクチャ３"; }
        }
        else
        {
            if (ss00Sc.testType == 0) { testSettingName.text = "no targets"; }
            else if (ss00Sc.testType == 1) { testSettingName.text = "only moving"; }
            else if (ss00Sc.testType == 2) { testSettingName.text = "drone Lv1"; }
            else if (ss00Sc.testType == 3) { testSettingName.text = "drone Lv2"; }
            else if (ss00Sc.testType == 4) { testSettingName.text = "machine Lv1"; }
            else if (ss00Sc.testType == 5) { testSettingName.text = "machine Lv2"; }
            else if (ss00Sc.testType == 6) { testSettingName.text = "machine Lv3"; }
        }
    }

    /// <summary>
    /// Adds exactly one scenario component for each varMan.singleModeSelected value from 1 to 73,
    /// and none for any other value. Called from Start in mode 1 and from Update once in mode 3,
    /// and each call adds a new component.
    /// </summary>
    void loadScenarioData()
    {
        if (varMan.singleModeSelected == 1)
        {
            gameObject.AddComponent<TutorialRaceScene>();
        }
        else if (varMan.singleModeSelected == 2)
        {
            gameObject.AddComponent<LapLimitRaceScene>();
        }
        else if (varMan.singleModeSelected == 3)
        {
            gameObject.AddComponent<TimedBreakRaceScene>();
        }
        else if (varMan.singleModeSelected == 4)
        {
            gameObject.AddComponent<ThreeCpuRaceScene>();
        }
        else if (varMan.singleModeSelected == 5)
        {
            gameObject.AddComponent<CpuSwapRaceScene>();
        }
        else if (varMan.singleModeSelected == 6)
        {
            gameObject.AddComponent<TimedDroneRaceScene>();
        }
        else if (varMan.singleModeSelected == 7)
        {
            gameObject.AddComponent<FourCpuRaceScene>();
        }
        else if (varMan.singleModeSelected == 8)
        {
            gameObject.AddComponent<BreakCountRaceScene>();
        }
        else if (varMan.singleModeSelected == 9)
        {
            gameObject.AddComponent<WaypointLockRaceScene>();
        }
        else if (varMan.singleModeSelected == 10)
        {
            gameObject.AddComponent<RespawnFreeRaceScene>();
        }
        else if (varMan.singleModeSelected == 11)
        {
            gameObject.AddComponent<SixCpuRaceScene>();
        }
        else if (varMan.singleModeSelected == 12)
        {
            gameObject.AddComponent<ArBreakSpawnerA>();
        }
        else if (varMan.singleModeSelected == 13)
        {
            gameObject.AddComponent<WaypointLockSpawnerA>();
        }
        else if (varMan.singleModeSelected == 14)
        {
            gameObject.AddComponent<TimeLimitSpawnerA>();
        }
        else if (varMan.singleModeSelected == 15)
        {
            gameObject.AddComponent<RandomCpuSpawnerA>();
        }
        else if (varMan.singleModeSelected == 16)
        {
            gameObject.AddComponent<BreakCountSpawnerB>();
        }
        else if (varMan.singleModeSelected == 17)
        {
            gameObject.AddComponent<WaypointLockSpawnerB>();
        }
        else if (varMan.singleModeSelected == 18)
        {
            gameObject.AddComponent<TimeLimitLookSpawner>();
        }
        else if (varMan.singleModeSelected == 19)
        {
            gameObject.AddComponent<RandomCpuSpawnerB>();
        }
        else if (varMan.singleModeSelected == 20)
        {
            gameObject.AddComponent<HighAltitudeSpawner>();
        }
        else if (varMan.singleModeSelected == 21)
        {
            gameObject.AddComponent<WaypointLockSpawnerC>();
        }
        else if (varMan.singleModeSelected == 22)
        {
            gameObject.AddComponent<TimeLimitBreakSpawner>();
        }
        else if (varMan.singleModeSelected == 23)
        {
            gameObject.AddComponent<AirDropDroneRace>();
        }
        else if (varMan.singleModeSelected == 24)
        {
            gameObject.AddComponent<RandomCpuGridRace>();
        }
        else if (varMan.singleModeSelected == 25)
        {
            gameObject.AddComponent<RandomCpuGridSprint>();
        }
        else if (varMan.singleModeSelected == 26)
        {
            gameObject.AddComponent<WaypointLockedCpuRace>();
        }
        else if (varMan.singleModeSelected == 27)
        {
            gameObject.AddComponent<TimedBreakDroneRace>();
        }
        else if (varMan.singleModeSelected == 28)
        {
            gameObject.AddComponent<InfiniteBoostGridRace>();
        }
        else if (varMan.singleModeSelected == 29)
        {
            gameObject.AddComponent<CpuGridRaceFour>();
        }
        else if (varMan.singleModeSelected == 30)
        {
            gameObject.AddComponent<ThreeLapCpuGridRace>();
        }
        else if (varMan.singleModeSelected == 31)
        {
            gameObject.AddComponent<WaypointLockSprint>();
        }
        else if (varMan.singleModeSelected == 32)
        {
            gameObject.AddComponent<TimedStationaryDroneRace>();
        }
        else if (varMan.singleModeSelected == 33)
        {
            gameObject.AddComponent<BossArenaStage>();
        }
        else if (varMan.singleModeSelected == 34)
        {
            gameObject.AddComponent<CpuGridRaceAlt>();
        }
        else if (varMan.singleModeSelected == 35)
        {
            gameObject.AddComponent<TwoLapSyncDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 36)
        {
            gameObject.AddComponent<SingleLapWpLockSpawner>();
        }
        else if (varMan.singleModeSelected == 37)
        {
            gameObject.AddComponent<BreakDroneTimeLimitMission>();
        }
        else if (varMan.singleModeSelected == 38)
        {
            gameObject.AddComponent<BreakDroneLimitMission>();
        }
        else if (varMan.singleModeSelected == 39)
        {
            gameObject.AddComponent<HighSpawnSyncDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 40)
        {
            gameObject.AddComponent<QuadDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 41)
        {
            gameObject.AddComponent<ThreeLapWpLockSpawner>();
        }
        else if (varMan.singleModeSelected == 42)
        {
            gameObject.AddComponent<BreakDroneTimeLimitSpawner>();
        }
        else if (varMan.singleModeSelected == 43)
        {
            gameObject.AddComponent<ThreeCpuSyncSpawner>();
        }
        else if (varMan.singleModeSelected == 44)
        {
            gameObject.AddComponent<FourCpuSyncSpawner>();
        }
        else if (varMan.singleModeSelected == 45)
        {
            gameObject.AddComponent<FourCpuRaceSpawner>();
        }
        else if (varMan.singleModeSelected == 46)
        {
            gameObject.AddComponent<HighPassiveDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 47)
        {
            gameObject.AddComponent<BreakDroneTimeLimitRace>();
        }
        else if (varMan.singleModeSelected == 48)
        {
            gameObject.AddComponent<BreakDroneTimedRace>();
        }
        else if (varMan.singleModeSelected == 49)
        {
            gameObject.AddComponent<SyncedDroneSpawnerA>();
        }
        else if (varMan.singleModeSelected == 50)
        {
            gameObject.AddComponent<NumberedDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 51)
        {
            gameObject.AddComponent<LowPassiveDroneSpawner>();
        }
        else if (varMan.singleModeSelected == 52)
        {
            gameObject.AddComponent<BreakDroneLapRace>();
        }
        else if (varMan.singleModeSelected == 53)
        {
            gameObject.AddComponent<BossStageController>();
        }
        else if (varMan.singleModeSelected == 54)
        {
            gameObject.AddComponent<SyncedDroneSpawnerB>();
        }
        else if (varMan.singleModeSelected == 55)
        {
            gameObject.AddComponent<DroneL02Spawner>();
        }
        else if (varMan.singleModeSelected == 56)
        {
            gameObject.AddComponent<PassiveDroneSpawnerSet18>();
        }
        else if (varMan.singleModeSelected == 57)
        {
            gameObject.AddComponent<TimeLimitedDroneRace>();
        }
        else if (varMan.singleModeSelected == 58)
        {
            gameObject.AddComponent<BoostInfinityDroneRace>();
        }
        else if (varMan.singleModeSelected == 59)
        {
            gameObject.AddComponent<FourLapDroneRace>();
        }
        else if (varMan.singleModeSelected == 60)
        {
            gameObject.AddComponent<ElevatedDroneRace>();
        }
        else if (varMan.singleModeSelected == 61)
        {
            gameObject.AddComponent<WaypointLockDroneRace>();
        }
        else if (varMan.singleModeSelected == 62)
        {
            gameObject.AddComponent<ScoredTimedDroneRace>();
        }
        else if (varMan.singleModeSelected == 63)
        {
            gameObject.AddComponent<LookAtTargetDroneRace>();
        }
        else if (varMan.singleModeSelected == 64)
        {
            gameObject.AddComponent<StandardDroneRace>();
        }
        else if (varMan.singleModeSelected == 65)
        {
            gameObject.AddComponent<BreakCountDroneRace>();
        }
        else if (varMan.singleModeSelected == 66)
        {
            gameObject.AddComponent<SingleLapWaypointRace>();
        }
        else if (varMan.singleModeSelected == 67)
        {
            gameObject.AddComponent<MultiDroneRaceControl>();
        }
        else if (varMan.singleModeSelected == 68)
        {
            gameObject.AddComponent<BossBattleControl>();
        }
        else if (varMan.singleModeSelected == 69)
        {
            gameObject.AddComponent<PopSequenceRaceControlA>();
        }
        else if (varMan.singleModeSelected == 70)
        {
            gameObject.AddComponent<PopSequenceRaceControlB>();
        }
        else if (varMan.singleModeSelected == 71)
        {
            gameObject.AddComponent<SingleCpuRaceControl>();
        }
        else if (varMan.singleModeSelected == 72)
        {
            gameObject.AddComponent<TwoSpawnRaceControl>();
        }
        else if (varMan.singleModeSelected == 73)
        {
            gameObject.AddComponent<BossOnlyControl>();
        }
    }

    void setContainer()
    {
        // The nested ifs search by name only while a slot is empty. Each search calls
        // GameObject.Find twice, once to test and once to store.
        if(arContainer[0] == null)
        if (GameObject.Find("1000") != null)
        {
            arContainer[0] = GameObject.Find("1000"); //ウゥブラ2　PS3
        }

        if (arContainer[1] == null)
        if (GameObject.Find("2000") != null)
        {
            arContainer[1] = GameObject.Find("2000"); //スカデリ　PS1
        }

        if (arContainer[2] == null)
        if (GameObject.Find("3000") != null)
        {
            arContainer[2] = GameObject.Find("3000"); //パタパタ　PS3
        }

        if (arContainer[3] == null)
        if (GameObject.Find("4000") != null)
        {
            arContainer[3] = GameObject.Find("4000"); //メタポ　PS2
        }

        if (arContainer[4] == null)
        if (GameObject.Find("5000") != null)
        {
            arContainer[4] = GameObject.Find("5000"); //ハウビー　PS2
        }
    }

    void funcSyncHealth()
    {
        // Each found object must carry a basicCPU component, since its health is read without
        // checking. Slots still null keep their previous value.
        if(arContainer[0] != null){
            arHealthMaster[0] = arContainer[0].GetComponent<basicCPU>().health;
        }
        if (arContainer[1] != null){
             arHealthMaster[1] = arContainer[1].GetComponent<basicCPU>().health;
        }
        if (arContainer[2] != null){
             arHealthMaster[2] = arContainer[2].GetComponent<basicCPU>().health;
        }
        if (arContainer[3]  != null){
            arHealthMaster[3] = arContainer[3].GetComponent<basicCPU>().health;
        }
        if (arContainer[4]  != null){
             arHealthMaster[4] = arContainer[4].GetComponent<basicCPU>().health;
        }
    }

    [RPC]
    void missionFinishSync(int scs)
    {
        // Setting onceSw here stops this client from sending its own finish code later in Update.
        onceSw = true;
        // Code 0 ends the race locally: it stops raceStart, sets raceEnd, puts the player's
        // "ready" back to "0" and may play a voice.
        if (scs ==0)
        {
            Debug.Log("running RPC : MFS(true)");
            ExitGames.Client.Photon.Hashtable customPlayerProperties = new ExitGames.Client.Photon.Hashtable();
            forceMissionFinish = 1;
            btlUImanage.raceStart = false;
            btlUImanage.raceEnd = true;
            //PhotonをEndに //Photon送（Endに）

            customPlayerProperties["ready"] = 0 + ""; //JSONに送るとき０しか受け付けない
            // Lowering "ready" below "2" also means a later readiness check would no longer see
            // this player as ready.
            PhotonNetwork.player.SetCustomProperties(customPlayerProperties);

            if (config.supportVoice != 0)
            {
                // Japanese voices are chosen by offset, for example supportVoice 3 plays 62, and
                // any other language always plays 77. A supportVoice of 0 plays nothing.
                int voiceNumf = config.supportVoice + 59;
                if (config.gameLang != 0) { voiceNumf = 77;  }
                SoundManager.Instance.PlayVoice(voiceNumf);
            }
        }else if(scs == 1)
        {
            // Code 1 sets raceEnd but leaves raceStart unchanged, so health syncing in Update can
            // keep running.
            forceMissionFinish = 2;
            btlUImanage.raceEnd = true ;

        }else if (scs == 2)
        {
            // Code 2 only records the state and leaves race flags and player properties alone.
            forceMissionFinish = 3;
        }
    }

    [RPC]
    void droneBreak()
    {
        // Takes the first object tagged "drone". At least one must exist on the receiving client,
        // and if several exist only one is affected.
        GameObject drd = GameObject.FindGameObjectWithTag("drone");
        drd.GetComponent<basicDrone>().health = 0;
        // Sets rpcSendThrough along with zeroing health on the same basicDrone.
        drd.GetComponent<basicDrone>().rpcSendThrough = true;
    }

    [RPC]
    void syncHealth2(int num, float currentHealth)
    {
        // arContainer[num] must already have been found on this client, and num must be 0 to 4, or
        // the write throws.
        arContainer[num].GetComponent<basicCPU>().health = currentHealth;
    }

}
