/*
 * Runs the pre-race matchmaking screen. Start clamps the player level, sorts the player into a
 * limit band from 1 to 7, stores overweight values read from SQLite, and then either builds a
 * one-player offline room and loads the race scene at once, or connects to Photon. Once in the
 * lobby, OnJoinedLobby publishes the player properties. Update then checks the connection state
 * every frame: it searches for a room with a matching limit, creates one after time limits pass,
 * or creates or joins a private room for match types 1 and 2. Inside a room, Update sets
 * roomMoveSw; the master then picks a map and sends moveRoomScene to all clients, which load scene
 * 2.
 */
using UnityEngine;
using System.Collections;

public class lobbyMain : Photon.MonoBehaviour {

	//ロビー内で入力したルーム情報
    string selectMapCode;
	/// <summary>
	/// Built again from scratch each time a room is created, so properties from an earlier attempt
	/// never carry over.
	/// </summary>
	ExitGames.Client.Photon.Hashtable customRoomProperties;
	/// <summary>
	/// For online play this is only built in OnJoinedLobby (offline play uses offLineConnect), and
	/// later code writes "pID" into it, so those room callbacks rely on one of the two having run
	/// first.
	/// </summary>
	ExitGames.Client.Photon.Hashtable customPlayerProperties;
    string tempColCode;
    /// <summary>
    /// Passed to CreateRoom so these room properties appear in the lobby's RoomInfo entries;
    /// searchBetterRoom reads "map" and "limit" from them.
    /// </summary>
    string[] roomPropsInLobby = new string[] { "map", "limit", "scnMv", "smNum" };

    //DB参照
    private SQLiteDB db;
    /// <summary>
    /// Set in Start according to platform, before calcOverWeight and offLineConnect open the
    /// database with it.
    /// </summary>
    private string dbpath;

    //レベル共通変数
    #region
    //現在プレイヤーレベルでの参加可能レベル
    float myRankNum; 
	public GameObject introText;

    //テキスト配列
    string[] mesTextArray = new string[]{"適正レベルのルームを検索しています",    //0
                                           "ルームが存在しないため、自分で作成します", //1
                                           "プレイヤーを待っています",                 //2
                                           "適正レベル外のルームへ強制入室します",     //3
                                           string.Empty,
                                           string.Empty
    };
    /// <summary>
    /// English counterpart of mesTextArray with the same indices; config.gameLang 0 selects the
    /// Japanese array and any other value selects this one. Update only uses indices 0 to 3.
    /// </summary>
    string[] mesTextArray2 = new string[]{ "Searching for rooms of a suitable level...",
                                            "As there are no rooms available, one will be created.",
                                            "Waiting for players...",
                                            "Manually entering a room of an unsuitable level...",
                                            string.Empty,
                                            string.Empty
    };
    public UILabel mesTextObj;
    //4,5は空にしとこう

