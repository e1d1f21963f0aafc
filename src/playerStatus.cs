/*
 * Computes the local player's machine stats for the race scene and runs per-frame upkeep on them.
 * On the first Update after Start, loadStatus reads the body, leg, back, arm and sub-weapon rows
 * from the SQLite game database into the public stat fields and the private dataLA/dataRA buffers.
 * weaponDataInport then turns those buffers into values on the two arm weaponSc components. After
 * that, Update regenerates boost on a 0.1 second tick, handles breaking and respawning, drives the
 * override gauge and timer, and triggers support voices, sharing much of this state through static
 * fields on btlUImanage, varMan and config. All of it runs only in level 3 and only for the
 * PhotonView this client owns.
 */
using UnityEngine;
using System.Globalization;
using KiiCorp.Cloud.Storage;


public class playerStatus : Photon.MonoBehaviour {

	public float health;				//機体耐久値
	public float maxHealth;
	public float def;					//機体防御値
	public float maxBoost;
	public float boost;
	public float bstUsg;				//ブースト通常消費量
	public float bstTimeCoe;			//ブースト再噴射時間係数
	public float bstCoe;				//ブースト機動力
	public float bstPow;				//ブースト機動加速度
	public float bstTime;				//ブースト時間
	public float accel;					//加速性能		
	public float maxSpd;				//最高速度
	public float strCoe;				//小回り係数
	public float bstReco;				//ブースト回復速度
	public float lockonTime;			//ロックオンかかるまでの時間
	public float lockonRange;			//ロックオン可能距離
	public float allWeight;
					
	public GameObject LarmGo;			//左腕gameObjectの保存
	public weaponSc LarmSc;				//左腕パーツの武器スクリプト
	public GameObject RarmGo;			//右腕gameObjectの保存
	public weaponSc RarmSc;				//右腕パーツの武器スクリプト
	public GameObject subWeaponGo;		//サブウェポンgameObjectの保存
	public weaponSc subWeaponSc;		//サブウェポンスクリプト
	public int numAmmo;					//弾の予備総数
	private int baseNoA;				//弾の予備のベースとなる値格納
	
	//パーツボーナスによるもの
	private float coeAssist;

	//全体ステータス
	public float ORlimit;
	/// <summary>
	/// Seconds left in the current override. It counts down while btlUImanage.ORsw is on and is
	/// reset to ORlimit when it reaches zero.
	/// </summary>
	private float ORnowLim;
	/// <summary>
	/// Override gauge from 0 to 1. It gains 0.002 per 0.1 second tick, so an empty gauge fills in
	/// about 500 ticks, roughly 50 seconds, and is held at 0 while the override runs.
	/// </summary>
	private float ORcount;
	/// <summary>
	/// Makes sure the extra time granted while JRSw is on is added only once per override
	/// activation.
	/// </summary>
	private bool jkrAddLimit;
	/// <summary>
	/// Set when the boost-empty voice plays. It blocks a replay until bstzeroVoiceTimer passes 4
	/// seconds.
	/// </summary>
	private bool bstzeroVoiceChecker;
	private float bstzeroVoiceTimer;
	/// <summary>
	/// Makes sure the gauge-full voice plays once per charge. It is cleared when the override ends.
	/// </summary>
	private bool orChargedCheck;

	//その他
	private float timer;			//再噴射量設定などで使う
	/// <summary>
	/// Counts up from 0 while the machine is broken; it is restored once this reaches 8 seconds.
	/// </summary>
	private float breakTimer;		//ブレイクから復帰までの時間
	private SQLiteDB db;
	private float disENchg;			//ダメージによるブースト回復速度低減量
	private float disDef;			//ダメージによる防御力低減量
	private float disCorner;		//重量による小回り係数増加量

	private PhotonView myPV;
	/// <summary>
	/// Chosen in Start according to platform; loadStatus opens this path.
	/// </summary>
	private string dbPath = null;

	//ガチャガチャ中以外での装備変更時用
	private bool onceLoad;
	/// <summary>
	/// Goes true once both load steps and the sub-weapon scaling are done, which onceLoad limits to
	/// a single time.
	/// </summary>
	public bool loadComplete;

	public playerMove pmSc;

