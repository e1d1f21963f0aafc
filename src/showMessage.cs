/*
 * Drives scripted tutorial dialogue: on start it picks one message sequence from the loaded scene
 * and the tutorial flags, reads that sequence's lines from the SQLite message table into an array
 * indexed by message id, and shows the first line in a label. After that, Update acts at most once
 * per 0.1 seconds of accumulated time. Each time it consumes the shared messageBtn.nextMesSw click
 * flag to step stateNum through the sequence, then hides the box at the sequence's last id and
 * writes progress or rewards to varMan. Other scripts steer the multi-part sequences through the
 * static tmpSw and tmpNum fields. typeCheck must run before loadDatabase, because loadDatabase
 * reads callMesType to choose its id range.
 */
using UnityEngine;

public class showMessage : MonoBehaviour {
	
	/// <summary>
	/// Found in Start under messageGo's "back" child, then its "Label" child.
	/// </summary>
	UILabel mainTextLabel;
	public GameObject messageGo;
	float timer;
	/// <summary>
	/// Current message id, used directly as the index into messageData; typeCheck sets its starting
	/// value.
	/// </summary>
	int stateNum;
	/// <summary>
	/// Set by other scripts; types 1 and 2 clear it once they have re-shown the box, while type 0
	/// leaves it set, so its forced final message is rewritten on every tick.
	/// </summary>
	public static bool tmpSw = false; //フラグ立てる用
	/// <summary>
	/// Selects which part of a multi-part sequence (types 1 and 2) the clicks advance; each part
	/// has its own end id.
	/// </summary>
	public static int tmpNum = 0; //チュートリアルのフラグ立てる
	/// <summary>
	/// Slots are addressed by database message id, so every id used below must stay under 300.
	/// </summary>
	string[] messageData = new string[300];
	/// <summary>
	/// 0 to 17 selects a sequence; 99 means no sequence applies to this scene and flag state.
	/// </summary>
	int callMesType;
	/// <summary>
	/// Makes the battle-scene reveal in Update happen only once.
	/// </summary>
	bool onceSw = false;
	
	//sqlite
	SQLiteDB db;
	string dbpath;
	
	public UIButton lockObj01 = null;
	public UIButton lockObj02 = null;
	public UIButton lockObj03 = null;
	