    //共通UI
    public UISprite progressBar;
    /// <summary>
    /// Seconds since Start; it stops growing at the first value of 70 or more. Update uses it for
    /// its phases: up to 30 s it looks for an exact limit match, from 30 to 38 s it takes the
    /// nearest limit, after 38 s it creates a room, and in a room it closes after 40 s with 3
    /// players or after 65 s with 2.
    /// </summary>
    float progressTimer;
    /// <summary>
    /// Matchmaking band from 1 to 7, computed once in Start and compared as a string with each
    /// room's "limit" property.
    /// </summary>
    int myLimit;
    /// <summary>
    /// Counts up to one second so that the lobby search and room creation run at most about once
    /// per second, not every frame.
    /// </summary>
    private float searchTimer;
    private string myQuickMap;
    /// <summary>
    /// One tip is picked at random in Start. This Japanese list and the English list are indexed by
    /// their own Length, so the lists do not need the same number of entries.
    /// </summary>
    string[] loadingText = new string[] { "*TIPS*\nレベルが上がるとレース後の獲得経験値・獲得賞金が増加します。",
                                          "*TIPS*\n当たっていないはずなのにダメージを受けたときは\nスナイパーの狙撃か見えないトラップを疑いましょう。",
                                          "*TIPS*\n状況に応じて、様々なパーツの組み合わせを試してみましょう。",
                                          "*TIPS*\nメイン画面やアセンブル画面の「田」をタップすると、\nじっくり機体を眺めることが出来ます。",
                                          "*TIPS*\n動作は重たくなりますが、エトセトラから画質設定を「高」にすると、\nマシンが光輝き、ブレイク時を含めた各種演出が強化されます。",
                                          "*TIPS*\n画質設定にて「高」から更に右を選択すると、細かく設定可能な詳細設定画面が出現します。\n最高画質設定は詳細設定でのみ可能です。",
                                          "*TIPS*\nエトセトラから画質設定を「低」にすると、\n負荷低減のため、レース中の機体カラーが全プレイヤー同一になります。",
                                          "*TIPS*\nデータ量をオーバーせず、余裕を持たせると、\nエネルギー回復速度と耐久力が上昇します。",
                                          "*TIPS*\nブレードは高い威力を持ち、軽量機体であれば一撃でブレイクできますが、接近する都合上使い勝手は良くありません。",
                                          "*TIPS*\n攻撃の命中率には弾速が大きく関係します。\n自分のスピードが上乗せされるため、より速いスピードで攻撃すると命中しやすくなります。",
                                          "*TIPS*\nロック距離が長いほど両腕武器の誘導性能は向上します。", 
                                          "*TIPS*\n機体のデータ重量によって、被弾時の安定性は大きく差があります。",
                                          "*TIPS*\nサルベージミッションを二人でプレイした場合、一人よりも若干難度が上昇し、かつ得られる対価は減少します。",
                                          "*TIPS*\nオプション以外のパーツには損傷度が存在します。\nこれはレースをする度に上昇し、100%になると修復するまでそのパーツを使用することはできません。",
                                          "*TIPS*\n汚染度はサルベージミッションでのみ上昇します。\nタイムアタックやオンライン対戦は含まれません。",
                                          "*TIPS*\nドローンは非力ですが、システムエラーなどの特殊効果がほとんど通用しません。"
                                        };
    string[] loadingText2 = new string[] { "*TIPS*\nAs you gain levels, you'll earn more experience points and prize money after races.",
                                          "*TIPS*\nIf you get hit when you think you shouldn't have,\nbe on the lookout for snipers and invisible traps.",
                                          "*TIPS*\nTry various combinations of parts to adapt to different situations.",
                                          "*TIPS*\nTap the '田' symbol on the main screen or assembly screen to get a closer look at your unit.",
                                          "*TIPS*\nWhile it will increase memory usage, by setting the quality to 'Beautiful' in the Other Options menu, \nmachines will shine brightly and there will be stronger effects during a Break.",
                                          "*TIPS*\nAfter selecting 'Beautiful' quality, more detailed settings will appear to the right.\nThe highest quality settings can only be done from these options.",
                                          "*TIPS*\nBy setting quality to 'Simple' in the Other Options menu, \nmemory use will be reduced, and all players will appear the same color.",
                                          "*TIPS*\nIf you avoid going over the Data Load limit, \nEnergy regeneration speed and Endurance will be increased.",
                                          "*TIPS*\nBlade weapons are powerful, \nso even lightweight machines can cause a Break with one attack, \nbut it can be difficult to get in range to use it.",
                                          "*TIPS*\nYour attack accuracy is heavily affected by Bullet Speed. \nIt's added on to your own speed, making it easier to land attacks when going faster.",
                                          "*TIPS*\nThe homing for weapons on either arm will improve with larger a larger lock-on range.", 
                                          "*TIPS*\nTaking an attack will cause different amounts of instability depending on the unit's Data Load.",
                                          "*TIPS*\nWhen doing a 2-player salvage mission, \nthe difficulty will be slightly higher than going solo, with slightly less compensation.",
                                          "*TIPS*\nAside from Optional Parts, parts will have a Damage Level. \nIt will increase during races, and at 100% it can no longer be used until repaired.",
                                          "*TIPS*\nContamination Level will only increase on Salvage missions.\nIt doesn't occur during Time Attack or Online Battles."
                                        };
    public UILabel loadingTips;
    /// <summary>
    /// Once true, it stays true for this scene. Every frame after that, Update handles the scene
    /// change.
    /// </summary>
    private bool roomMoveSw;
    /// <summary>
    /// Seconds since roomMoveSw became true; the master waits until this passes 3 before sending
    /// moveRoomScene.
    /// </summary>
    private float roomMoveTimer;

    //photonView用
    public PhotonView myPV;
    /// <summary>
    /// Empty until the master picks the race map. While it is non-empty, the master skips picking
    /// again on later frames.
    /// </summary>
    private string decideMapName;
    #endregion
    void Start () {
        // Resets the battle UI state first, so values from an earlier race do not leak into this
        // matchmaking session.
        btlUImanage.initilizeVariable();
		//introテキストオブジェクト出現
		if(varMan.playMode == 0){
			introText.SetActive(true);
            varMan.snglSelectClass = 1;
        }
        //レベル上限
        if (varMan.playerLv > config.levelCap) {
            varMan.playerLv = config.levelCap;
        }
        else if(varMan.playerLv < 0)
        {
            varMan.playerLv = 1;
        }

        //レベル差マッチング制御
        int myRank = varMan.playerLv + varMan.winPer - 20;
        // Clamping to at least 1 makes the last branch below catch every remaining value, so
        // myLimit is always set to a value from 1 to 7.
        if(myRank < 1) { myRank = 1; }
        if (myRank >= 40) { myLimit = 7; }
        else if (myRank >= 35) { myLimit = 6; }
        else if (myRank >= 30) { myLimit = 5; }
        else if (myRank >= 25) { myLimit = 4; }
        else if (myRank >= 20) { myLimit = 3; }
        else if (myRank >= 15) { myLimit = 2; }
        else if (myRank >= 1) { myLimit = 1; }

        if (config.gameLang == 0)
        {
            // Random.Range with int arguments excludes the upper bound, so the index is always
            // valid for the array it reads.
            loadingTips.text = loadingText[Random.Range(0, loadingText.Length)];
        }
        else
        {
            loadingTips.text = loadingText2[Random.Range(0, loadingText2.Length)];
        }
		
		//ゲージタイマー初期化
        progressTimer = 0f;
        searchTimer = 0f;
    
		//オフラインモード解除
		PhotonNetwork.offlineMode = false;

        //マップ取得orモードセレクト
        selectMapCode = varMan.selectMapCode;
        // An empty value means no map has been decided yet (see the roomMoveSw block in Update).
        decideMapName = string.Empty;

        //DBアクセス
        db = new SQLiteDB();
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the database is opened from a copy under persistentDataPath. Other
            // platforms read the bundled file in streamingAssetsPath in place.
            dbpath = Application.persistentDataPath + "/gameDataCopyed.db";
        }
        else
        {
            dbpath = Application.streamingAssetsPath + "/gameData.db";
        }