	/// <summary>
	/// Raw weapon row strings for the left arm, in index order: type, attack, reload, usage, bullet
	/// speed, bomb distance, blade time, number. loadStatus fills them and weaponDataInport parses
	/// them, so the two must run in that order.
	/// </summary>
	private string[] dataLA = new string[8];
	private string[] dataRA = new string[8];
	/// <summary>
	/// Option bonus values, indexed by position rather than by option number. Each one is picked
	/// when the matching varMan.optionUsing flag is set.
	/// </summary>
	private float[] opVariable = new float[]{
		25F,		//16		バースト回復量ブースト
		0.15F,		//17		バーストゼロ時の回復量UP
		0.5F,		//＿＿		バーストゼロの再噴射クールタイムブースト用
		50F,		//18		近距離ロックオン範囲増加
		150F,		//19		遠距離ロックオン範囲増加
		3000F,		//21		耐久値ブースト
		1.2F,		//22		搭載重量超過
		0.8F,		//23		攻撃力ブースト
		50F			//25		重量軽減
	};
	/// <summary>
	/// Index 0 holds the summed weight, 1 the body, 3 the back, 4 the left arm, 5 the right arm, 6
	/// the sub weapon and 7 the leg's maximum load.
	/// </summary>
	private int[] weightArry = new int[8];//根暗式_脚_バックパック_左腕_右腕

	/// <summary>
	/// Holds the sub-weapon power from before the boost multiplier, so it can be restored exactly
	/// when boosting stops.
	/// </summary>
	private float spBackupAssistPow;
	private bool spBackupSwich;

	private void Awake(){
		// Set in Awake so the value holds before any Start runs.
		bstTimeCoe = 0.05F;
		varMan.optionUsingInit();
	}
	