	// Use this for initialization
	void Start () {
		
		//平常時はスクリプトを無効にする（おそらくアメーバでは全部無効？）
		if((varMan.playMode != 1 && Application.loadedLevel == 3) || config.kiiOffLine) //通常モードかつ対人戦じゃない時 + オフラインモード
		{
			// In scene 3 the script stays active only when playMode is 1, and kiiOffLine disables
			// it in every scene; once disabled, Update never runs.
			enabled = false;
			return;
		}
		
		//メッセージのタイプ判定
		callMesType = typeCheck();
		// The typeCheck call above also sets stateNum to the first id of the chosen sequence.
		Debug.Log("CallMessegeNumber : " + callMesType);
		
		//データベースから情報読み込み
		mainTextLabel = messageGo.transform.FindChild("back").transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		timer = 0;
		// These statics keep their values across scene loads, so they are cleared here; otherwise
		// a click or flag left over from an earlier scene would advance or reveal this sequence.
		messageBtn.nextMesSw = false;
		tmpSw = false;
		tmpNum = 0; //imageBtn側で使う
		onceSw = false; //bool値とらせてね^q^
		
		//sqlite初期化
		db = new SQLiteDB();
		
		// On Android the database is opened from a file named gameDataCopyed.db in
		// persistentDataPath; other platforms read gameData.db from the streaming assets folder.
		if(Application.platform == RuntimePlatform.Android){
			dbpath = Application.persistentDataPath + "/gameDataCopyed.db";
		}
		else{
			dbpath = Application.streamingAssetsPath + "/gameData.db";
		}
		//メッセージデータベースから読み込み
		loadDatabase();
		
		// With type 99 the box is neither shown nor given text.
		if(callMesType != 99)
		{
			//戦闘シーンでは戦闘が始まったらUpdateで表示する
			if(Application.loadedLevel != 3){
				// In scene 3 the box stays hidden until Update sees btlUImanage.raceStart.
				messageGo.SetActive(true);
			}
			
			mainTextLabel.text = messageData[stateNum];
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Time accumulates every frame, but the work below only runs once the total reaches 0.1
		// seconds, and the total then resets at the end.
		timer += Time.deltaTime;
		//UpdateでUIが書き換わるより0.1秒遅れでメッセージが変わるように
		if(timer >= 0.1f)
		{
			if(Application.loadedLevel == 3)
			{
				if(!onceSw && btlUImanage.raceStart && callMesType != 99){ //一回だけ
					onceSw = true;
					messageGo.SetActive(true);
				}
			}
			
			//キャラ育成ガイダンス用
			if(callMesType == 0){
				
				// The forced final message prefixes the player's name to id 8. This block does not
				// clear nextMesSw, so the same click that the next block consumes also loads scene
				// 7.
				if(showMessage.tmpSw == true){ //ボタンで強制的に最後のメッセージ表示
					messageGo.SetActive(true);
					stateNum = 8;
					mainTextLabel.text = btlUImanage.playerName + messageData[stateNum];
					if(messageBtn.nextMesSw){ //次のシーンへ遷移
						Application.LoadLevel(7);
					}
				}
				
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					// Clicks step stateNum from 1 up to 6; a click at 6 only hides the box.
					if(stateNum < 6){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 6){
						messageGo.SetActive(false);
					}
				}
				
			}
			else if(callMesType == 1){ //新戦闘説明のとき
				
				if(showMessage.tmpSw == true){ //フラグ立てられた
					showMessage.tmpSw = false;
					messageGo.SetActive(true);
					mainTextLabel.text = messageData[stateNum];
				}
				
				// Example: tmpNum 0 steps 9, 10, 11; a click at 11 hides the box and parks
				// stateNum at 12. When tmpSw is later raised, id 12 is shown, and with tmpNum 1
				// the next click hides it again.
				if(showMessage.tmpNum == 0){
					if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
						messageBtn.nextMesSw = false;
						if(stateNum < 11){
							stateNum += 1;
							mainTextLabel.text = messageData[stateNum];
						}
						else if(stateNum == 11){
							messageGo.SetActive(false);
							stateNum = 12;
						}
					}
				}
				else if(showMessage.tmpNum == 1) //依頼終了時はここ
				{
					if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
						messageBtn.nextMesSw = false;
						if(stateNum < 12){
							stateNum += 1;
							mainTextLabel.text = messageData[stateNum];
						}
						else if(stateNum == 12){
							messageGo.SetActive(false);
						}
					}
				}
				
			}
			else if(callMesType == 2) //戦闘の最初のほう
			{
				if(showMessage.tmpSw == true){ //フラグ立てられた
					showMessage.tmpSw = false;
					messageGo.SetActive(true);
					mainTextLabel.text = messageData[stateNum];
				}
				
				// Example: part 0 shows 20 to 23, then parks at 24. tmpSw re-shows 24, and part 1
				// steps 25 and 26, then parks at 27. Part 2 is re-shown at 27 and steps to 32.
				if(showMessage.tmpNum == 0) //バトル開始時
				{
					if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
						messageBtn.nextMesSw = false;
						if(stateNum < 23){
							stateNum += 1;
							mainTextLabel.text = messageData[stateNum];
						}
						else if(stateNum == 23){
							messageGo.SetActive(false);
							// Releases the movement lock that typeCheck set for this battle
							// sequence.
							config.moveStop = false;
							stateNum = 24;
						}
					}
				}
				else if(showMessage.tmpNum == 1) //パーツ0体の場合 Chu_defeat01
				{
					if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
						messageBtn.nextMesSw = false;
						if(stateNum < 26){
							stateNum += 1;
							mainTextLabel.text = messageData[stateNum];
						}
						else if(stateNum == 26){
							messageGo.SetActive(false);
							config.moveStop = false;
							stateNum = 27;
						}
					}
				}
				else if(showMessage.tmpNum == 2) //本番依頼終了設定
				{
					if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
						messageBtn.nextMesSw = false;
						if(stateNum < 32){
							stateNum += 1;
							mainTextLabel.text = messageData[stateNum];
						}
						else if(stateNum == 32){
							messageGo.SetActive(false);
							config.moveStop = false;
							// With this flag set to "1", typeCheck no longer chooses types 1 or 2.
							varMan.tutorialFlag[0] = "1";
						}
					}
				}
				
			}
			else if(callMesType == 3)
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 36){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 36){
						messageGo.SetActive(false);
						// If the first save returns 0 it is called once more; the second result is
						// not checked.
						int tmp = varMan.savePartsData("leg","0290"); //足を一部換装してますよと
						if(tmp == 0){
							tmp = varMan.savePartsData("leg","0290");
						}
						
					}
				}
			}
			else if(callMesType == 4) //戦闘終了後説教部（TUT_win01）
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 40){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 40){
						messageGo.SetActive(false);
						varMan.tutorialFlag[1] = "1";
					}
				}
			}
			else if(callMesType == 5) //コレクション折りたたみ説明（TUT_win02_1）
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 42){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 42){
						messageGo.SetActive(false);
					}
				}
			}
			else if(callMesType == 6) //戦闘終了後コレクション解説（TUT_win02_2）
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 48){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 48){
						messageGo.SetActive(false);
						config.moveStop = false;
						varMan.tutorialFlag[1] = "2";
					}
				}
			}
			else if(callMesType == 7) //背部位置変更で一部作り直し
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 51){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 51){
						messageGo.SetActive(false);
						int tmp = varMan.savePartsData("back","0290"); //背部を一部換装してますよと
						if(tmp == 0){
							tmp = varMan.savePartsData("back","0290");
						}
					}
				}
			}
			else if(callMesType == 8) //戦闘追加パーツ入手t
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 54){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 54){
						messageGo.SetActive(false);
						varMan.tutorialFlag[1] = "3";
					}
				}
			}
			else if(callMesType == 9) //ランクアップ直後（TUT_rankup01）
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 60){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 60){
						messageGo.SetActive(false);
						// The boolean returned by saveBasicData is kept in a local and not used
						// afterwards.
						varMan.tutorialFlag[1] = "4";
						//ここでセーブデータの書き込み命令させる
						bool tmp = varMan.saveBasicData();
					}
				}
			}
			else if(callMesType == 10) //酒場で突然話しかけられる ←第二章解放の起源説明
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 62){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 62){
						messageGo.SetActive(false);
						varMan.tutorialFlag[2] = "1";
					}
				}
			}
			else if(callMesType == 11) //ネットワーク一回目のローカル戦終了後
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 65){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 65){
						messageGo.SetActive(false);
						varMan.tutorialFlag[3] = "1";
						int tmp = varMan.basicPartsAdd();
						if(tmp == 0){
							tmp = varMan.basicPartsAdd();
						}
					}
				}
			}
			else if(callMesType == 12) //依頼掲示板で心構え説明
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 70){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 70){
						messageGo.SetActive(false);
						varMan.tutorialFlag[3] = "2";
					}
				}
			}
			else if(callMesType == 13) //Lv5の依頼報酬実績入手後に宣戦布告
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 75){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 75){
						messageGo.SetActive(false);
						varMan.tutorialFlag[3] = "3";
					}
				}
			}
			else if(callMesType == 14) //二回戦結果発表
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 79){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 79){
						messageGo.SetActive(false);
						varMan.tutorialFlag[3] = "4";
						
						//負け報酬（ハイエンドの破片3）
						varMan.dataFlagmentNum += 3;
						
						int tmp = varMan.basicPartsAdd(); //初期部品が無ければ生成させる
						if(tmp == 0){
							tmp = varMan.basicPartsAdd();
						}
						
					}
				}
			}
			else if(callMesType == 15) //招集状授与決定
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 83){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 83){
						messageGo.SetActive(false);
						//招集状授与
						varMan.tutorialFlag[3] = "5";
						// Adds 3 to varMan.numOfTicket when this sequence ends.
						varMan.numOfTicket += 3;
						int tmp = varMan.basicPartsAdd(); //初期部品が無ければ生成させる
						if(tmp == 0){
							tmp = varMan.basicPartsAdd();
						}
						
					}
				}
			}
			else if(callMesType == 16) //JKR開放
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 90){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 90){
						messageGo.SetActive(false);
						varMan.tutorialFlag[5] = "1";
					}
				}
			}
			else if(callMesType == 17) //部品工房解放
			{
				if(messageBtn.nextMesSw){ //クリックで次のメッセージ表示、ボタンで初期化
					messageBtn.nextMesSw = false;
					if(stateNum < 96){
						stateNum += 1;
						mainTextLabel.text = messageData[stateNum];
					}
					else if(stateNum == 96){
						messageGo.SetActive(false);
						varMan.tutorialFlag[4] = "1";
					}
				}
			}
			
			//カウントを初期化
			timer = 0;
		}
	}
	
	/// <summary>
	/// Loads only the ids that belong to the current callMesType into messageData; all other slots
	/// stay null.
	/// </summary>
	void loadDatabase(){
		
		// These defaults stay in force for type 99, so only id 1 is read.
		int minXX = 1;
		int maxXX = 1;
		
		if(callMesType == 0) //lvUPガイダンス
		{
			minXX = 1; //localがみになってるので
			maxXX = 8;
		}
		else if(callMesType == 1) //新戦闘説明がらみ
		{
			minXX = 9; 
			maxXX = 12;
		}
		else if(callMesType == 2) //依頼前説明
		{
			minXX = 20; 
			maxXX = 32;
		}
		else if(callMesType == 3) //戦闘終了後説教部
		{
			minXX = 34; 
			maxXX = 36;
		}
		else if(callMesType == 4) //戦闘終了後説教部
		{
			minXX = 38; 
			maxXX = 40;
		}
		else if(callMesType == 5) //コレクション折りたたみ説明
		{
			minXX = 42; 
			maxXX = 43;
		}
		else if(callMesType == 6) //戦闘終了後コレクション解説
		{
			minXX = 45; 
			maxXX = 48;
		}
		else if(callMesType == 7) //背部パーツ換装
		{
			minXX = 50; 
			maxXX = 51;
		}
		else if(callMesType == 8) //戦闘追加パーツ入手
		{
			minXX = 53; 
			maxXX = 54;
		}
		else if(callMesType == 9) //ランクアップ直後
		{
			minXX = 56; 
			maxXX = 60;
		}
		else if(callMesType == 10) //起源突然
		{
			minXX = 62; 
			maxXX = 62;
		}
		else if(callMesType == 11) //ローカル一回戦後
		{
			minXX = 64; 
			maxXX = 65;
		}
		else if(callMesType == 12) //依頼掲示板
		{
			minXX = 67; 
			maxXX = 70;
		}
		else if(callMesType == 13) //宣戦布告
		{
			minXX = 72; 
			maxXX = 75;
		}
		else if(callMesType == 14) //二回戦結果発表
		{
			minXX = 77; 
			maxXX = 79;
		}
		else if(callMesType == 15) //招集状授与
		{
			minXX = 81; 
			maxXX = 83;
		}
		else if(callMesType == 16) //JKR開放時
		{
			minXX = 85; 
			maxXX = 90;
		}
		else if(callMesType == 17) //モジュール工房開放時
		{
			minXX = 92; 
			maxXX = 96;
		}
		
		// The key is registered after Open and before any query, and only when encryptedDB is set.
		db.Open(dbpath);
		//復号キー登録
		if(config.encryptedDB == true)
		{
			db.Key(config.wbduabia);
		}
		
		// Runs one query per id, inclusive at both ends; for example, type 2 runs 13 queries, for
		// ids 20 through 32.
		for(int i = minXX;i <= maxXX; i++)
		{
			string qStr = "SELECT * FROM message WHERE id = " + i;
			SQLiteQuery qr = new SQLiteQuery(db, qStr);
			// If several rows share an id, the last one read wins; if none match, the slot stays
			// null.
			while (qr.Step()) 
			{
				// gameLang 0 reads the "mes" column; every other value reads "mesEn".
				if(config.gameLang == 0) //日本語
				{
					messageData[i] = qr.GetString("mes");
				}
				else{
					messageData[i] = qr.GetString("mesEn");
				}
			}
		}
		
		db.Close();
	}
	
	//メッセージのタイプを判定
	int typeCheck(){
		
		// Returns the type for the first condition that matches and sets stateNum as a side
		// effect; the order of the branches decides which sequence wins when several flags
		// qualify.
		if(Application.loadedLevel == 9) //侵入シーン
		{
			stateNum = 1; //ガイダンスその1
			return 0;
		}
		else if(Application.loadedLevel == 6) //格納庫
		{
			// In the hangar, an unfinished tutorialFlag[0] takes priority, then the
			// tutorialFlag[1] stages, then the tutorialFlag[3] stages.
			if(varMan.tutorialFlag[0] == "0") //ネットワークチュートリアルガイダンス（本番依頼なし）
			{
				stateNum = 9; //その2スタート
				return 1;
			}
			else if(varMan.tutorialFlag[0] == "1" && varMan.tutorialFlag[1] == "0"){ //本番1回目の依頼終了時
				stateNum = 34; //説教表示スタート
				return 3;
			}
			else if(varMan.tutorialFlag[1] == "1") //戦闘終了後
			{
				stateNum = 42; //折りたたみ説明
				return 5;
			}
			else if(varMan.tutorialFlag[1] == "2") //戦闘終了後
			{
				stateNum = 50; //背部パーツ換装（実質体なので保存しない）
				return 7;
			}
			else if(varMan.tutorialFlag[1] == "3") //戦闘終了後
			{
				stateNum = 56; //ランクアップ直後
				return 9;
			}
			else if(varMan.tutorialFlag[3] == "0" && varMan.playerLv >= 3){ //初期部品入手（HPとEPと装甲）
				stateNum = 64; //ローカル一回戦後
				return 11;
			}
			else if(varMan.tutorialFlag[3] == "1" && varMan.playerLv >= 4){ //依頼掲示板解説
				stateNum = 67;
				return 12;
			}
			else if(varMan.tutorialFlag[3] == "2" && varMan.playerLv >= 5){ //宣戦布告
				stateNum = 72;
				return 13;
			}
			else if(varMan.tutorialFlag[3] == "3" && varMan.playerLv >= 10){ //二回戦結果発表
				stateNum = 77;
				return 14;
			}
			else if(varMan.tutorialFlag[3] == "4" && varMan.playerLv >= 15){ //招集状授与
				stateNum = 81;
				return 15;
			}
			else if(varMan.tutorialFlag[5] == "0" && varMan.openJKR){ //JKR開放イベント
				stateNum = 85;
				return 16;
			}
		}
		else if(Application.loadedLevel == 3) //戦闘中
		{
			if(varMan.tutorialFlag[0] == "0") //依頼前説明
			{
				stateNum = 20;
				// Freezes movement during the battle briefing; the matching sequence end in Update
				// sets moveStop back to false.
				config.moveStop = true;
				return 2;
			}
			else if(varMan.tutorialFlag[1] == "1") //足換装後
			{
				stateNum = 45;
				config.moveStop = true;
				return 6;
			}
			//他は上で専用に切ればいいので無し
		}
		else if(Application.loadedLevel == 8) //部品工房
		{
			if(varMan.tutorialFlag[2] == "0") //戦闘終了後　開放時メッセージ
			{
				stateNum = 62; //体表示スタート
				return 10;
			}
		}
		else if(Application.loadedLevel == 5) //コレクション
		{
			if(varMan.tutorialFlag[1] == "0") //戦闘終了後　開放時メッセージ
			{
				stateNum = 38; //説教表示スタート
				return 4;
			}
			else if(varMan.tutorialFlag[1] == "2") //追加パーツ入手後
			{
				stateNum = 53; //説教表示スタート
				return 8;
			}
		}
		else if(Application.loadedLevel == 10) //モジュール工房
		{
			if(varMan.tutorialFlag[4] == "0") //開放時
			{
				stateNum = 92; //その1スタート
				return 17;
			}
		}
		
		// Returned whenever the scene or flags match no branch above; Start then shows nothing,
		// and Update ignores every click.
		return 99; //例外処理（戦闘シーンではない場合はコレを返す）
	}
}