        //保険
        if (varMan.prtsBody.Substring(2) == "bk")
        {
            varMan.prtsBody = "0100";
        }
        if (varMan.prtsLeg.Substring(2) == "bk")
        {
            varMan.prtsLeg = "0100";
        }
        if (varMan.prtsBack.Substring(2) == "bk")
        {
            varMan.prtsBack = "0100";
        }
        if (varMan.prtsLarm.Substring(2) == "bk")
        {
            varMan.prtsLarm = "0100";
        }
        if (varMan.prtsRarm.Substring(2) == "bk")
        {
            varMan.prtsRarm = "0100";
        }
        if (varMan.prtsSub.Substring(2) == "bk")
        {
            varMan.prtsSub = "0100";
        }

        //選択した機体での自分のパーツ情報をまとめる、上から連結させていく、順に続けて読めば方向がわかる
        varMan.prtsCode = varMan.prtsBody.Substring(0, 2) + varMan.prtsLeg.Substring(0, 2) + varMan.prtsBack.Substring(0, 2) + varMan.prtsLarm.Substring(0, 2) + varMan.prtsRarm.Substring(0, 2);
        // Must run after dbpath is set, because it opens the database.
        calcOverWeight();

        // Offline when config.photonOffLine is set or when playMode is 99, 1 or 2: offLineConnect
        // builds a local room and loads scene 3 right away. playMode 3 and every other mode make
        // the same online connect call.
        if (config.photonOffLine || varMan.playMode == 99 ||  varMan.playMode == 1 || varMan.playMode == 2)
        {
			PhotonNetwork.offlineMode = true;
            offLineConnect();
		}else if(varMan.playMode == 3)
        {
            PhotonNetwork.ConnectUsingSettings(config.gameVer);
        }else{
            PhotonNetwork.ConnectUsingSettings(config.gameVer);
        }
        //オンラインでのランキングがあれば、付与
        if(varMan.myOnlineRanking > 0)
        {
            // A positive online ranking is shown as a prefix in front of the player name;
            // otherwise the plain name is used.
            PhotonNetwork.playerName = "【RANK#" + varMan.myOnlineRanking + "】" + varMan.playerName;
        }else
        {
            PhotonNetwork.playerName = varMan.playerName;
        }