	// Use this for initialization
	void Start () {
		// The PhotonView sits on the parent object, so ownership is checked there.
		myPV = PhotonView.Get(transform.parent.gameObject);
		if(Application.loadedLevel == 3 && myPV.isMine){
			bstzeroVoiceChecker = false;
			bstzeroVoiceTimer = 0F;
			orChargedCheck = false;


			subWeaponSc = subWeaponGo.GetComponent<weaponSc>();	//サブウェポンスクリプトの取得


			//暗号化は戦闘中にやるとフリーズするのでここでデーターベース初期化
			db = new SQLiteDB();
			
			// Unity keeps streaming assets on Android inside the compressed package rather than as
			// a plain file, so a copy under persistent data is opened there instead.
			if(Application.platform == RuntimePlatform.Android){
				//Androidのとき
				dbPath = Application.persistentDataPath + "/gameDataCopyed.db";
			}else{
				dbPath = Application.streamingAssetsPath + "/gameData.db";
			}

			spBackupSwich = false;

			// Defers the database load to the first Update, where onceLoad makes it run a single
			// time.
			onceLoad = true;
			loadComplete = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevel == 3 && myPV.isMine){
			if(onceLoad){
				// loadStatus must come first, because it fills dataLA, dataRA, coeAssist and the
				// sub-weapon stats that the next lines read.
				loadStatus();
				weaponDataInport();
				
				//ブースト補正かと思われ
				if(subWeaponSc.weaponNo == 31){
					subWeaponSc.pow = subWeaponSc.pow / coeAssist;
				}else{
					subWeaponSc.pow = subWeaponSc.pow * coeAssist;
				}
				// Both start full only after loadStatus has set the maxima.
				health = maxHealth;
				boost = maxBoost;
				onceLoad = false;
				loadComplete = true;
				btlUImanage.statusDataLoadComplete = true;
			}
			
			timer = timer + Time.deltaTime;
			// The timer keeps accumulating until the race starts, so the first tick fires on the
			// first frame after raceStart turns on. Each tick adds bstReco plus 0.6 per rank; for
			// example, bstReco 1.0 at rank 3 adds 2.8, clamped to maxBoost.
			if(timer >= 0.1F && btlUImanage.raceStart){
				boost = boost + bstReco + btlUImanage.nowRank*0.6F;
				if(boost > maxBoost){
					boost = maxBoost;
				}
				// Some back-part codes add per-tick effects. Two repair 10 health per tick, one
				// only on the final lap, unless btlUImanage.notBreakable is set. Another raises
				// sub-weapon power while pmSc.bstSw is on.
				if(varMan.prtsBack.Substring(0,2) == "22"){
					if(btlUImanage.nowLap == btlUImanage.maxLap && health < maxHealth && !btlUImanage.notBreakable){
						health += 10F;
					}
				}else if(varMan.prtsBack.Substring(0,2) == "11"){
					// Latches on the first tick that boosting is seen and restores the saved power
					// on the first tick it is not, so the 10 percent never stacks.
					if(pmSc.bstSw && !spBackupSwich){
						spBackupSwich = true;
						spBackupAssistPow = subWeaponSc.pow;
						subWeaponSc.pow = subWeaponSc.pow*1.1F;
					}else if(!pmSc.bstSw && spBackupSwich){
						spBackupSwich = false;
						subWeaponSc.pow = spBackupAssistPow;
					}
				}else if(varMan.prtsBack.Substring(0,2) == "23"){
					if(health < maxHealth && !btlUImanage.notBreakable){
						health += 10F;
					}
				}
				timer = 0F;
				// The gauge grows only while override is enabled in config and
				// btlUImanage.ORinterceptor is off, and it is mirrored to the UI each tick.
				if(ORcount < 1F && config.enabledOverride && !btlUImanage.ORinterceptor){
					ORcount += 0.002F;
					btlUImanage.ORcount = ORcount;
				}
				btlUImanage.nofa = numAmmo;
			}
			
			//自爆
			if(btlUImanage.myGPbtnSelfBreak){
				// Self-break only sets health to 0, so the break block below takes over in the
				// same frame.
				health = 0;
			}
			
			//0以下は0で
			if(health < 0){
				health = 0;
			}
			
			//ブレイクして最後に触れたチェックポイントで復帰
			if(health <= 0 || breakTimer > 0){
				// The first pass, with breakTimer still 0, freezes the rigidbody, sets the break
				// animation state and posts the break message once. Later passes only add
				// deltaTime.
				if(breakTimer == 0){
					pmSc.GetComponent<Rigidbody>().isKinematic = true;
					GetComponent<playerAnim>().moveStateFour = 9000;
					UISc.breakPlayerName = PhotonNetwork.playerName;
					UISc.breakMesSw = true;
					btlUImanage.messageNumber = 3;
				}
				// After 8 seconds, physics and animation are restored and health is refilled. The
				// machine is then moved to the last touched checkpoint, unless config.noRespawn is
				// set or no checkpoint has been touched.
				if(breakTimer >= 8F){
					pmSc.GetComponent<Rigidbody>().isKinematic = false;
					GetComponent<playerAnim>().moveStateFour = 0;
					health = maxHealth;
					breakTimer = 0;
					if(!config.noRespawn && btlUImanage.currentTouchTrigger != null) pmSc.transform.position = btlUImanage.currentTouchTrigger.transform.position;
				}else{
					breakTimer += Time.deltaTime;
				}
			}
			
			//オーバーライド関連
			if(ORcount >= 1F && !orChargedCheck && config.supportVoice != 0){
				int i;
				// The voice index is offset by config.supportVoice; any non-zero gameLang uses a
				// single fixed index instead.
				i = 39 + config.supportVoice;
				if(config.gameLang != 0){
					//テスト言語ならやけくそで他言語おしつける
					i = 73;
				}
				SoundManager.Instance.PlayVoice(i);
				orChargedCheck = true;
			}
			// preORSw is a request that this promotes to ORSw; both are cleared together when the
			// time runs out.
			if(btlUImanage.preORSw){
				btlUImanage.ORSw = true;
			}
			if(btlUImanage.ORSw){
				// While JRSw is on, the first frame of the override adds 5 seconds, or 9 with
				// option 27.
				if(!jkrAddLimit && btlUImanage.JRSw){
					ORnowLim += 5F;
					if(varMan.optionUsing[27]){
						ORnowLim += 4F;
					}
					jkrAddLimit = true;
				}
				// Keeps the gauge empty for the whole override, so it refills only afterwards.
				ORcount = 0;
				ORnowLim -= Time.deltaTime;
				if(ORnowLim <= 0){
					btlUImanage.ORSw = false;
					btlUImanage.preORSw = false;
					// Ending a JRSw override also clears config.wpLock and returns to the BGM
					// stored in btlUImanage.tmpBGMnumber.
					if(btlUImanage.JRSw){
						btlUImanage.JRSw = false;
						config.wpLock = 0;
						SoundManager.Instance.PlayBGM(btlUImanage.tmpBGMnumber);
					}
					// Resets for the next activation; clearing orChargedCheck lets the gauge-full
					// voice play again.
					ORnowLim = ORlimit;
					jkrAddLimit = false;
					orChargedCheck = false;
					if(config.supportVoice != 0){
						int i;
						i = 49 + config.supportVoice;
						if(config.gameLang != 0){
							//テスト言語ならやけくそで他言語おしつける
							i = 75;
						}
						SoundManager.Instance.PlayVoice(i);
					}
				}
			}

			//ゼロ関係副官ボイス
			if(!bstzeroVoiceChecker && config.supportVoice != 0){
				if(boost <= 0){
					bstzeroVoiceChecker = true;
					int i;
					i = config.supportVoice + 24;
					if(config.gameLang != 0){
						//テスト言語ならやけくそで他言語おしつける
						i = 70;
					}
					SoundManager.Instance.PlayVoice(i);
				}
			}
			
			if(bstzeroVoiceChecker){
				bstzeroVoiceTimer += Time.deltaTime;
				if(bstzeroVoiceTimer >= 4F){
					bstzeroVoiceTimer = 0F;
					bstzeroVoiceChecker = false;
				}
			}


		}
	}

	/// <summary>
	/// Reads each equipped part's row and derives the machine stats. Part ids come from the first
	/// two characters of the varMan part strings, parsed to int so a leading zero is dropped ("07"
	/// queries id 7). Each query is expected to return a row; if several rows match, the last one
	/// wins.
	/// </summary>
	private void loadStatus(){

		//body情報
		string partNo = int.Parse(varMan.prtsBody.Substring(0,2)).ToString();
		string queryBody = "SELECT * FROM body WHERE id = " + partNo;
		db.Open(dbPath);//要は接続
		// An encrypted database must get its key right after opening, before any query runs.
		if(config.encryptedDB){
			db.Key(config.wbduabia);
		}	
		SQLiteQuery qr1 = new SQLiteQuery(db, queryBody);
		string[] dataBody = new string[7];
		while(qr1.Step()){
			dataBody[0] = qr1.GetInteger("health").ToString();
			dataBody[2] = qr1.GetInteger("maxEn").ToString();
			// Decimal columns are read as strings and later parsed with InvariantCulture, so a '.'
			// separator works under any device locale. Integer columns go through int ToString and
			// are parsed without it.
			dataBody[3] = qr1.GetString("regEn");
			dataBody[4] = qr1.GetInteger("orLimit").ToString();
			dataBody[5] = qr1.GetInteger("lockonRange").ToString();
			dataBody[6] = qr1.GetString("lockonTime");
			weightArry[1] = qr1.GetInteger("weight");
		}

		//leg情報
		partNo = int.Parse(varMan.prtsLeg.Substring(0,2)).ToString();
		queryBody = "SELECT * FROM leg WHERE id = " + partNo;
		string[] dataLeg = new string[5];
		SQLiteQuery qr2 = new SQLiteQuery(db, queryBody);
		while(qr2.Step()){
			dataLeg[0] = qr2.GetInteger("health").ToString();
			dataLeg[2] = qr2.GetInteger("normalRun").ToString();
			dataLeg[3] = qr2.GetString("cornering");
			dataLeg[4] = qr2.GetString("acceleration");
			weightArry[7] = qr2.GetInteger("maxWeight");
		}
		
		//back情報
		partNo = int.Parse(varMan.prtsBack.Substring(0,2)).ToString();
		queryBody = "SELECT * FROM back WHERE id = " + partNo;
		qr1 = new SQLiteQuery(db, queryBody);
		string[] dataBack = new string[6];
		while(qr1.Step()){
			dataBack[0] = qr1.GetInteger("health").ToString();
			dataBack[2] = qr1.GetInteger("boostPower").ToString();
			dataBack[3] = qr1.GetString("boostCoe");
			dataBack[4] = qr1.GetString("boostUsage");
			dataBack[5] = qr1.GetString("boostTime");
			weightArry[3] = qr1.GetInteger("weight");
			// Update uses coeAssist to scale the sub weapon's power.
			coeAssist = float.Parse(qr1.GetString("assistCoe"), CultureInfo.InvariantCulture);
		}
		
		//左腕情報
		partNo = int.Parse(varMan.prtsLarm.Substring(0,2)).ToString();
		queryBody = "SELECT * FROM weapon WHERE no = " + partNo;
		qr1 = new SQLiteQuery(db, queryBody);
		while(qr1.Step()){
			dataLA[0] = qr1.GetInteger("type").ToString();
			dataLA[1] = qr1.GetInteger("atkPower").ToString();
			dataLA[2] = qr1.GetString("reload");
			dataLA[3] = qr1.GetString("enUsage");
			dataLA[4] = qr1.GetInteger("bulletSpeed").ToString();
			dataLA[5] = qr1.GetString("bombDist");
			dataLA[6] = qr1.GetString("bladeTime");
			dataLA[7] = qr1.GetInteger("no").ToString();
			weightArry[4] = qr1.GetInteger("weight");
		}
		
		//右腕情報
		partNo = int.Parse(varMan.prtsRarm.Substring(0,2)).ToString();
		queryBody = "SELECT * FROM weapon WHERE no = " + partNo;
		qr1 = new SQLiteQuery(db, queryBody);
		while(qr1.Step()){
			dataRA[0] = qr1.GetInteger("type").ToString();
			dataRA[1] = qr1.GetInteger("atkPower").ToString();
			dataRA[2] = qr1.GetString("reload");
			dataRA[3] = qr1.GetString("enUsage");
			dataRA[4] = qr1.GetInteger("bulletSpeed").ToString();
			dataRA[5] = qr1.GetString("bombDist");
			dataRA[6] = qr1.GetString("bladeTime");
			dataRA[7] = qr1.GetInteger("no").ToString();
			weightArry[5] = qr1.GetInteger("weight");
		}
		
		//サブ武器情報
		partNo = int.Parse(varMan.prtsSub.Substring(0,2)).ToString();
		queryBody = "SELECT * FROM subunit WHERE no = " + partNo;
		qr1 = new SQLiteQuery(db, queryBody);
		while(qr1.Step()){
			subWeaponSc.type = qr1.GetInteger("type");
			weightArry[6] = qr1.GetInteger("weight");
			subWeaponSc.pow = float.Parse(qr1.GetInteger("atkPower").ToString());
			subWeaponSc.rate = float.Parse(qr1.GetString("reload"), CultureInfo.InvariantCulture);
			subWeaponSc.relativeSpeed = float.Parse(qr1.GetString("param3"), CultureInfo.InvariantCulture);
			subWeaponSc.bombRange = float.Parse(qr1.GetString("param4"), CultureInfo.InvariantCulture);
			subWeaponSc.weaponNo = qr1.GetInteger("no");
			// The ammo reserve comes from the sub-unit row; one body code adds one more.
			numAmmo = qr1.GetInteger("NofA");
			//ニバシチだったら弾おおくね
			if(varMan.prtsBody.Substring(0,2) == "14"){
				numAmmo += 1;
			}
		}
		db.Close();	//切断


		//重量の処理
		weightArry[0] = weightArry[1] + ( weightArry[3] + weightArry[4] + weightArry[5] + weightArry[6] );
		
		//過重量
		if(weightArry[0] > weightArry[7]){
			disENchg = (weightArry[7] - weightArry[0])*0.002F;
			disCorner = (weightArry[7] - weightArry[0])*0.001F;
			maxHealth = float.Parse(dataBody[0]) + float.Parse(dataLeg[0]) + float.Parse(dataBack[0]) + ( (weightArry[7]-weightArry[0])*15F );
			accel = float.Parse(dataLeg[4], CultureInfo.InvariantCulture)*0.7F;
			bstPow = float.Parse(dataBack[2])*0.7F;
			Debug.Log("##overweight##");
		}else{
			disENchg = (weightArry[7] - weightArry[0])*0.001F;
			disCorner = 0F;
			maxHealth = float.Parse(dataBody[0]) + float.Parse(dataLeg[0]) + float.Parse(dataBack[0]) + ( (weightArry[7]-weightArry[0])*7F );
			accel = float.Parse(dataLeg[4], CultureInfo.InvariantCulture);
			bstPow = float.Parse(dataBack[2]);
		}
		
		//重量差による軽減は機能してません(ブースト回復速度・装甲値・防御係数
		
		//総重量の合計（元）合計（重量オーバー込み）を1/2
		allWeight = (weightArry[0] + weightArry[7]) / 2F;
		
		//トラック戦の重量制限数値
		if(varMan.singleModeSelected == 40){
			if(weightArry[0] > 1300){
				varMan.alertStack[0] = 8;
				btlUImanage.initilizeVariable();
				Application.LoadLevel(6);
			}
		}else if(varMan.singleModeSelected == 45){
			if(weightArry[0] < 1600){
				varMan.alertStack[0] = 8;
				btlUImanage.initilizeVariable();
				Application.LoadLevel(6);
			}
		}
		
		
		
		//=========清算オプション処理開始============

		float opBstMax = 0F;
		// Each option flag picks one bonus from opVariable; unset flags leave 0, so the sums below
		// are unchanged.
		if(varMan.optionUsing[6]){
			opBstMax = opVariable[0];
		}
		
		
		float opDisGuard = 0F;
		if(varMan.optionUsing[7]){
			opDisGuard = opVariable[1];
		}
		
		float opCoeCorner = 0F;
		if(varMan.optionUsing[13]){
			opCoeCorner = opVariable[2];
		}
		
		float opLockonClose = 0F;
		if(varMan.optionUsing[14]){
			opLockonClose = opVariable[3];
		}
		
		float opLockonFar = 0F;
		if(varMan.optionUsing[20]){
			opLockonFar = opVariable[4];
		}
		
		//耐久
		float opHpMax = 0F;
		if(varMan.optionUsing[21]){
			opHpMax = opVariable[5];
		}
		
		Debug.Log(opBstMax + "_#_" + opDisGuard + "_#_" + opCoeCorner + "_#_" + opLockonClose + "_#_" + opLockonFar + "_#_" + opHpMax);
		
		//=========清算オプション処理終わり============
		
		//オプション補正がかかったステータス

		maxHealth = maxHealth + opHpMax;
		
		maxBoost = float.Parse(dataBody[2]) + opBstMax;
		bstUsg = float.Parse(dataBack[4], CultureInfo.InvariantCulture);			//ブースト通常消費量
		bstCoe = float.Parse(dataBack[3], CultureInfo.InvariantCulture);			//ブースト機動力
		bstPow = float.Parse(dataBack[2]) * (weightArry[0] > weightArry[7] ? 0.7F : 1F);			//ブースト機動加速度
		bstTime = float.Parse(dataBack[5], CultureInfo.InvariantCulture);			//ブースト時間
		maxSpd = float.Parse(dataLeg[2]);			//最高速度
		strCoe = float.Parse(dataLeg[3], CultureInfo.InvariantCulture) + disCorner;			//小回り係数
		
		//コーナリングの値が低下しない
		if(strCoe < 0.5F){
			strCoe = 0.5F;
		}
		bstReco = float.Parse(dataBody[3], CultureInfo.InvariantCulture) + disENchg + opDisGuard;			//ブースト回復速度
		lockonTime = float.Parse(dataBody[6], CultureInfo.InvariantCulture) - opCoeCorner;		//ロックオンかかるまでの時間
		// The value picked by option 13 shortens lock-on time, floored at 0.
		if(lockonTime < 0){
			lockonTime = 0;
		}
		lockonRange = float.Parse(dataBody[5]) + opLockonClose + opLockonFar;		//ロックオン可能距離
		ORlimit = float.Parse(dataBody[4]);
		//これがあると「オプションによって防がれています」って表記あるのに増えるんですよね
		//復活地帯cannonはデフォの値なのでそれが答え
		if(varMan.optionUsing[26]){
			ORlimit += 4F;
		}

		// Copying ORlimit here makes the first override last the full limit.
		ORnowLim = ORlimit;
		
		
		//レッグによるタイプ補正
		if(varMan.prtsLeg.Substring(0,2) == "13"){		//ロジック
			bstCoe = bstCoe - 40;
			maxBoost = maxBoost - 20;
		}
		
		//バックパック反映処理
		if(varMan.prtsBack.Substring(0,2) == "13"){		//緊急回避
			maxSpd = maxSpd + 40;
		}else if(varMan.prtsBack.Substring(0,2) == "15"){		//ダウンロード推進
			maxBoost = maxBoost + 15;
		}else if(varMan.prtsBack.Substring(0,2) == "23"){		//バーサス１２
			maxSpd = maxSpd + 10;
			bstCoe = bstCoe + 10;
			strCoe = strCoe + 0.05F;
			bstPow = bstPow + 5;
		}
		
		//左腕レアリティチェック
		//幻予フェイスのみカエルさくせこカエルによるレアリティ補正
		if(varMan.prtsLarm.Substring(0,2) == "67"){		//カエルフェイス
			maxSpd = maxSpd + 15;
			bstCoe = bstCoe + 15;
			strCoe = strCoe + 0.05F;
			accel = accel + 0.1F;
			bstPow = bstPow + 10;
		}else if(varMan.prtsLarm.Substring(0,2) == "71"){		//ブーストキラー
			bstReco = bstReco + 0.15F;
			maxBoost = maxBoost + 15;
		}
		//右腕レアリティチェック
		//幻予フェイスのみカエルさくせこカエルによるレアリティ補正
		if(varMan.prtsRarm.Substring(0,2) == "67"){		//カエルフェイス
			maxSpd = maxSpd + 15;
			bstCoe = bstCoe + 15;
			strCoe = strCoe + 0.05F;
			accel = accel + 0.1F;
			bstPow = bstPow + 10;
		}else if(varMan.prtsRarm.Substring(0,2) == "71"){		//ブーストキラー
			bstReco = bstReco + 0.15F;
			maxBoost = maxBoost + 15;
		}
		
		//バケモノバブルにはエアの性能が付属しないぶんの補正
		if(varMan.optionUsing[25]){
			// Halving comes after all flat additions, so those are halved too.
			maxBoost = maxBoost * 0.5F;
		}
		
		//不正防止とデバッグでの文字化け防止に強制上限つけるね
		if(bstReco > 2.2F){
			bstReco = 2.2F;
		}
	}
	