        //ルーム移動用
        roomMoveSw = false;
        roomMoveTimer = 0f;

    }

    //ロビーに入室後のみ、CP値を格納する
    void OnJoinedLobby() {

        // Every value is stored as a string; Update and searchBetterRoom read them back with
        // ToString and int.Parse. These properties are set on the local player while in the lobby,
        // so they are already present when a room is joined.
        customPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        customPlayerProperties.Add("ready", "0");   //準備完了フラグ
        customPlayerProperties.Add("pID", "0");       //入室位置
        customPlayerProperties.Add("ping", "0");      //ping値
        customPlayerProperties.Add("time", "00");   //タイム
        customPlayerProperties.Add("rank", "0");      //順位

        // When option 22 is on, a fixed parts code of the same 10-character length is published
        // instead of the player's own prtsCode.
        if (varMan.optionUsing[22])
        {
            customPlayerProperties.Add("parts", "0101010101");  //パーツ
        }
        else
        {
            customPlayerProperties.Add("parts", varMan.prtsCode);
        }
        customPlayerProperties.Add("col", varMan.prtsColor);    //パーツの色情報リスト
        customPlayerProperties.Add("lv", varMan.playerLv.ToString()); //クォータービュー用レベル
        //ユーザー名とマップ
        customPlayerProperties.Add("id", varMan.kiiUserName);   //kiiユーザーネーム兼ユーザーID
        customPlayerProperties.Add("map", varMan.selectMapCode);
        customPlayerProperties.Add("pos", "00000");
        PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);
    }

    //入室後
    void OnJoinedRoom() {
        if (varMan.playMode == 0)
        {
            // In playMode 0, every room join writes pID "0" and makes this client the master,
            // including after OnPhotonRandomJoinFailed has written "1" just before creating a
            // room.
            customPlayerProperties["pID"] = "0";     //入室位置を保存
            PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }

    }

    // 入室できなかったらここが呼ばれる、ルーム作成 create
    void OnPhotonRandomJoinFailed() {
        // Marks this player as the room creator with pID "1" before creating the room. The
        // properties set here are map, limit, smNum and, for map 10, bs.
        customPlayerProperties["pID"] = "1";     //入室位置を保存
        PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);

        //部屋名を0～100までのランダム値に
        string randomRoomName = UnityEngine.Random.Range(0f, 100f).ToString();

        customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        //マップ名
        customRoomProperties.Add("map", selectMapCode);
        //リミット
        customRoomProperties.Add("limit", myLimit.ToString());
        //小隊人数
        customRoomProperties.Add("smNum","0000");    //末尾は小隊員に分配する敵の数
        //オブジェクト復元情報のシード値
        if (varMan.selectMapCode == "10")
        {
            // Random.Range with int arguments returns 0 or 1, and that value is stored as the "bs"
            // seed for map 10.
            int blockState = UnityEngine.Random.Range(0, 2);
            customRoomProperties.Add("bs", blockState.ToString());
        } 

        // Arguments in order: a visible and open room, at most 5 players, the properties above,
        // and the lobby-listed keys from roomPropsInLobby.
        PhotonNetwork.CreateRoom(randomRoomName, true, true, 5, customRoomProperties, roomPropsInLobby);
    }

    //入室失敗した時のコールバック
    void OnPhotonJoinRoomFailed()
    {
        //強制退出
        if (varMan.onlineMatchType == 1 || varMan.onlineMatchType == 2)
        {
            varMan.alertStack[0] = 14;
            PhotonNetwork.Disconnect();
            Application.LoadLevel(6);
        }
    }

    void Update() {
        if(progressTimer < 70f) { progressTimer += Time.deltaTime; }
        // Compares the connection state by its enum name. This branch covers public matchmaking in
        // playMode 0 while waiting in the lobby.
        if (PhotonNetwork.connectionStateDetailed.ToString() == "JoinedLobby" && varMan.playMode == 0)
        {
            // Phase one lasts the first 30 seconds and only runs for match type 0.
            if (progressTimer <= 30f) {
                if (varMan.onlineMatchType == 0)
                {
                    searchTimer += Time.deltaTime;
                    if (searchTimer > 1)
                    {
                        if (config.gameLang == 0)
                        {
                            mesTextObj.text = mesTextArray[0];
                        }
                        else
                        {
                            mesTextObj.text = mesTextArray2[0];
                        }
                        searchTimer = 0;
                        // If any rooms exist, it looks for an exact limit match on any map. If
                        // none is found, nothing happens and the search runs again a second later.
                        if (PhotonNetwork.countOfRooms > 0)
                        {
                            if (varMan.onlineMatchType == 0)
                            {
                                searchBetterRoom(true, false);
                            }
                        }
                        else
                        {
                            // When no rooms exist at all, a room is created right away with the
                            // same property layout as the timed creation below.
                            if (config.gameLang == 0)
                            {
                                mesTextObj.text = mesTextArray[1];
                            }
                            else
                            {
                                mesTextObj.text = mesTextArray2[1];
                            }
                            //部屋名を0～100までのランダム値に
                            customPlayerProperties["pID"] = "1";     //入室位置を保存
            			    PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);
                            string randomRoomName = UnityEngine.Random.Range(0f, 100f).ToString();

            			    customRoomProperties = new ExitGames.Client.Photon.Hashtable();
                            if (varMan.onlineMatchType == 0)
                            {
                                customRoomProperties.Add("map", selectMapCode);
                            }
                            customRoomProperties.Add("limit", myLimit.ToString());
                            customRoomProperties.Add("scnMv", "0");
                            customRoomProperties.Add("smNum", "0000");
                            //オブジェクト復元情報のシード値
                            if (varMan.selectMapCode == "10")
                            {
                                int blockState = UnityEngine.Random.Range(0, 2);
                                customRoomProperties.Add("bs", blockState.ToString());
                            }



            			    PhotonNetwork.CreateRoom(randomRoomName, true, true, 5, customRoomProperties, roomPropsInLobby);
                        }
                    }
                }
            }
            else if (progressTimer > 30f && varMan.playMode == 0 && varMan.onlineMatchType == 0)
            {
                searchTimer += Time.deltaTime;
                if (searchTimer > 1)
                {
                    searchTimer = 0f;
                    // After 38 seconds the client stops searching and creates its own room. For
                    // example, at t = 39 s it creates one. This repeats each second while the
                    // state is still JoinedLobby.
                    if(progressTimer > 38f)
                    {
                        if (config.gameLang == 0)
                        {
                            mesTextObj.text = mesTextArray[1];
                        }
                        else
                        {
                            mesTextObj.text = mesTextArray2[1];
                        }
                        //部屋名を0～100までのランダム値に
                        customPlayerProperties["pID"] = "1";     //入室位置を保存
                        PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);
                        string randomRoomName = UnityEngine.Random.Range(0f, 100f).ToString();

                        customRoomProperties = new ExitGames.Client.Photon.Hashtable();
                        if (varMan.onlineMatchType == 0)
                        {
                            customRoomProperties.Add("map", selectMapCode);
                        }
                        customRoomProperties.Add("limit", myLimit.ToString());
                        customRoomProperties.Add("scnMv", "0");
                        customRoomProperties.Add("smNum", "0000");

                        //オブジェクト復元情報のシード値
                        if (varMan.selectMapCode == "10")
                        {
                            int blockState = UnityEngine.Random.Range(0, 2);
                            customRoomProperties.Add("bs", blockState.ToString());
                        }

                        PhotonNetwork.CreateRoom(randomRoomName, true, true, 5, customRoomProperties, roomPropsInLobby);
                    }
                    else
                    {
                        // Between 30 and 38 seconds the message says a room outside the player's
                        // level will be joined. searchBetterRoom is then called with abs true, so
                        // the nearest limit is accepted.
                        if (config.gameLang == 0)
                        {
                            mesTextObj.text = mesTextArray[3];
                        }
                        else
                        {
                            mesTextObj.text = mesTextArray2[3];
                        }

                        if (PhotonNetwork.countOfRooms > 0)

                        {
                            searchBetterRoom(true, true);
                        }
                    }
                }
            }
        }else if(PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            if (varMan.playMode == 0 || varMan.playMode == 3)
            {
                if (varMan.onlineMatchType == 0)
                {
                    if (config.gameLang == 0)
                    {
                        mesTextObj.text = mesTextArray[2] + " 現在：" + PhotonNetwork.room.playerCount + "人";
                    }
                    else
                    {
                        mesTextObj.text = mesTextArray2[2] + " currently：" + PhotonNetwork.room.playerCount + " players";
                    }
                    // Closing rules: after 65 s, 2 players are enough; before that, more than 40 s
                    // with 3 players is needed. For example, at t = 45 s a room with 3 players
                    // closes, but one with 2 waits until 65 s.
                    if (progressTimer > 65f)
                    {
                        //ゲージが満タンに近づいてしかも部屋の人数が2人以上で強制遷移
                        if (PhotonNetwork.room.playerCount >= 2 && !roomMoveSw)
                        {
                            // Sets scnMv to "1" in the shared room properties so that the other
                            // clients notice the close. Closing and hiding the room stops any new
                            // joins.
                            ExitGames.Client.Photon.Hashtable setProp = PhotonNetwork.room.customProperties;
                            setProp["scnMv"] = "1";
                            PhotonNetwork.room.SetCustomProperties(setProp);
                            PhotonNetwork.room.open = false;
                            PhotonNetwork.room.visible = false;
                            roomMoveSw = true;
                        }
                    }
                    else
                    {

                        if (progressTimer > 40f && PhotonNetwork.room.playerCount >= 3 && !roomMoveSw)
                        {
                            ExitGames.Client.Photon.Hashtable setProp = PhotonNetwork.room.customProperties;
                            setProp["scnMv"] = "1";
                            PhotonNetwork.room.SetCustomProperties(setProp);
                            PhotonNetwork.room.open = false;
                            PhotonNetwork.room.visible = false;
                            roomMoveSw = true;
                        }
                    }
                    //人数が満員の時もスルー
                    if (PhotonNetwork.room.playerCount >= 5 && !roomMoveSw)
                    {
                        ExitGames.Client.Photon.Hashtable setProp = PhotonNetwork.room.customProperties;
                        setProp["scnMv"] = "1";
                        PhotonNetwork.room.SetCustomProperties(setProp);
                        PhotonNetwork.room.open = false;
                        PhotonNetwork.room.visible = false;
                        roomMoveSw = true;
                    }

                    //ルームプロパティにシーンが移動するフラグが立っている場合はスルー
                    if (PhotonNetwork.room.customProperties["scnMv"].ToString() == "1" && !roomMoveSw)
                    {
                        roomMoveSw = true;
                    }
                }else if (varMan.onlineMatchType == 1 || varMan.onlineMatchType == 2 && !roomMoveSw)
                {
                    // Private match types switch as soon as they are in a room, with no player
                    // count or time rules.
                    roomMoveSw = true;
                }
            }
        }
        //保険
        if (PhotonNetwork.connectionStateDetailed.ToString() == "JoinedLobby")
        {
            if (varMan.playMode == 0 || varMan.playMode == 3)
            {
                int myDifNum = 0;
                int mindif = 99;
                if (varMan.onlineMatchType == 1)
                {
                    string randomRoomName = varMan.kiiUserName; //ユーザーIDをルーム名にする

                    customRoomProperties = new ExitGames.Client.Photon.Hashtable();

                    customRoomProperties.Add("map", selectMapCode);
                    customRoomProperties.Add("scnMv", "0");
                    //キャンペーンモードとサルベージモードのの分岐
                    if (varMan.playMode == 0)
                    {
                        customRoomProperties.Add("smNum", "0000");
                        //オブジェクト復元情報のシード値
                        if (varMan.selectMapCode == "10")
                        {
                            int blockState = UnityEngine.Random.Range(0, 2);
                            customRoomProperties.Add("bs", blockState.ToString());
                        }
                        // Private playMode 0 room: not visible in the lobby, open, at most 5
                        // players.
                        PhotonNetwork.CreateRoom(randomRoomName, false, true, 5, customRoomProperties, roomPropsInLobby);
                    }
                    else
                    {
                        // For playMode 3, smNum is the two-digit singleModeSelected followed by
                        // the two-digit snglSelectClass. For example, 7 and 1 give "0701"; only
                        // values below 10 are padded.
                        string smNumPad;
                        if (varMan.singleModeSelected < 10)
                        {
                            smNumPad = "0" + varMan.singleModeSelected;
                        }
                        else
                        {
                            smNumPad = varMan.singleModeSelected.ToString();
                        }
                        string snglSelectClassPad;
                        if (varMan.snglSelectClass < 10)
                        { snglSelectClassPad = "0" + varMan.snglSelectClass; }
                        else
                        {
                            snglSelectClassPad = varMan.snglSelectClass.ToString();
                        }
                        customRoomProperties.Add("smNum", smNumPad + snglSelectClassPad);
                        string modeChange = "0";
                        // bs is "1" when singleModeSelected is above 60, otherwise "0".
                        if (varMan.singleModeSelected > 60)
                        {
                            modeChange = "1";
                        }
                        customRoomProperties.Add("bs", modeChange);


                        // The playMode 3 private room allows only 2 players.
                        PhotonNetwork.CreateRoom(randomRoomName, false, true, 2, customRoomProperties, roomPropsInLobby);
                    }
                    
                }
                else if (varMan.onlineMatchType == 2)
                {
                    PhotonNetwork.JoinRoom(btlUImanage.friendID);
                }
            }
        }

        if(roomMoveSw)
        {
            roomMoveTimer += Time.deltaTime;
            if (varMan.onlineMatchType == 0)
            {
                //マスターの時は、シーン遷移の情報をまとめる
                if (PhotonNetwork.isMasterClient)
                {
                    // On the master, the race map is picked once. Every player's "map" property
                    // goes into an array sized by room.playerCount, filled in playerList order,
                    // and one entry is chosen at random.
                    ExitGames.Client.Photon.Hashtable setProp = PhotonNetwork.room.customProperties;
                    if (setProp["map"] != null && decideMapName == string.Empty)
                    {
                        //判定地点
                        string[] enemiesMap = new string[PhotonNetwork.room.playerCount];
                        int memberCount = 0;
                        foreach (PhotonPlayer playerData in PhotonNetwork.playerList)
                        {
                            //情報の引き抜き
                            enemiesMap[memberCount] = playerData.customProperties["map"].ToString();
                            memberCount += 1;
                        }
                        decideMapName = enemiesMap[Random.Range(0, enemiesMap.Length)];
                        // For maps "2", "3" and "5", Random.Range(0, 100) returns 0 to 99, so 49
                        // of its 100 values are above 50. In those cases the code is multiplied by
                        // 10, so "2" becomes "20".
                        if (decideMapName == "2" || decideMapName == "3" || decideMapName == "5")
                        {
                            if (50 < Random.Range(0, 100))
                            {
                                decideMapName = (int.Parse(decideMapName) * 10).ToString();
                            }
                        }
                        // The chosen map is written back into the room's "map" property, and that
                        // non-empty value stops the map from being picked again.
                        setProp["map"] = decideMapName;
                        PhotonNetwork.room.SetCustomProperties(setProp);
                        //3秒待ってから
                    }
                    // Once 3 seconds have passed since the switch, the RPC is sent to every client
                    // on each frame until the scene unloads.
                    if (roomMoveTimer > 3.0f)
                    {
                        myPV.RPC("moveRoomScene", PhotonTargets.All, decideMapName);
                    }
                }
                else
                {
                    // Non-master clients send changeRoomMoveSwitch to the others on each frame
                    // while the switch is on.
                    myPV.RPC("changeRoomMoveSwitch", PhotonTargets.Others);
                }
            }
            else
            {
                // Private matches load scene 2 directly, keeping the map code already in
                // varMan.selectMapCode.
                Application.LoadLevel(2);
            }
        }
    }

        void offLineConnect()
        {
        // Builds a one-player room for offline play. Unlike OnJoinedLobby, it sets pID to "1" and
        // publishes no id, lv, map or pos properties.
        customPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        customPlayerProperties.Add("ready", "0");   //準備完了フラグ
        customPlayerProperties.Add("pID", "1");       //入室位置
        customPlayerProperties.Add("ping", "0");      //ping値
        customPlayerProperties.Add("time", "00");   //タイム
        customPlayerProperties.Add("rank", "0");      //順位
        customPlayerProperties.Add("parts", varMan.prtsCode);  //パーツ
        customPlayerProperties.Add("col", varMan.prtsColor);    //パーツの色情報リスト

        //カスタムプロパティに機体情報を挿入
        PhotonNetwork.SetPlayerCustomProperties(customPlayerProperties);

        //部屋名を0～100までのランダム値に
        string randomRoomName = UnityEngine.Random.Range(0f, 100f).ToString();

        customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        //マップ情報
        customRoomProperties.Add("map", selectMapCode);

        //部屋を作る
        PhotonNetwork.CreateRoom(randomRoomName, true, true, 1, customRoomProperties, roomPropsInLobby);
        // Maps a course code to a scene resource path. A code not listed here leaves
        // btlUImanage.mapName as it was.
        if (selectMapCode == "1") {
            btlUImanage.mapName = "course/stage01";
        }else if(selectMapCode == "2"){
            btlUImanage.mapName = "course/stage02";
        }else if(selectMapCode == "3"){
            btlUImanage.mapName = "course/stage02r";
        }else if(selectMapCode == "4"){
            btlUImanage.mapName = "course/stage03";
        }else if(selectMapCode == "5"){
            btlUImanage.mapName = "course/stage03r";
        }else if(selectMapCode == "6"){
            btlUImanage.mapName = "course/stage04";
        }else if(selectMapCode == "7"){
            btlUImanage.mapName = "course/stage05";
        }else if(selectMapCode == "8"){
            btlUImanage.mapName = "course/stage05r";
        }else if (selectMapCode == "9")
        {
            btlUImanage.mapName = "course/stage09";
        }
        else if (selectMapCode == "10")
        {
            btlUImanage.mapName = "course/stage07";
        }
        else if (selectMapCode == "11")
        {
            btlUImanage.mapName = "course/stage11";
        }
        else if (selectMapCode == "12")
        {
            btlUImanage.mapName = "course/stage12";
        }

        //SP時の特定
        if (varMan.singleModeSelected == 69)
        {
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                btlUImanage.mapName = "course/stage02a";
            }
        }
        else if (varMan.singleModeSelected == 70)
        {
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                btlUImanage.mapName = "course/stage12";
            }
        }
        else if (varMan.singleModeSelected == 71)
        {
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                btlUImanage.mapName = "course/stage03a";
            }
        }
        else if (varMan.singleModeSelected == 72)
        {
            if (varMan.playMode == 1 || varMan.playMode == 3)
            {
                btlUImanage.mapName = "course/stage04a";
            }
        }

        //DB接続確立
        int courseId;
        // A code that does not parse leaves courseId at 0. Because the id goes into the SQL as an
        // integer, only digits are added to the query text.
        int.TryParse(selectMapCode, out courseId);
        string roomFinder = "SELECT * FROM course WHERE id = " + courseId;
        if (varMan.playMode == 2)
        {
            // The key is applied right after Open and before any query when the database is
            // encrypted.
            db.Open(dbpath);
            if (config.encryptedDB)
            {
                db.Key(config.wbduabia);
            }
            SQLiteQuery checkData = new SQLiteQuery(db, roomFinder);
            // Only playMode 2 reads the lap count. If several rows match, the last one wins; if
            // none match, maxLap stays unchanged.
            while(checkData.Step())
            {
                btlUImanage.maxLap = checkData.GetInteger("lap");
            }
            db.Close();

            // config.debugLap overrides the stored lap count with a single lap.
            if (config.debugLap)
            {
                btlUImanage.maxLap = 1;
            }
        }
        else
        {
            //プラクティスだけ回数無制限
            btlUImanage.maxLap = 99;
        }

        //すぐシーン遷移
        Application.LoadLevel(3);
    }

    /// <summary>
    /// With quick true, rooms on any map are considered; otherwise only rooms whose "map" matches
    /// selectMapCode. The first room with an equal limit (or any room in admin mode) wins at once.
    /// With abs true and no exact match, the room with the smallest limit gap among rooms with at
    /// most 2 players is kept.
    /// </summary>
    void searchBetterRoom(bool quick, bool abs){
        string roomName = string.Empty;
        int myDifNum = 0;
        int mindif = 99;
        if (!quick)
        {
            RoomInfo[] rooms = PhotonNetwork.GetRoomList();
            foreach (RoomInfo ro in rooms)
            {
                //マップが同じかどうか検索
                if (ro.customProperties["map"].ToString() == selectMapCode)
                {
                    if (ro.customProperties["limit"].ToString() == myLimit.ToString() || config.adminMode)
                    {
                        roomName = ro.name;
                        break;
                    }else
                    {
                        if (abs)
                        {
                            // Example: myLimit 3 with rooms of limit 5 (2 players) and then limit
                            // 2 (1 player) gives gaps 2 and then 1, so the second room is chosen.
                            // Because the test is a strict <, a tie keeps the earlier room.
                            myDifNum = int.Parse(ro.customProperties["limit"].ToString()) - myLimit;
                            myDifNum = Mathf.Abs(myDifNum);
                            if (myDifNum < mindif && ro.playerCount <= 2)
                            {
                                mindif = myDifNum;
                                roomName = ro.name;
                            }
                            Debug.Log(ro.name + "_" + ro.playerCount + "_" + myLimit + "_" + mindif);
                        }
                    }
                }
            }
        }else
        {
            int chck = 1;
            RoomInfo[] rooms = PhotonNetwork.GetRoomList();
            foreach (RoomInfo ro in rooms)
            {
                // An exact match found later in the list still replaces an earlier nearest-gap
                // choice, because it sets roomName and breaks out of the loop.
                if (ro.customProperties["limit"].ToString() == myLimit.ToString() || config.adminMode)
                {
                    roomName = ro.name;
                    break;
                }
                else
                {
                    if (abs)
                    {
                        myDifNum = int.Parse(ro.customProperties["limit"].ToString()) - myLimit;
                        myDifNum = Mathf.Abs(myDifNum);
                        if (myDifNum < mindif && ro.playerCount <= 2)
                        {
                            mindif = myDifNum;
                            roomName = ro.name;
                        }
                    }
                }
            }
        }
        // A join is only attempted when some room qualified. Otherwise the caller simply tries
        // again on its next once-per-second pass.
        if (roomName != string.Empty)
        {
            PhotonNetwork.JoinRoom(roomName);
        }
    }

    /// <summary>
    /// Runs on every client, including the master, so all clients store the same map code before
    /// loading the race scene.
    /// </summary>
    [RPC]
    void moveRoomScene(string mapCode){
        varMan.selectMapCode = mapCode;
        Application.LoadLevel(2);
    }
    /// <summary>
    /// Sent by clients that are not the master: the receivers close and hide the room and turn on
    /// their own switch, so each of them enters the scene-change block in Update.
    /// </summary>
    [RPC]
    void changeRoomMoveSwitch() {
        PhotonNetwork.room.open = false;
        PhotonNetwork.room.visible = false;
        roomMoveSw = true;
    }

    public void exitLobbyBtn(){
        // Disconnecting before loading scene 6 makes sure the client leaves any room or lobby it
        // is in.
        PhotonNetwork.Disconnect();
        Application.LoadLevel(6);
    }
    void OnApplicationPause(bool stat)
    {
        // Going to the background disconnects. Coming back sets alert 7 and returns to scene 6,
        // because the matchmaking state is gone by then.
        if (stat)
        {
            PhotonNetwork.Disconnect();
        }
        else
        {
            varMan.alertStack[0] = 7;
            Application.LoadLevel(6);
        }
    }

    /// <summary>
    /// Random.Range(2, 7) gives 2 to 6; 5 becomes 20 and 6 becomes 30, so the possible results are
    /// 2, 3, 4, 20 and 30.
    /// </summary>
    int randomCourseNumber() {

        int randomNum = UnityEngine.Random.Range(2, 7);
        if (randomNum == 5)
        {
            randomNum = 20;
        }else if(randomNum == 6)
        {
            randomNum = 30;
        }
        return randomNum;
    }

    /// <summary>
    /// For each of the 10 slots, it reads the two-digit part ids at positions 0, 4, 8, 12, 16 and
    /// 20 of slotPartsCode[i], so each code must be at least 22 characters long. It adds up the
    /// body, back, both weapon and subunit weights against the leg's maxWeight, using one
    /// connection opened once and closed after every query.
    /// </summary>
    void calcOverWeight()
    {
        int[] weight1 = new int[10];
        int[] weight2 = new int[10];
        string sql = string.Empty;
        //DB接続確立
        db.Open(dbpath);
        if (config.encryptedDB)
        {
            db.Key(config.wbduabia);
        }

        for (int i = 0; i < 10; i++)
        {
            //ボディ
            sql = "SELECT * FROM body WHERE id = " + int.Parse(varMan.slotPartsCode[i].Substring(0, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            // If no row matches, the slot keeps its previous value: 0 for the first lookup, or the
            // weight summed so far for the lookups that add to it.
            while (findSg.Step())
            {
                weight1[i] = findSg.GetInteger("weight");
            }
        }
        for (int i = 0; i < 10; i++)
        {
            //レッグ
            sql = "SELECT * FROM leg WHERE id = " + int.Parse(varMan.slotPartsCode[i].Substring(4, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            while (findSg.Step())
            {
                weight2[i] = findSg.GetInteger("maxWeight");
            }
        }
        for (int i = 0; i < 10; i++)
        {
            //バック
            sql = "SELECT * FROM back WHERE id = " + int.Parse(varMan.slotPartsCode[i].Substring(8, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            while (findSg.Step())
            {
                weight1[i] += findSg.GetInteger("weight");
            }
        }
        for (int i = 0; i < 10; i++)
        {
            //左側
            sql = "SELECT * FROM weapon WHERE no = " + int.Parse(varMan.slotPartsCode[i].Substring(12, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            while (findSg.Step())
            {
                weight1[i] += findSg.GetInteger("weight");
            }
        }
        for (int i = 0; i < 10; i++)
        {
            //右側
            sql = "SELECT * FROM weapon WHERE no = " + int.Parse(varMan.slotPartsCode[i].Substring(16, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            while (findSg.Step())
            {
                weight1[i] += findSg.GetInteger("weight");
            }
        }
        for (int i = 0; i < 10; i++)
        {
            //サブ
            sql = "SELECT * FROM subunit WHERE no = " + int.Parse(varMan.slotPartsCode[i].Substring(20, 2));
            SQLiteQuery findSg = new SQLiteQuery(db, sql);
            while (findSg.Step())
            {
                weight1[i] += findSg.GetInteger("weight");
            }
        }
        db.Close();

        for (int i = 0; i < 10; i++)
        {
            // The excess goes into overWeightValueArray: for example, a leg capacity of 500
            // against a total of 530 stores 30. A total at or under capacity stores 0.
            int weightMax = weight2[i] - weight1[i];
            //マイナスなら超過値を代入
            if (weightMax < 0)
            {
                varMan.overWeightValueArray[i] = weightMax * -1;
            }else
            {
                varMan.overWeightValueArray[i] = 0;
            }
        }

    }

    void OnGUI()
    {
        foreach (RoomInfo room in PhotonNetwork.GetRoomList())
        {
        }
    }

}