	//前に読み込んだWPとの文字列引っ張る(INT)
	private void weaponDataInport(){
		
		// Multipliers start at 1 and the additive bullet-speed bonus at 0, so unset options leave
		// values unchanged.
		float opAtkUp = 1F;
		if(varMan.optionUsing[8]){
			opAtkUp = opVariable[6];
		}
		
		float opWepVUp = 1F;
		if(varMan.optionUsing[9]){
			opWepVUp = opVariable[6];
		}
		
		float opReloadDown = 1F;
		if(varMan.optionUsing[10]){
			opReloadDown = opVariable[7];
		}
		
		float opProBornUp = 0F;
		if(varMan.optionUsing[11]){
			opProBornUp = opVariable[8];
		}
		
		LarmSc.type = int.Parse(dataLA[0]);												//タイプ
		LarmSc.pow = float.Parse(dataLA[1]) * opWepVUp;									//威力
		LarmSc.rate = float.Parse(dataLA[2], CultureInfo.InvariantCulture) * opReloadDown;									//リロード
		if(varMan.prtsBody.Substring(0,2) == "15"){
			LarmSc.rate *= 0.9F;
		}															
		LarmSc.usage = float.Parse(dataLA[3], CultureInfo.InvariantCulture);										//使用電力
		if(varMan.prtsBody.Substring(0,2) == "13"){
			LarmSc.usage *= 0.5F;
		}else if(varMan.prtsBody.Substring(0,2) == "18"){
			LarmSc.usage *= 0.8F;
			LarmSc.pow *= 0.85F;
		}														
		LarmSc.relativeSpeed = float.Parse(dataLA[4]) + opProBornUp;							//弾速
		LarmSc.bombRange = float.Parse(dataLA[5], CultureInfo.InvariantCulture);									//爆発距離
		LarmSc.bladeTime = float.Parse(dataLA[6], CultureInfo.InvariantCulture);									//ブレード持続時間
		LarmSc.weaponNo = int.Parse(dataLA[7]);										//武器番号
		
		RarmSc.type = int.Parse(dataRA[0]);										//タイプ
		// Power passes through option, leg, body and back multipliers. Because these are products
		// their order does not change the final pow, except where pow is read midway for the
		// health and range bonuses below.
		RarmSc.pow = float.Parse(dataRA[1]) * opAtkUp;										//威力
		
		//脚種ボーナスによる補正
		if(varMan.prtsLeg.Substring(0,2) == "06" || varMan.prtsLeg.Substring(0,2) == "07"){		//タンク
			RarmSc.pow *= 1.15F;
		}else if(varMan.prtsLeg.Substring(0,2) == "10"){		//キャタピラー
			LarmSc.pow *= 1.08F;
			RarmSc.pow *= 1.08F;
		}else if(varMan.prtsLeg.Substring(0,2) == "19"){		//リフター
			LarmSc.pow *= 1.15F;
			RarmSc.pow *= 1.15F;
		}else if(varMan.prtsLeg.Substring(0,2) == "05"){		//スパイダー
			// Weapon-number range checks here and below are inclusive at both ends.
			if(LarmSc.weaponNo <= 18){
				LarmSc.pow *= 1.15F;
			}
			if(RarmSc.weaponNo <= 18){
				RarmSc.pow *= 1.15F;
			}
		}else if(varMan.prtsLeg.Substring(0,2) == "08"){		//ダイオー
			if(LarmSc.weaponNo <= 9){
				LarmSc.pow *= 1.15F;
			}
			if(LarmSc.weaponNo >= 19 && LarmSc.weaponNo <= 27){
				LarmSc.pow *= 1.15F;
			}
			if(RarmSc.weaponNo <= 9){
				RarmSc.pow *= 1.15F;
			}
			if(RarmSc.weaponNo >= 19 && RarmSc.weaponNo <= 27){
				RarmSc.pow *= 1.15F;
			}
		}else if(varMan.prtsLeg.Substring(0,2) == "09"){		//メカノクス
			if(LarmSc.weaponNo >= 19 && LarmSc.weaponNo <= 36){
				LarmSc.pow *= 1.15F;
			}
			if(RarmSc.weaponNo >= 19 && RarmSc.weaponNo <= 36){
				RarmSc.pow *= 1.15F;
			}
		}else if(varMan.prtsLeg.Substring(0,2) == "16"){		//ビーム重装
			if(LarmSc.weaponNo >= 46 && LarmSc.weaponNo <= 54){
				LarmSc.pow *= 1.2F;
			}
			if(RarmSc.weaponNo >= 46 && RarmSc.weaponNo <= 54){
				RarmSc.pow *= 1.2F;
			}
		}
		//オプション20による補正
		if(varMan.optionUsing[23]){
			if(LarmSc.weaponNo >= 46 && LarmSc.weaponNo <= 54){
				LarmSc.pow *= 1.1F;
			}
			if(RarmSc.weaponNo >= 46 && RarmSc.weaponNo <= 54){
				RarmSc.pow *= 1.1F;
			}
		}
		
		RarmSc.usage = float.Parse(dataRA[3], CultureInfo.InvariantCulture);										//使用電力
		//オプション２２による補正
		if(varMan.optionUsing[25]){
			RarmSc.usage = RarmSc.usage * 0.25F;
			LarmSc.usage = LarmSc.usage * 0.25F;
		}

		RarmSc.rate = float.Parse(dataRA[2], CultureInfo.InvariantCulture) * opReloadDown;										//リロード
		//制限オプションによる補正
		if(varMan.prtsBody.Substring(0,2) == "15"){
			RarmSc.rate *= 0.9F;
		}else if(varMan.prtsBody.Substring(0,2) == "21"){
			RarmSc.rate *= 0.7F;
		}
		if(varMan.prtsBody.Substring(0,2) == "13"){
			RarmSc.usage *= 0.5F;
		}else if(varMan.prtsBody.Substring(0,2) == "18"){
			RarmSc.usage *= 0.8F;
			RarmSc.pow *= 0.85F;
		}														
		RarmSc.relativeSpeed = float.Parse(dataRA[4]) + opProBornUp;							//弾速
		RarmSc.bombRange = float.Parse(dataRA[5], CultureInfo.InvariantCulture);									//爆発距離
		RarmSc.bladeTime = float.Parse(dataRA[6], CultureInfo.InvariantCulture);									//ブレード持続時間
		RarmSc.weaponNo = int.Parse(dataRA[7]);										//武器番号
		//レンジ変更武器の増加値登録
		if(LarmSc.weaponNo == 64 || LarmSc.weaponNo == 65){
			maxHealth = maxHealth + LarmSc.pow;
			Debug.Log("pow_" + LarmSc.pow);
		}else if(LarmSc.weaponNo == 68 || LarmSc.weaponNo == 69){
			lockonRange = lockonRange + LarmSc.pow;
		}
		if(RarmSc.weaponNo == 64 || RarmSc.weaponNo == 65){
			maxHealth = maxHealth + RarmSc.pow;
		}else if(RarmSc.weaponNo == 68 || RarmSc.weaponNo == 69){
			lockonRange = lockonRange + RarmSc.pow;
		}
		
		//バックパックによる補正
		if(varMan.prtsBack.Substring(0,2) == "21"){//斧
			subWeaponSc.relativeSpeed += 25F;
			RarmSc.relativeSpeed += 25F;
			LarmSc.relativeSpeed += 25F;
		}else if(varMan.prtsBack.Substring(0,2) == "19"){//遠距
			RarmSc.relativeSpeed += 35F;
			LarmSc.relativeSpeed += 35F;
			RarmSc.pow *= 1.1F;
			LarmSc.pow *= 1.1F;
		}else if(varMan.prtsBack.Substring(0,2) == "18"){//射撃
			//ミサイルなら
			if(RarmSc.weaponNo >= 55 && RarmSc.weaponNo <= 63){
				RarmSc.rate *= 0.8F;
				RarmSc.usage *= 0.9F;
			}
			if(LarmSc.weaponNo >= 55 && LarmSc.weaponNo <= 63){
				LarmSc.rate *= 0.8F;
				LarmSc.usage *= 0.9F;
			}
			if(subWeaponSc.weaponNo >= 29 && subWeaponSc.weaponNo <= 37){
				subWeaponSc.rate *= 0.8F;
			}
		}
		//脚パーツによる補正
		if(varMan.prtsLeg.Substring(0,2) == "23"){		//バーサス１２
			RarmSc.pow *= 1.15F;
			LarmSc.pow *= 1.15F;
		}
	}
}
