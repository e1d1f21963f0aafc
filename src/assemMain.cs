/*
 * Runs the machine assembly screen. Awake copies part stats for bodies, legs, back units, weapons,
 * subunits and options from a local SQLite file into two static three-dimensional tables. Start
 * fills per-category ownership lists, either from the player's Kii bucket or from fixed offline
 * values. Category and part buttons build scrolling menus, write the chosen part into the shared
 * varMan code strings and call loadDBdata, which turns table rows into graded labels and tweened
 * bar widths and recomputes machine totals with an overweight adjustment. Slot handlers save and
 * restore whole builds as concatenated code strings, and the leave and repair handlers save data
 * and load another scene.
 */
using UnityEngine;
using System.Text;
 
public class assemMain : MonoBehaviour {
	
	/// <summary>
	/// Table names used in the queries. Awake reads indices 0 to 4 and 6; option rows read through
	/// index 6 are stored in table slot 5 of the static arrays, so for options the array slot and
	/// this index differ.
	/// </summary>
	private string[] tableName = new string[] { "body", "leg", "back", "weapon", "subunit", "course", "option" };
	
	/// <summary>
	/// Build component found on the assemFrame object in Start. Each part change clears its
	/// reBuildSw flag before the stats are reloaded.
	/// </summary>
	assemBuild buildSc;
	/// <summary>
	/// Open only during Awake. It is closed and set to null once every table has been copied, and
	/// all later reads use the static arrays.
	/// </summary>
	SQLiteDB db;
	/// <summary>
	/// Numeric part stats indexed as [table slot, field, row], where row is the database id minus
	/// one. Because the array is static it is shared by every instance and is overwritten by each
	/// Awake.
	/// </summary>
	private static int[, ,] integerData = new int[6, 20, 99];
	/// <summary>
	/// Text part stats with the same indexing as integerData. Field numbers differ per table: for
	/// example, names sit at field 0 for bodies but at field 1 for weapons.
	/// </summary>
	private static string[, ,] stringData = new string[6, 20, 99];
	
	/// <summary>
	/// Makes Update run initializeBar once, on the first frame, after Start has allocated the part
	/// lists and found buildSc.
	/// </summary>
	bool onceSw = false;
	
	//テーブルリストア確認用
	string dbPath;
	/// <summary>
	/// Flipped after each part reload. barAction writes the new width into either the to or the
	/// from end of the tween depending on this value, then calls Toggle.
	/// </summary>
	bool toggleManage = true;
	
	/// <summary>
	/// Scroll view container that every menu row is parented to. Category switches reset its
	/// UIScrollView position.
	/// </summary>
	public GameObject parentObj;
	
	/// <summary>
	/// Ownership lists are indexed by part number starting at 1, and slot 0 is unused. Each entry
	/// is the damage value shown as a percentage and appended to part codes. The value nn hides the
	/// part from menus and bk marks it broken.
	/// </summary>
	string[] bodyPartsData; //ボディパーツリスト
	string[] legPartsData; //レッグパーツリスト
	string[] backPartsData; //バックパーツリスト
	/// <summary>
	/// Both arm lists hold parts 1 to 82 and read the same weapon table rows, so one weapon number
	/// gives the same stats on either arm.
	/// </summary>
	string[] leftPartsData; //左手パーツリスト
	string[] rightPartsData; //右手パーツリスト
	string[] subPartsData; //サブパーツリスト
	string[] opPartsData; //オプションパーツリスト
	
	/// <summary>
	/// Currently open category: 0 none, 1 body, 2 leg, 3 back, 4 left arm, 5 right arm, 6 subunit,
	/// 7 option. Most handlers branch on this value.
	/// </summary>
	public int nowSelectColumn = 0; //現在選択カラム
	
	
	/// <summary>
	/// Rows created by loadMenu and btacTitle. Part rows are stored at their part number and group
	/// titles at group number plus 90, so menuObjectDelete only needs to clear indices 1 to 99.
	/// </summary>
	GameObject[] deleteObj; //メニュー削除配列
	
	//ステータスバーパーツ
	public GameObject EnduranceBar;
	/// <summary>
	/// Bars are numbered for barAction starting with EnduranceBar as 1: numbers 1 to 8 are per-part
	/// bars and 9 to 13 are machine totals. Each bar needs a child named Label and a TweenWidth
	/// component.
	/// </summary>
	public GameObject DamageBar;
	public GameObject DataLoadBar;
	public GameObject PrimaryStatBar;
	public GameObject SecondaryStatBar;
	public GameObject TertiaryStatBar;
	public GameObject LockOnBar;
	public GameObject SpareStatBar;
	public GameObject TotalEnduranceBar;
	public GameObject StabilityBar;
	public GameObject EnergyRegenBar;
	public GameObject TopSpeedBar;
	public GameObject TotalDataLoadBar;
	/// <summary>
	/// Update shows this whenever the total data load is strictly greater than the leg's load
	/// limit.
	/// </summary>
	public GameObject overWeight; //超過表示
	
	
	//説明書き出し系
	public UILabel nameGo;
	/// <summary>
	/// Update copies details and partsName into detailGo and nameGo every frame, so handlers only
	/// need to set those two strings.
	/// </summary>
	public UILabel detailGo;
	
	/// <summary>
	/// Label texts for the per-part bars, rebuilt by loadDBdata for the current category.
	/// Categories that use fewer bars blank the rest.
	/// </summary>
	private string partsName;
	private string param01;
	private string param02;
	private string param03;
	private string param04;
	private string param05;
	private string param06;
	private string param07;
	private string param08;
	/// <summary>
	/// Description text shown under the part name. For body, leg and back parts, Update swaps it
	/// with ablTempDetail every five seconds.
	/// </summary>
	private string details;
	private string status;
	
	//機体ステータス表示系
	private float stsBst;
	private float stsBstSpd;
	/// <summary>
	/// Rounded boost speed of the current back unit. The top speed total grades this value
	/// directly.
	/// </summary>
	private float stsBstCoe;
	private string stsBstText;
	
	/// <summary>
	/// Total endurance: body, leg and back health, plus both arm shield bonuses, plus the
	/// overweight adjustment, rounded up.
	/// </summary>
	private int stsHealth;
	private int stsHealthBD;
	private int stsHealthLG;
	private int stsHealthBK;
	
	/// <summary>
	/// Loads of body, back, left arm, right arm and subunit. Their sum is the machine load compared
	/// against stsMxWght.
	/// </summary>
	private int stsWghtBD;
	private int stsWghtBK;
	private int stsWghtLA;
	private int stsWghtRA;
	private int stsWghtSB;
	/// <summary>
	/// Load limit read from the current leg's maxWeight column. The leg adds no weight of its own
	/// to the load.
	/// </summary>
	private int stsMxWght;
	private int stsNwWght;
	
	//エネルギー回復力
	float stsEnChg;
	/// <summary>
	/// Energy regeneration after the overweight adjustment. loadDBdata keeps it between 0.05 and
	/// 2.2.
	/// </summary>
	float stsNwEnChg;
	string stsNwEnChgText;
	
	float disDef;
	/// <summary>
	/// Overweight adjustments returned by disCalc: disEn for energy regeneration and disHealth for
	/// endurance.
	/// </summary>
	float disEn;
	float disHealth;
	
	/// <summary>
	/// Extra endurance from weapons whose no is 64 or 65 on either arm, equal to their attack
	/// value. It is reset to 0 for any other weapon.
	/// </summary>
	int addHealthL;
	int addHealthR;
	
	/// <summary>
	/// Set once btacNormal has activated all thirteen bars. The leave handlers clear it.
	/// </summary>
	private bool leftBarEnable = false;
	
	
	//サブパーツが積める個数の比
	float subCapacityTemp;
	
	//左側メニューボタン
	UIButton mainBtnSc;
	UIButton normalBtnSc;
	UIButton titleBtnSc;
	
	//オプションパーツのサブパネル
	public GameObject opPanelMain;
	
	//左右ライフルを厚着してると表示
	public int numLA;
	/// <summary>
	/// Part numbers last selected for each arm by btacNormal.
	/// </summary>
	public int numRA;
	
	//ビルド画面製作系ボタン・メニュー
	public GameObject MainPanelOne; //オプション
	/// <summary>
	/// Five panels that hideWindow hides and shows together.
	/// </summary>
	public GameObject MainPanelTwo; //左ウィンドウ
	public GameObject MainPanelThree; //上ウィンドウ
	public GameObject MainPanelFour; //下ウィンドウ
	public GameObject MainPanelFive; //戻るボタン
	
	/// <summary>
	/// Played forward when the panels are hidden and in reverse when they are shown again.
	/// </summary>
	public TweenPosition hideBtnMove;
	
	//スロット画面製作系ボタン・メニュー
	public UILabel machineName; //機体名
	/// <summary>
	/// Lock overlay for slots that are not yet opened. It is only switched on when online.
	/// </summary>
	public GameObject lockUIobj; //ロック画面
	public UILabel nowSelectSlotName; //スロット名
	/// <summary>
	/// Checked by barAction: while this is true, no bar text or width is updated.
	/// </summary>
	private bool barLock = false; //バー状態フラグ
	public UIButton unlockBtn; //解除ボタン
	/// <summary>
	/// Shows the current BaCoin count when the unlock dialog opens.
	/// </summary>
	public UILabel numberOfTicketText; //解除時BaCoin所持数表示
	public GameObject lockConfirmUIObj;
	public GameObject controlLockObj; //スロットコン状態カギ
	public UILabel nowSelectDataName; //現在選択中のスロット
	public UIInput machineNameInput; //機体名入力
	
	//壊れてるパーツ急行画面との連絡系
	public UILabel breakPanelMoney; //所持金
	/// <summary>
	/// Broken-part notice with repair buttons. showBreakPanel shows it when the selected part's
	/// list value is bk.
	/// </summary>
	public GameObject breakPanel; //壊れてる表示
	public UIButton breakPanelBtnMoney; //お金直し
	public UIButton breakPanelBtnCoin; //BaCoin直し
	
	/// <summary>
	/// Repair failure notice. Update shows it for 2.5 seconds after partsRepear sets breakFailedSw.
	/// </summary>
	public GameObject breakFailedPanel;
	private bool breakFailedSw = false;
	private float breakFailedTimer = 0.0f;
	
	//過重量で出撃したら表示する画面
	public GameObject overWeightAlertMain;
	
	
	/// <summary>
	/// Second description text, the ability text for body, leg and back parts, which Update swaps
	/// with details.
	/// </summary>
	string ablTempDetail;
	/// <summary>
	/// Seconds since the last description swap. It only counts while category 1, 2 or 3 is open.
	/// </summary>
	float ablSwitchTimer = 0.0f;
	bool ablIsSwitched = false;
	
	//左側メニューボタン
	UIButton[] opBtn = new UIButton[10];

	void Awake()
	{
		// Every query reuses this variable. When an id has no row, Step returns false at once and
		// that row's array slots keep whatever they held before.
		SQLiteQuery qResult = null;
		
		//データベースを開く(Android用コード)
		db = new SQLiteDB();
		// On Android the file is read as gameDataCopyed.db under persistentDataPath; other
		// platforms read gameData.db directly from StreamingAssets. On Android the copy must
		// already exist at that path when this runs.
		if(Application.platform == RuntimePlatform.Android){
			//ドキュメンツ配下にコピー
			dbPath = Application.persistentDataPath + "/gameDataCopyed.db";
		}else{
			//StreamingAssets配下
			dbPath = Application.streamingAssetsPath + "/gameData.db";
		}
		
		//データベースを開く
		db.Open(dbPath);
		
		//データベースの暗号化解除のキー
		if(config.encryptedDB){
		
			// When the config marks the database as encrypted, the key held in config is applied
			// right after Open and before the first query.
			db.Key( config.wbduabia );
		}
		
		// Database ids start at 1 while array rows start at 0, so idx runs one ahead of i in every
		// loop below.
		int idx = 1;
		
		//テーブルデータの取得
		//ボディデータ
		for(int i = 0; i < 23; i++){
			// One query per id. Body ids 1 to 23 fill rows 0 to 22.
			string tableQuery = ("SELECT * FROM " + tableName[0] + " WHERE id = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				stringData[0, 0, i] = qResult.GetString("name");
				integerData[0, 1, i] = qResult.GetInteger("health"); 	//ボディ耐久力
				integerData[0, 2, i] = qResult.GetInteger("def"); 		//ボディ防御力
				integerData[0, 3, i] = qResult.GetInteger("weight");	//ボディ重量
				integerData[0, 4, i] = qResult.GetInteger("maxEn");		//ボディ最大EN容量
				// Regeneration is stored as text and parsed with float.Parse only when it is
				// displayed.
				stringData[0, 5, i] = qResult.GetString("regEn");		//ボディEN回復力
				integerData[0, 6, i] = qResult.GetInteger("opMemory");	//ボディオプションメモリ数
				integerData[0, 7, i] = qResult.GetInteger("orLimit");	//ボディオーバーロック限界値
				integerData[0, 8, i] = qResult.GetInteger("lockonRange");//ボディのロックオン距離
				stringData[0, 9, i] = qResult.GetString("lockonTime");	//ボディのロックオン速度・sec
				// 表示言語の切り替え
				if(config.gameLang == 0){
				// A gameLang of 0 picks the Japanese columns and any other value picks the English
				// ones. The same field number holds either language, so display code does not
				// check the language again for these texts.
				stringData[0, 10, i] = qResult.GetString("detail");
				stringData[0, 12, i] = qResult.GetString("ability");
				}else{
				stringData[0, 10, i] = qResult.GetString("detailEn");
				stringData[0, 12, i] = qResult.GetString("abilityEn");
				}
			}
			idx++;
		}
		
		
		//レッグデータ
		idx = 1;
		// Legs store their load limit at field 3, where bodies store weight. They also keep speed
		// as an integer and cornering and acceleration as text.
		for(int i = 0; i < 23; i++){
			string tableQuery = ("SELECT * FROM " + tableName[1] + " WHERE id = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				stringData[1, 0, i] = qResult.GetString("name");
				integerData[1, 1, i] = qResult.GetInteger("health"); 	//レッグ耐久力
				integerData[1, 2, i] = qResult.GetInteger("def"); 		//レッグ防御力
				integerData[1, 3, i] = qResult.GetInteger("maxWeight");	//レッグ最大重量
				integerData[1, 4, i] = qResult.GetInteger("normalRun");	//レッグ基本速度
				stringData[1, 5, i] = qResult.GetString("cornering");	//レッグ旋回力
				stringData[1, 6, i] = qResult.GetString("acceleration");//レッグ加速力
				// 表示言語の切り替え
				if(config.gameLang == 0){
				stringData[1, 7, i] = qResult.GetString("detail");
				stringData[1, 9, i] = qResult.GetString("ability");
				}else{
				stringData[1, 7, i] = qResult.GetString("detailEn");
				stringData[1, 9, i] = qResult.GetString("abilityEn");
				}
			}
			idx++;
		}
		
		//バックパーツデータ
		idx = 1;
		for(int i = 0; i < 23; i++){
			string tableQuery = ("SELECT * FROM " + tableName[2] + " WHERE id = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				stringData[2, 0, i] = qResult.GetString("name");
				integerData[2, 1, i] = qResult.GetInteger("health"); 		//ハッグ耐久力
				integerData[2, 2, i] = qResult.GetInteger("def"); 			//ハッグ防御力
				integerData[2, 3, i] = qResult.GetInteger("weight");		//ハッグ重量
				// Boost power is read as an integer, while boost speed, boost usage and the assist
				// multiplier are text that loadDBdata parses as floats.
				integerData[2, 4, i] = qResult.GetInteger("boostPower");	//ハッグブースト推力
				stringData[2, 5, i] = qResult.GetString("boostCoe");		//ハッグブースト速度
				stringData[2, 6, i] = qResult.GetString("boostUsage");		//ハッグブースト消費
				stringData[2, 7, i] = qResult.GetString("assistCoe");		//アシスト補正倍率
				// 表示言語の切り替え
				if(config.gameLang == 0){
				stringData[2, 8, i] = qResult.GetString("detail");			//ハッグ説明
				stringData[2, 10, i] = qResult.GetString("ability");		//ハッグ特殊能力
				}else{
				stringData[2, 8, i] = qResult.GetString("detailEn");		//ハッグ説明
				stringData[2, 10, i] = qResult.GetString("abilityEn");		//ハッグ特殊能力
				}
			}
			idx++;
		}
		
		//武器パーツデータ
		idx = 1;
		// Weapons are looked up by the no column, ids 1 to 90, into rows 0 to 89. The no value
		// itself is kept at field 0 so loadDBdata can recognise particular weapons.
		for(int i = 0; i < 90; i++){
			string tableQuery = ("SELECT * FROM " + tableName[3] + " WHERE no = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				integerData[3, 0, i] = qResult.GetInteger("no");
				stringData[3, 1, i] = qResult.GetString("name");
				integerData[3, 2, i] = qResult.GetInteger("type");
				integerData[3, 3, i] = qResult.GetInteger("weight");
				integerData[3, 4, i] = qResult.GetInteger("atkPower");
				stringData[3, 5, i] = qResult.GetString("reload");
				stringData[3, 6, i] = qResult.GetString("enUsage");
				integerData[3, 7, i] = qResult.GetInteger("bulletSpeed");
				stringData[3, 8, i] = qResult.GetString("bulletSize");
				stringData[3, 9, i] = qResult.GetString("bombDist");
				stringData[3, 10, i] = qResult.GetString("bladeTime");
				// 表示言語の切り替え
				if(config.gameLang == 0){
				stringData[3, 11, i] = qResult.GetString("detail");
				} else {
				stringData[3, 11, i] = qResult.GetString("detailEn");
				}
			}
			idx++;
		}
		
		//サブユニットパーツデータ
		idx = 1;
		// Subunits are looked up by no, ids 1 to 46. Field 1 repeats the no, and field 4 is the
		// weight that loadDBdata shows as data load.
		for(int i = 0; i < 46; i++){
			string tableQuery = ("SELECT * FROM " + tableName[4] + " WHERE no = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				stringData[4, 0, i] = qResult.GetString("name");
				integerData[4, 1, i] = qResult.GetInteger("no");
				integerData[4, 2, i] = qResult.GetInteger("type");
				integerData[4, 3, i] = qResult.GetInteger("useSlot");
				integerData[4, 4, i] = qResult.GetInteger("weight");
				integerData[4, 5, i] = qResult.GetInteger("atkPower");
				stringData[4, 6, i] = qResult.GetString("reload");
				integerData[4, 7, i] = qResult.GetInteger("NofA");
				stringData[4, 8, i] = qResult.GetString("param2");
				stringData[4, 9, i] = qResult.GetString("param3");
				stringData[4, 10, i] = qResult.GetString("param4");
				// 表示言語の切り替え
				if(config.gameLang == 0){
				stringData[4, 11, i] = qResult.GetString("detail");
				} else {
				stringData[4, 11, i] = qResult.GetString("detailEn");
				}
			}
			idx++;
		}
		
		//オプションパーツデータ
		idx = 1;
		// Options are read through tableName[6] but stored in table slot 5, with only a name and a
		// description. btacOption and optionMenuLoad read them by row.
		for(int i = 0; i < 28; i++){
			string tableQuery = ("SELECT * FROM " + tableName[6] + " WHERE id = " + idx);
			qResult = new SQLiteQuery(db, tableQuery);
			
			//Stepでフェッチ(ループさせることで値を全取得する)
			while(qResult.Step())
			{
				//文字列配列
				stringData[5, 0, i] = qResult.GetString("name");
				// 表示言語の切り替え
				if(config.gameLang == 0){
				stringData[5, 1, i] = qResult.GetString("detail");
				} else {
				stringData[5, 1, i] = qResult.GetString("detailEn");
				}
			}
			idx++;
		}
		
		//DBを閉じる。
		db.Close();
		// The database is only needed during Awake; every later read uses the static arrays.
		db = null;
	}
	
	// Use this for initialization
	void Start (){
		
		// Find returns null when no active object named assemFrame exists, and the chained
		// gameObject access then throws a NullReferenceException.
		buildSc = GameObject.Find("assemFrame").gameObject.GetComponent<assemBuild>();
		
		onceSw = false;
		nowSelectColumn = 0;
		
		addHealthL = 0;
		addHealthR = 0;
		
		// Each list gets one extra slot so part numbers index it directly. The weapon and subunit
		// lists get two extra, matching loadData's reads of parts 1 to 82 and 1 to 42.
		bodyPartsData = new string[23 + 1];
		legPartsData = new string[23 + 1];
		backPartsData = new string[23 + 1];
		leftPartsData = new string[81 + 2];
		rightPartsData = new string[81 + 2];
		subPartsData = new string[41 + 2];
		opPartsData = new string[28 + 1];
		deleteObj = new GameObject[100];
		
		// Online, a failed fetch sets alert code 7 and loads scene 6 instead of continuing.
		// Offline, fixed starter lists are used.
		if(!config.kiiOffLine){
			//Kiiからパーツ情報を取得
			bool complete = loadData();
			if(!complete){
				varMan.alertStack[0] = 7;
				Application.LoadLevel(6);
			}
		} else {
			loadPartsDataOffline();
		}
		
		//左オプションボタン取得
		for(int i = 0; i < 10; i++){
			if(i == 9){
				// The option slot buttons are children of opPanelMain named op01 to op09 and op10.
				// The tenth name has no leading zero, hence the separate case.
				opBtn[i] = opPanelMain.transform.Find( "op" + ( i + 1 ) ).GetComponent<UIButton>();
			}else{
				opBtn[i] = opPanelMain.transform.Find( "op0" + ( i + 1 ) ).GetComponent<UIButton>();
			}
		}
		
		machineName.text = varMan.machineName;
		// Slot labels are zero-padded to two digits, so slot 3 gives DATA03.
		nowSelectDataName.text = "DATA" + varMan.selectedMachineNum.ToString("00");
		
		breakFailedSw = false;
		breakFailedTimer = 0.0f;
		
		ablSwitchTimer = 0.0f;
		ablIsSwitched = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// initializeBar waits for the first Update so that it runs after Start on this component.
		// The labels are cleared afterwards, so the screen opens with bars filled but no part
		// named.
		if(onceSw == false){
			
			//一回だけ初期化関数を走らせる
			onceSw = true;
			initializeBar();
			
			details = string.Empty;
			partsName = string.Empty;
		}
		
		//ThemPartsDetailラベル：機体ステータスの関数から取り出す
		detailGo.text = details;
		
		//ThemPartsNameラベル：機体ステータスの関数から取り出す
		nameGo.text = partsName;
		
		
		//重量超過の表示
		if(stsMxWght < stsNwWght){
			// Only a load strictly above the limit shows the warning; a load equal to the limit
			// does not.
			overWeight.SetActive(true);
		} else {
			overWeight.SetActive(false);
		}
		
		//貧乏落ち表示
		if(breakFailedSw){

			// Counts seconds while the failure notice is up. After 2.5 seconds the notice is
			// hidden and the flag and timer are reset.
			breakFailedTimer += Time.deltaTime;
			breakFailedPanel.SetActive(true);

			if(breakFailedTimer > 2.5f){
				breakFailedTimer = 0.0f;
				breakFailedSw = false;
				breakFailedPanel.SetActive(false);
			}
		}
		
		//追尾→武装機能の表示チェンジは5秒おきに
		if(nowSelectColumn >= 1 && nowSelectColumn <= 3){
		// The swap only runs for body, leg and back, the categories whose loadDBdata branch sets
		// ablTempDetail. The arm and subunit branches only set details.
		ablSwitchTimer += Time.deltaTime;
		
		 if(ablSwitchTimer > 5.0f){
			 
			// Three-way swap: every five seconds the visible text and the stored text exchange
			// places, so the description and ability text alternate until another part is shown.
			string tempDetail = details;
			
			details = ablTempDetail;
			ablTempDetail = tempDetail;
			
			ablSwitchTimer = 0.0f;
		 }
		}
	}
	
	//パーツデータを取得
	void loadDBdata(string name){
		
		// Shows the stats of the equipped part in one category and recomputes the machine totals.
		// The name parameter picks the body, leg, back, larm, rarm or subunit branch; any other
		// name goes straight to the totals. Each branch reads the part number from the first two
		// characters of the varMan code, uses it minus one as the table row and the number itself
		// as the ownership list index, and fills bars 1 to 8. It also stores values that the
		// totals section combines with values left by earlier calls.
		string str;
		int i = 0;
		
		//どのパーツカラムを選択中か
		if (name == "body") {
			
			// For example, code 0715 gives part 7 and row 6, and the damage value comes from
			// bodyPartsData[7].
			str = varMan.prtsBody.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[14];
			
			//ボディパーツの耐久力
			param[0] = integerData[0, 1, i].ToString();
			//ボディパーツ損傷度
			param[1] = bodyPartsData[i + 1].ToString();
			// Broken parts show as 100% on the damage bar.
			if(param[1] == "bk"){
				param[1] = "100";
			}
			
			//ボディパーツ重量
			param[2] = integerData[0, 3, i].ToString();
			//エネルギー容量
			param[3] = integerData[0, 4, i].ToString();
			//エネルギー回復力
			param[4] = stringData[0, 5, i];
			//アンロックオプションメモリ数
			param[6] = integerData[0, 7, i].ToString();
			//ロックオン距離
			param[7] = integerData[0, 8, i].ToString();
			//ロックオン速度
			param[8] = stringData[0, 9, i];
			
			// Name, description and ability text sit at body fields 0, 10 and 12.
			param[9] = stringData[0, 0, i];
			param[10] = stringData[0, 10, i];
			param[11] = stringData[0, 11, i];
			param[12] = stringData[0, 12, i];
			param[13] = stringData[0, 13, i];
			
			Debug.Log( i );
			
			//部品名代入
			partsName = param[9];
			
			
			// 表示言語の切り替え
			//エネルギー容量(barC)の解読
			if(config.gameLang == 0){
			param04 = ("エネルギー容量：" + param[3]);
			} else {
			param04 = ("EnergyCapacity: " + param[3]);
			}
			// The energy capacity bar spans 60 to 230.
			barAction(4, 230, 60, float.Parse(param[3]), param04, false);
			
			//エネルギー回復力(barD)の解読
			float param05Num = float.Parse(param[4]);
			stsEnChg = param05Num;
			
			// Grades use descending thresholds in steps of 0.15. For example, 1.58 fails 1.70 but
			// passes 1.55, giving A class; anything below 0.80 shows a dash.
			if(param05Num >= 1.70f){
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Sクラス"; } else { param05 = "EnergyRegeneration: S-CLASS"; }
			} else if (param05Num >= 1.55f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Aクラス"; } else { param05 = "EnergyRegeneration: A-CLASS"; }
			} else if (param05Num >= 1.40f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Bクラス"; } else { param05 = "EnergyRegeneration: B-CLASS"; }
			} else if (param05Num >= 1.25f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Cクラス"; } else { param05 = "EnergyRegeneration: C-CLASS"; }
			} else if (param05Num >= 1.10f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Dクラス"; } else { param05 = "EnergyRegeneration: D-CLASS"; }
			} else if (param05Num >= 0.95f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Eクラス"; } else { param05 = "EnergyRegeneration: E-CLASS"; }
			} else if (param05Num >= 0.80f) {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：Fクラス"; } else { param05 = "EnergyRegeneration: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param05 = "エネルギー回復力：- "; } else { param05 = "EnergyRegeneration: - "; }
			}
			// The bar spans 0.80 to 1.60, so S-class values run past the full width.
			barAction(5, 1.60f, 0.80f, param05Num, param05, false);
			
			
			// 表示言語の切り替え
			//ボディパーツの耐久力
			if(config.gameLang == 0){
			param01 = ("耐久力 : " + param[0]);
			param02 = ("損傷度 : " + param[1] + "%");
			param03 = ("データ重量：" + param[2]);
			
			//ロックオン距離(barH)の解読
			param07 = "ロック距離：" + param[7];
			} else {
			param01 = ("Endurance:  " + param[0]);
			param02 = ("Damage:  " + param[1] + "%");
			param03 = ("DataLoad: " + param[2]);
			
			//ロックオン距離(barH)の解読
			param07 = "Lock-onRange: " + param[7];
			}
			
			// The body endurance bar spans 3000 to 14000. For example, 8500 gives (8500 - 3000) /
			// 11000 = 0.5, a 200-pixel bar.
			barAction(1, 14000, 3000, float.Parse(param[0]), param01, false);
			// Damage and data load are drawn inverted, so a less damaged or lighter part shows a
			// longer bar.
			barAction(2, 100, 0, float.Parse(param[1]), param02, true);
			barAction(3, 730, 290, float.Parse(param[2]), param03, true);
			
			//機体のトータル耐久力計算用に保管
			stsHealthBD = int.Parse(param[0]);
			//機体のトータル重量計算用に保管
			stsWghtBD = int.Parse(param[2]);
			
			// Lock-on range uses bar 6 and lock-on speed uses bar 7, and bar 8 is blanked below.
			barAction(6, 700, 290, float.Parse(param[7]), param07, false);
			
			//ロックオン速度(barI)の解読
			float param08Num = float.Parse(param[8]);
			
			// Lock-on speed is a time, so the scale is reversed and smaller values grade higher.
			// For example, 0.7 fails every test down to 0.8, passes 0.6 and is A class; 1.8 or
			// more shows a dash.
			if(param08Num >= 1.8f){
				if (config.gameLang == 0) { param08 = "ロック速度：- "; } else { param08 = "Lock-onSpeed: - "; }
			} else if(param08Num >= 1.6f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Fクラス"; } else { param08 = "Lock-onSpeed: F-CLASS"; }
			} else if(param08Num >= 1.4f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Eクラス"; } else { param08 = "Lock-onSpeed: E-CLASS"; }
			} else if(param08Num >= 1.2f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Dクラス"; } else { param08 = "Lock-onSpeed: D-CLASS"; }
			} else if(param08Num >= 1.0f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Cクラス"; } else { param08 = "Lock-onSpeed: C-CLASS"; }
			} else if(param08Num >= 0.8f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Bクラス"; } else { param08 = "Lock-onSpeed: B-CLASS"; }
			} else if(param08Num >= 0.6f) {
				if (config.gameLang == 0) { param08 = "ロック速度：Aクラス"; } else { param08 = "Lock-onSpeed: A-CLASS"; }
			} else {
				if (config.gameLang == 0) { param08 = "ロック速度：Sクラス"; } else { param08 = "Lock-onSpeed: S-CLASS"; }
			}
			// Inverted bar across 0.30 to 1.90, so shorter lock times draw longer bars.
			barAction(7, 1.90f, 0.30f, param08Num, param08, true);
			
			//後段はパーツ説明欄の外
			barAction(8, 0, 0, 0, string.Empty, false);
			
			//パーツ説明は差し替えないと
			details = param[10];
			
			// The ability text waits in ablTempDetail until Update swaps it in.
			ablTempDetail = param[12];
		}
		//レッグ
		else if (name == "leg") {
			
			// Leg rows provide endurance, speed, cornering, acceleration and the load limit.
			str = varMan.prtsLeg.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[11];
			
			//レッグパーツの耐久力
			param[0] = integerData[1, 1, i].ToString();
			//レッグパーツ損傷度
			param[1] = legPartsData[i + 1].ToString();
			if(param[1] == "bk"){
				param[1] = "100";
			}
			
			//基本速度
			param[2] = integerData[1, 4, i].ToString();
			//旋回力
			param[3] = stringData[1, 5, i];
			//加速力
			param[4] = stringData[1, 6, i];
			//重量限界
			param[5] = integerData[1, 3, i].ToString();
			//説明
			param[6] = stringData[1, 0, i];
			param[7] = stringData[1, 7, i];
			//アビリティ機能
			param[8] = stringData[1, 8, i];
			//アビリティ機能説明文
			param[9] = stringData[1, 9, i];
			param[10] = stringData[1, 10, i];
			
			Debug.Log( i );
			
			//部品名代入
			partsName = param[6];
			
			// 表示言語の切り替え
			//レッグパーツの耐久力
			if(config.gameLang == 0){
			param01 = ("耐久力 : " + param[0]);
			param02 = ("損傷度 : " + param[1] + "%");
			param03 = ("データ重量限界：" + param[5]);
			} else {
			param01 = ("Endurance: " + param[0]);
			param02 = ("Damage:  " + param[1] + "%");
			param03 = ("DataLoadLimit: " + param[5]);
			}
			barAction(1, 10000, 2500, float.Parse(param[0]), param01, false);
			barAction(2, 100, 0, float.Parse(param[1]), param02, true);
			
			//機体のトータル耐久力計算用に保管
			stsHealthLG = int.Parse(param[0]);
			// The leg's speed is kept in stsBstSpd and its load limit in stsMxWght. Both the
			// totals below and Update's overweight warning read stsMxWght.
			stsBstSpd = float.Parse(param[2]);
			stsMxWght = int.Parse(param[5]);
			
			barAction(3, 2440, 1060, float.Parse(param[5]), param03, false);
			
			
			// 表示言語の切り替え
			//移動速度(barD)の解読
			float param04Num = float.Parse(param[2]);
			// Speed grades step by 10 from 165 upward. For example, 210 passes 205 but not 215,
			// giving B class.
			if(param04Num >= 225){
				if (config.gameLang == 0) { param04 = "移動スピード：Sクラス"; } else { param04 = "MovementSpeed: S-CLASS"; }
			} else if(param04Num >= 215) {
				if (config.gameLang == 0) { param04 = "移動スピード：Aクラス"; } else { param04 = "MovementSpeed: A-CLASS"; }
			} else if(param04Num >= 205) {
				if (config.gameLang == 0) { param04 = "移動スピード：Bクラス"; } else { param04 = "MovementSpeed: B-CLASS"; }
			} else if(param04Num >= 195) {
				if (config.gameLang == 0) { param04 = "移動スピード：Cクラス"; } else { param04 = "MovementSpeed: C-CLASS"; }
			} else if(param04Num >= 185) {
				if (config.gameLang == 0) { param04 = "移動スピード：Dクラス"; } else { param04 = "MovementSpeed: D-CLASS"; }
			} else if(param04Num >= 175) {
				if (config.gameLang == 0) { param04 = "移動スピード：Eクラス"; } else { param04 = "MovementSpeed: E-CLASS"; }
			} else if(param04Num >= 165) {
				if (config.gameLang == 0) { param04 = "移動スピード：Fクラス"; } else { param04 = "MovementSpeed: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param04 = "移動スピード：- "; } else { param04 = "MovementSpeed: - "; }
			}
			// The bar spans 165 to 245, so an F-class leg starts from an empty bar.
			barAction(4, 245, 165, float.Parse(param[2]), param04, false);
			
			
			// 表示言語の切り替え
			//旋回力(barE)の解読
			float param05Num = float.Parse(param[3]);
			// Cornering grades step by 0.10 from 0.80, and acceleration grades below step by 0.15
			// from 0.70.
			if(param05Num >= 1.40f){
				if (config.gameLang == 0) { param05 = "コーナリング：Sクラス"; } else { param05 = "Cornering: S-CLASS"; }
			} else if(param05Num >= 1.30f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Aクラス"; } else { param05 = "Cornering: A-CLASS"; }
			} else if(param05Num >= 1.20f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Bクラス"; } else { param05 = "Cornering: B-CLASS"; }
			} else if(param05Num >= 1.10f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Cクラス"; } else { param05 = "Cornering: C-CLASS"; }
			} else if(param05Num >= 1.00f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Dクラス"; } else { param05 = "Cornering: D-CLASS"; }
			} else if(param05Num >= 0.90f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Eクラス"; } else { param05 = "Cornering: E-CLASS"; }
			} else if(param05Num >= 0.80f) {
				if (config.gameLang == 0) { param05 = "コーナリング：Fクラス"; } else { param05 = "Cornering: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param05 = "コーナリング：- "; } else { param05 = "Cornering: - "; }
			}
			barAction(5, 1.40f, 0.75f, param05Num, param05, false);
			
			
			// 表示言語の切り替え
			//加速力(barF)の解読
			float param06Num = float.Parse(param[4]);
			if(param06Num >= 1.60f){
				if (config.gameLang == 0) { param06 = "加速力：Sクラス"; } else { param06 = "Acceleration: S-CLASS"; }
			} else if(param06Num >= 1.45f) {
				if (config.gameLang == 0) { param06 = "加速力：Aクラス"; } else { param06 = "Acceleration: A-CLASS"; }
			} else if(param06Num >= 1.30f) {
				if (config.gameLang == 0) { param06 = "加速力：Bクラス"; } else { param06 = "Acceleration: B-CLASS"; }
			} else if(param06Num >= 1.15f) {
				if (config.gameLang == 0) { param06 = "加速力：Cクラス"; } else { param06 = "Acceleration: C-CLASS"; }
			} else if(param06Num >= 1.00f) {
				if (config.gameLang == 0) { param06 = "加速力：Dクラス"; } else { param06 = "Acceleration: D-CLASS"; }
			} else if(param06Num >= 0.85f) {
				if (config.gameLang == 0) { param06 = "加速力：Eクラス"; } else { param06 = "Acceleration: E-CLASS"; }
			} else if(param06Num >= 0.70f) {
				if (config.gameLang == 0) { param06 = "加速力：Fクラス"; } else { param06 = "Acceleration: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param06 = "加速力：- "; } else { param06 = "Acceleration: - "; }
			}
			barAction(6, 1.50f, 0.65f, param06Num, param06, false);
			
			//後段はパーツ説明欄の外
			param07 = string.Empty;
			// Legs use only bars 1 to 6, so bars 7 and 8 are given empty text.
			barAction(7, 0, 0, 0, string.Empty, false);
			param08 = string.Empty;
			barAction(8, 0, 0, 0, string.Empty, false);
			
			//パーツ説明は差し替えないと
			details = param[7];
			ablTempDetail = param[9];
		}
		//バックパーツ
		else if (name == "back") {
			
			str = varMan.prtsBack.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[12];
			
			//耐久力・損傷度
			param[0] = integerData[2, 1, i].ToString();
			// The same bk-to-100 rule as the other parts applies here.
			param[1] = backPartsData[i + 1].ToString();
			if(param[1] == "bk"){
				param[1] = "100";
			}
			param[2] = integerData[2, 3, i].ToString();
			// Boost power and boost speed are rounded up and kept as text. For example, a stored
			// boostCoe of 352.4 becomes 353.
			param[3] = (Mathf.CeilToInt((float)integerData[2, 4, i])).ToString();
			param[4] = (Mathf.CeilToInt(float.Parse( stringData[2, 5, i] ))).ToString();
			//ブースト消費(dI)の解読
			param[5] = stringData[2, 6, i];
			//アシスト補正(barH)の解読
			param[6] = stringData[2, 7, i];
			param[7] = stringData[2, 0, i];
			param[8] = stringData[2, 8, i];
			//ブーストアビリティ(barJ)の解読
			param[9] = stringData[2, 9, i];
			param[10] = stringData[2, 10, i];
			param[11] = stringData[2, 11, i];
			
			//部品名代入
			partsName = param[7];
			
			
			// 表示言語の切り替え
			//耐久力・損傷度・データ重量の解読
			if(config.gameLang == 0){
			param01 = ("耐久力 : " + param[0]);
			param02 = ("損傷度 : " + param[1] + "%");
			param03 = ("データ重量：" + param[2]);
			} else {
			param01 = ("Endurance: " + param[0]);
			param02 = ("Damage: " + param[1] + "%");
			param03 = ("DataLoad: " + param[2]);
			}
			barAction(1, 9000, 1100, float.Parse(param[0]), param01, false);
			barAction(2, 100, 0, float.Parse(param[1]), param02, true);
			
			//機体のトータル耐久力計算用に保管
			stsHealthBK = int.Parse(param[0]);
			
			//機体のトータル重量計算用に保管
			stsWghtBK = int.Parse(param[2]);
			
			
			//補正倍率保管
			stsBstCoe = float.Parse(param[4]);
			
			barAction(3, 680, 200, float.Parse(param[2]), param03, true);
			
			
			// 表示言語の切り替え
			//ブースト推力(barA)の解読
			int param04Num = int.Parse(param[3]);
			// Boost acceleration grades step by 15 from 90. For example, 140 passes 135 and is C
			// class.
			if(param04Num >= 180){
				if (config.gameLang == 0) { param04 = "ブースト加速力：Sクラス"; } else { param04 = "BoostAcceleration: S-CLASS"; }
			} else if(param04Num >= 165) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Aクラス"; } else { param04 = "BoostAcceleration: A-CLASS"; }
			} else if(param04Num >= 150) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Bクラス"; } else { param04 = "BoostAcceleration: B-CLASS"; }
			} else if(param04Num >= 135) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Cクラス"; } else { param04 = "BoostAcceleration: C-CLASS"; }
			} else if(param04Num >= 120) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Dクラス"; } else { param04 = "BoostAcceleration: D-CLASS"; }
			} else if(param04Num >= 105) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Eクラス"; } else { param04 = "BoostAcceleration: E-CLASS"; }
			} else if(param04Num >= 90) {
				if (config.gameLang == 0) { param04 = "ブースト加速力：Fクラス"; } else { param04 = "BoostAcceleration: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param04 = "ブースト加速力：- "; } else { param04 = "BoostAcceleration: - "; }
			}
			barAction(4, 200, 80, float.Parse(param[3]), param04, false);
			
			
			// 表示言語の切り替え
			//ブースト速度性能(barC)の解読
			float param05Num = float.Parse(param[4]);
			// Boost speed grades step by 20 from 270, except S class, which needs 410. The same
			// rounded value, kept in stsBstCoe, later feeds the top speed grade.
			if(param05Num >= 410){
				if (config.gameLang == 0) { param05 = "ブーストスピード：Sクラス"; } else { param05 = "BoostSpeed: S-CLASS"; }
			} else if(param05Num >= 370) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Aクラス"; } else { param05 = "BoostSpeed: A-CLASS"; }
			} else if(param05Num >= 350) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Bクラス"; } else { param05 = "BoostSpeed: B-CLASS"; }
			} else if(param05Num >= 330) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Cクラス"; } else { param05 = "BoostSpeed: C-CLASS"; }
			} else if(param05Num >= 310) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Dクラス"; } else { param05 = "BoostSpeed: D-CLASS"; }
			} else if(param05Num >= 290) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Eクラス"; } else { param05 = "BoostSpeed: E-CLASS"; }
			} else if(param05Num >= 270) {
				if (config.gameLang == 0) { param05 = "ブーストスピード：Fクラス"; } else { param05 = "BoostSpeed: F-CLASS"; }
			} else {
				if (config.gameLang == 0) { param05 = "ブーストスピード：- "; } else { param05 = "BoostSpeed: - "; }
			}
			barAction(5, 425, 255, param05Num, param05, false);
			
			
			// 表示言語の切り替え
			//ブースト消費性能(barD)の解読
			float param06Num = float.Parse(param[5]);
			// Consumption is graded in reverse: 1.95 fails every test down to 1.90 and is A class,
			// anything below 1.90 is S, and 2.50 or more shows a dash.
			if(param06Num >= 2.50f){
				if (config.gameLang == 0) { param06 = "ブースト消費：- "; } else { param06 = "BoostConsumption: - "; }
			} else if(param06Num >= 2.40f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Fクラス"; } else { param06 = "BoostConsumption: F-CLASS"; }
			} else if(param06Num >= 2.30f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Eクラス"; } else { param06 = "BoostConsumption: E-CLASS"; }
			} else if(param06Num >= 2.20f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Dクラス"; } else { param06 = "BoostConsumption: D-CLASS"; }
			} else if(param06Num >= 2.10f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Cクラス"; } else { param06 = "BoostConsumption: C-CLASS"; }
			} else if(param06Num >= 2.00f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Bクラス"; } else { param06 = "BoostConsumption: B-CLASS"; }
			} else if(param06Num >= 1.90f) {
				if (config.gameLang == 0) { param06 = "ブースト消費：Aクラス"; } else { param06 = "BoostConsumption: A-CLASS"; }
			} else {
				if (config.gameLang == 0) { param06 = "ブースト消費：Sクラス"; } else { param06 = "BoostConsumption: S-CLASS"; }
			}
			// Inverted bar across 1.30 to 3.00, so lower consumption draws a longer bar.
			barAction(6, 3.00f, 1.30f, param06Num, param06, true);
			
			// 表示言語の切り替え
			//アシスト補正(barE)の解読
			if(config.gameLang == 0){
			// The Japanese text appends a times suffix; the English text appends an empty string.
			param07 = ("アシスト補正倍率：" + param[6] + "倍");
			} else {
			param07 = ("Assist Multiplier: " + param[6] + string.Empty);
			}
			// The assist multiplier is also kept in subCapacityTemp, which scales subunit attack
			// whenever the subunit branch runs next. For example, 1.5 turns attack 1000 into 1500.
			barAction(7, 2.2f, 0.9f, float.Parse(param[6]), param07, false);
			
			//サブユニットの容量比として保管
			subCapacityTemp = float.Parse(param[6]);
			
			param08 = string.Empty;
			barAction(8, 0, 0, 0, string.Empty, false);
			
			//パーツ説明は差し替えないと
			details = param[8];
			ablTempDetail = param[10];
		}
		//左腕
		else if (name == "larm") {
			
			// Weapon codes use the same layout as body codes. Both arms read the same weapon table
			// and differ only in which code, ownership list and stored fields they use.
			str = varMan.prtsLarm.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[11];
			
			param[0] = integerData[3, 2, i].ToString();
			param[1] = integerData[3, 3, i].ToString();
			param[2] = integerData[3, 4, i].ToString();
			param[3] = stringData[3, 5, i];
			param[4] = stringData[3, 6, i];
			param[5] = integerData[3, 7, i].ToString();
			param[6] = stringData[3, 8, i];
			param[7] = stringData[3, 9, i];
			param[8] = stringData[3, 10, i];
			param[9] = stringData[3, 11, i];
			param[10] = stringData[3, 1, i];
			
			// Field 0 holds the weapon's no column. Weapons whose no is 64 or 65 add their attack
			// value to machine endurance through addHealthL, and any other weapon clears it.
			if(integerData[3, 0, i] == 64 || integerData[3, 0, i] == 65){
				addHealthL = Mathf.RoundToInt( float.Parse(param[2]) );
			} else {
				addHealthL = 0;
			}
			
			//部品名代入
			partsName = param[10];
			
			
			// The weight is already an integer, so the ceiling only converts it to text.
			string leftLoad = Mathf.CeilToInt((float)integerData[3, 3, i]).ToString();
			string leftDamage = leftPartsData[i+1];
			if(leftDamage == "bk"){
				leftDamage = "100";
			}
			
			// 表示言語の切り替え
			//データ重量(barA)の解読
			if(config.gameLang == 0){
			param01 = ("データ重量：" + leftLoad); //変更
			param02 = ("攻撃力/効果値：" + param[2]);
			param07 = ("損傷度 : " + leftDamage + "%");
			} else {
			param01 = ("DataLoad: " + leftLoad); //変更
			param02 = ("AttackPower/EffectiveValue: " + param[2]);
			param07 = ("Damage:  " + leftDamage + "%");
			}
			// The weight bar spans 140 to 500 and is inverted; the attack bar below spans 600 to
			// 12000.
			barAction(1, 500, 140, float.Parse(leftLoad), param01, true); //変更
			
			//機体のトータル重量計算用に保管
			stsWghtLA = int.Parse(leftLoad);
			
			barAction(3, 12000, 600, float.Parse(param[2]), param02, false);
			
			
			// 表示言語の切り替え
			//連射性能(barC)の解読
			float param04Num = float.Parse(param[3]);
			
			var fireRateMes = new string[] { "連射速度：", "FireRate: " };
			// Grade labels S, A, B, C, D, E, F and dash by row, with Japanese and English by
			// column, indexed with config.gameLang.
			var comonMes2 = new string[,] { { "Sクラス", "S-Class" }, { "Aクラス", "A-Class" }, { "Bクラス", "B-Class" }, { "Cクラス", "C-Class" }, { "Dクラス", "D-Class" }, { "Eクラス", "E-Class" }, { "Fクラス", "F-Class" }, { "- ", "- "} };
		
			// Reload time: smaller is faster, so values below 1.0 take row 0 (S) and 10 or more
			// take row 7 (dash). For example, 2.0 passes 1.5 and takes row 2, B class.
			if(param04Num >= 10.0f){
				param03 = fireRateMes[config.gameLang] + comonMes2[7, config.gameLang];
			} else if(param04Num >= 7.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[6, config.gameLang];
			} else if(param04Num >= 5.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param04Num >= 3.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param04Num >= 2.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param04Num >= 1.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param04Num >= 1.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[1, config.gameLang];
			} else {
				param03 = fireRateMes[config.gameLang] + comonMes2[0, config.gameLang];
			}
			barAction(4, 8f, 0.4f, param04Num, param03, true);
			
			
			// 表示言語の切り替え
			//消費性能(barD)の解読
			float param05Num = float.Parse(param[4]);
			
			var EnergyCost = new string[] { "消費：", "EnergyCost: " };
		
			// Energy cost grades the same way in steps of 4. For example, 9.0 passes 7.0 and takes
			// row 2, B class; below 3.0 is S.
			if(param05Num >= 27.0f){
				param04 = EnergyCost[config.gameLang] + comonMes2[7, config.gameLang];
			} else if(param05Num >= 23.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[6, config.gameLang];
			} else if(param05Num >= 19.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param05Num >= 15.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param05Num >= 11.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param05Num >= 7.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param05Num >= 3.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[1, config.gameLang];
			} else {
				param04 = EnergyCost[config.gameLang] + comonMes2[0, config.gameLang];
			}
			barAction(5, 30f, 2f, param05Num, param04, true);
			
			
			// 表示言語の切り替え
			//弾速や間合いの説明を置換
			float param06Num = float.Parse(param[5]);
			
			var BulletSpeed = new string[] { "弾速：", "BulletSpeed: " };
		
			// Bullet speed grades the other way, where higher is better: 400 or more is S, 260
			// passes 250 and takes row 3 (C), and below 100 shows a dash.
			if(param06Num >= 400.0f){
				param05 = BulletSpeed[config.gameLang] + comonMes2[0, config.gameLang];
			} else if(param06Num >= 350.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[1, config.gameLang];
			} else if(param06Num >= 300.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param06Num >= 250.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param06Num >= 200.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param06Num >= 150.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param06Num >= 100.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[6, config.gameLang];
			} else {
				param05 = BulletSpeed[config.gameLang] + comonMes2[7, config.gameLang];
			}
			barAction(6, 400f, 120f, param06Num, param05, false);
			
			param06 = string.Empty;
			// The damage bar is set last in this branch, using the damage value after the bk
			// adjustment.
			barAction(2, 100, 0, float.Parse(leftDamage), param07, true);
			
			//後段はパーツ説明欄の外
			param08 = string.Empty;
			barAction(7, 0, 0, 0, string.Empty, false);
			barAction(8, 0, 0, 0, string.Empty, false);
			
			//パーツ説明は差し替えないと
			details = param[9];
		}
		//右腕
		else if (name == "rarm") {
			
			// Mirror of the left arm branch, using prtsRarm, rightPartsData, addHealthR and
			// stsWghtRA.
			str = varMan.prtsRarm.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[11];
			
			param[0] = integerData[3, 2, i].ToString();
			param[1] = integerData[3, 3, i].ToString();
			param[2] = integerData[3, 4, i].ToString();
			param[3] = stringData[3, 5, i];
			param[4] = stringData[3, 6, i];
			param[5] = integerData[3, 7, i].ToString();
			param[6] = stringData[3, 8, i];
			param[7] = stringData[3, 9, i];
			param[8] = stringData[3, 10, i];
			param[9] = stringData[3, 11, i];
			param[10] = stringData[3, 1, i];
			
			// The same shield rule as the left arm is kept in a separate field, so both arms can
			// add endurance at the same time.
			if(integerData[3, 0, i] == 64 || integerData[3, 0, i] == 65){
				addHealthR = Mathf.RoundToInt( float.Parse(param[2]) );
			} else {
				addHealthR = 0;
			}
			
			//部品名代入
			partsName = param[10];
			
			string rightLoad = Mathf.CeilToInt((float)integerData[3, 3, i]).ToString();
			string rightDamage = rightPartsData[i+1];
			if(rightDamage == "bk"){
				rightDamage = "100";
			}
			
			// 表示言語の切り替え
			//データ重量(barA)の解読
			if(config.gameLang == 0){
			param01 = ("データ重量：" + rightLoad); //変更
			param02 = ("攻撃力/効果値：" + param[2]);
			param07 = ("損傷度 : " + rightDamage + "%");
			} else {
			param01 = ("DataLoad: " + rightLoad); //変更
			param02 = ("AttackPower/EffectiveValue: " + param[2]);
			param07 = ("Damage:  " + rightDamage + "%");
			}
			barAction(1, 500, 140, float.Parse(rightLoad), param01, true); //変更
			
			//機体のトータル重量計算用に保管
			stsWghtRA = int.Parse(rightLoad);
			
			barAction(3, 12000, 600, float.Parse(param[2]), param02, false);
			
			
			// 表示言語の切り替え
			//連射性能(barC)の解読
			float param04Num = float.Parse(param[3]);
			
			var fireRateMes = new string[] { "連射速度：", "FireRate: " };
			var comonMes2 = new string[,] { { "Sクラス", "S-Class" }, { "Aクラス", "A-Class" }, { "Bクラス", "B-Class" }, { "Cクラス", "C-Class" }, { "Dクラス", "D-Class" }, { "Eクラス", "E-Class" }, { "Fクラス", "F-Class" }, { "- ", "- "} };
			
			if(param04Num >= 10.0f){
				param03 = fireRateMes[config.gameLang] + comonMes2[7, config.gameLang];
			} else if(param04Num >= 7.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[6, config.gameLang];
			} else if(param04Num >= 5.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param04Num >= 3.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param04Num >= 2.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param04Num >= 1.5f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param04Num >= 1.0f) {
				param03 = fireRateMes[config.gameLang] + comonMes2[1, config.gameLang];
			} else {
				param03 = fireRateMes[config.gameLang] + comonMes2[0, config.gameLang];
			}
			barAction(4, 8f, 0.4f, param04Num, param03, true);
			
			
			// 表示言語の切り替え
			//消費性能(barD)の解読
			float param05Num = float.Parse(param[4]);
			
			var EnergyCost = new string[] { "消費：", "EnergyCost: " };
		
			if(param05Num >= 27.0f){
				param04 = EnergyCost[config.gameLang] + comonMes2[7, config.gameLang];
			} else if(param05Num >= 23.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[6, config.gameLang];
			} else if(param05Num >= 19.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param05Num >= 15.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param05Num >= 11.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param05Num >= 7.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param05Num >= 3.0f) {
				param04 = EnergyCost[config.gameLang] + comonMes2[1, config.gameLang];
			} else {
				param04 = EnergyCost[config.gameLang] + comonMes2[0, config.gameLang];
			}
			barAction(5, 30f, 2f, param05Num, param04, true);
			
			
			// 表示言語の切り替え
			//弾速や間合いの説明を置換
			float param06Num = float.Parse(param[5]);
			
			var BulletSpeed = new string[] { "弾速：", "BulletSpeed: " };
			
			if(param06Num >= 400.0f){
				param05 = BulletSpeed[config.gameLang] + comonMes2[0, config.gameLang];
			} else if(param06Num >= 350.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[1, config.gameLang];
			} else if(param06Num >= 300.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[2, config.gameLang];
			} else if(param06Num >= 250.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[3, config.gameLang];
			} else if(param06Num >= 200.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[4, config.gameLang];
			} else if(param06Num >= 150.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[5, config.gameLang];
			} else if(param06Num >= 100.0f) {
				param05 = BulletSpeed[config.gameLang] + comonMes2[6, config.gameLang];
			} else {
				param05 = BulletSpeed[config.gameLang] + comonMes2[7, config.gameLang];
			}
			barAction(6, 400f, 120f, param06Num, param05, false);
			
			param06 = string.Empty;
			barAction(2, 100, 0, float.Parse(rightDamage), param07, true);
			
			//後段はパーツ説明欄の外
			param08 = string.Empty;
			barAction(7, 0, 0, 0, string.Empty, false);
			barAction(8, 0, 0, 0, string.Empty, false);
			
			//パーツ説明は差し替えないと
			details = param[9];
		}
		//サブアーム
		else if (name == "subunit") {
			
			// Subunit codes index the subunit table with the same minus-one row rule.
			str = varMan.prtsSub.Substring(0, 2);
			i = int.Parse(str) - 1;
			
			string[] param = new string[11];
			
			string sbjLoad = integerData[4, 4, i].ToString();
			
			param[0] = integerData[4, 2, i].ToString();
			param[1] = sbjLoad;
			param[2] = integerData[4, 5, i].ToString();
			//サブユニットの容量比に応じてダメージを軽減
			if(i == 30){
				param[2] = ( Mathf.RoundToInt(float.Parse( param[2] ) / subCapacityTemp) ).ToString();
				//intで返す前にRound必須
			} else {
				param[2] = ( Mathf.RoundToInt( subCapacityTemp * float.Parse( param[2] ) ) ).ToString();
			}
			param[3] = stringData[4, 6, i];
			param[4] = integerData[4, 7, i].ToString();
			param[5] = stringData[4, 8, i];
			param[6] = stringData[4, 9, i];
			param[7] = stringData[4, 10, i];
			
			param[9] = stringData[4, 11, i];
			
			param[10] = stringData[4, 0, i];
			
			//部品名代入
			partsName = param[10];
			
			
			string subLoad = sbjLoad;
			string subDamage = subPartsData[i+1];
			if(subDamage == "bk"){
				subDamage = "100";
			}
			
			//表示言語の切り替え
			//データ重量(barA)の解読
			if(config.gameLang == 0){
			param01 = ("データ重量：" + subLoad); //変更
			param02 = ("攻撃力/効果値：" + param[2]);
			param07 = ("損傷度 : " + subDamage + "%");
			// The ammo count is parsed as a float only to be concatenated, so 6 prints as 6.
			param04 = ("装弾数：" + float.Parse(param[4]));
			} else {
			param01 = ("DataLoad: " + subLoad); //変更
			param02 = ("AttackPower/EffectiveValue: " + param[2]);
			param07 = ("Damage:  " + subDamage + "%");
			param04 = ("AmmoCapacity: " + float.Parse(param[4]));
			}
			// The subunit weight bar spans 40 to 350 and is inverted; the attack bar below spans
			// 1000 to 10000.
			barAction(1, 350, 40, float.Parse(subLoad), param01, true);　//変更
			
			//機体のトータル重量計算用に保管
			stsWghtSB = int.Parse(subLoad);
			
			barAction(3, 10000, 1000, float.Parse(param[2]), param02, false);
			
			
			// 表示言語の切り替え
			//連射性能(barC)の解読
			float param03Num = float.Parse(param[3]);
			// Fire-rate grades use steps of 1 or 2. For example, 2.5 passes 2.0 and is B class,
			// anything below 1.5 is S, and 10 or more shows a dash.
			if(param03Num >= 10.0f){
				if (config.gameLang == 0) { param03 = "連射速度：- "; } else { param03 = "FireRate: - "; }
			} else if(param03Num >= 8.0f) {
				if (config.gameLang == 0) { param03 = "連射速度：Fクラス"; } else { param03 = "FireRate: F-CLASS"; }
			} else if(param03Num >= 6.0f) {
				if (config.gameLang == 0) { param03 = "連射速度：Eクラス"; } else { param03 = "FireRate: E-CLASS"; }
			} else if(param03Num >= 4.0f) {
				if (config.gameLang == 0) { param03 = "連射速度：Dクラス"; } else { param03 = "FireRate: D-CLASS"; }
			} else if(param03Num >= 3.0f) {
				if (config.gameLang == 0) { param03 = "連射速度：Cクラス"; } else { param03 = "FireRate: C-CLASS"; }
			} else if(param03Num >= 2.0f) {
				if (config.gameLang == 0) { param03 = "連射速度：Bクラス"; } else { param03 = "FireRate: B-CLASS"; }
			} else if(param03Num >= 1.5f) {
				if (config.gameLang == 0) { param03 = "連射速度：Aクラス"; } else { param03 = "FireRate: A-CLASS"; }
			} else {
				if (config.gameLang == 0) { param03 = "連射速度：Sクラス"; } else { param03 = "FireRate: S-CLASS"; }
			}
			barAction(4, 9f, 1f, param03Num, param03, true);
			
			
			//弾数(barD)の解読
			barAction(5, 12f, 1f, float.Parse(param[4]), param04, false);
			
			//追尾力や間合いの説明を置換
			float param05Num = float.Parse(param[5]);
			// param[1] holds the weight, so this tracking grade text is built only when that value
			// is from 10 to 19, and it is written in Japanese whatever the language setting.
			if(int.Parse(param[1]) >= 10 && int.Parse(param[1]) < 20){
				if(param05Num >= 140.0f){
					param05 = "追尾力：Sクラス";
				} else if(param05Num >= 120.0f) {
					param05 = "追尾力：Aクラス";
				} else if(param05Num >= 100.0f) {
					param05 = "追尾力：Bクラス";
				} else if(param05Num >= 80.0f) {
					param05 = "追尾力：Cクラス";
				} else if(param05Num >= 60.0f) {
					param05 = "追尾力：Dクラス";
				} else if(param05Num >= 40.0f) {
					param05 = "追尾力：Eクラス";
				} else if(param05Num >= 20.0f) {
					param05 = "追尾力：Fクラス";
				} else {
					param05 = "追尾力：- ";
				}
			}
			
			param06 = string.Empty;
			barAction(2, 100, 0, float.Parse(subDamage), param07, true);
			// Subunits use bars 1 to 5, so bars 6 to 8 are blanked.
			barAction(6, 0, 0, 0, string.Empty, false);
			barAction(7, 0, 0, 0, string.Empty, false);
			barAction(8, 0, 0, 0, string.Empty, false);
			
			
			//サブユニットは武装欄を反映
			details = param[9];
		}
		
		
		/*ここから◆機体ステータス最高速度*/
		
		//ステータス機体最高速度
		string[,] comonMes5 = new string[,] { { "Sクラス", "S-Class" }, { "Aクラス", "A-Class" }, { "Bクラス", "B-Class" }, { "Cクラス", "C-Class" }, { "Dクラス", "D-Class" }, { "Eクラス", "E-Class" }, { "Fクラス", "F-Class" }, { "- ", "- "} };
		// Top speed grades the back unit's rounded boost speed from stsBstCoe against thresholds
		// from 240 to 570. For example, 353 fails 360, passes 320 and is D class.
		stsBst = stsBstCoe;
		 
		if(stsBst >= 570){
			stsBstText =  comonMes5[0, config.gameLang];
		} else if(stsBst >= 500) {
			stsBstText =  comonMes5[1, config.gameLang];
		} else if(stsBst >= 420) {
			stsBstText =  comonMes5[2, config.gameLang];
		} else if(stsBst >= 360) {
			stsBstText =  comonMes5[3, config.gameLang];
		} else if(stsBst >= 320) {
			stsBstText =  comonMes5[4, config.gameLang];
		} else if(stsBst >= 280) {
			stsBstText =  comonMes5[5, config.gameLang];
		} else if(stsBst >= 240) {
			stsBstText =  comonMes5[6, config.gameLang];
		}else {
			stsBstText =  comonMes5[7, config.gameLang];
		}
		
		
		//ここから◆機体ステータス重量
		stsNwWght = stsWghtBD + stsWghtBK + stsWghtRA + stsWghtLA + stsWghtSB;
		
		
		//過重量補正を追加
		//耐久力(次行)用の補正
		disHealth = disCalc(stsMxWght, stsNwWght, 2);
		//あんまり無いはずだけど丸めないと不具合起きるかも
		stsHealth = Mathf.CeilToInt(stsHealthBD + stsHealthBK + stsHealthLG + addHealthL + addHealthR + disHealth);
		
		
		//被弾安定性の計算【総重量＋最大重量】÷２
		float loadShockAbsorbVal = Mathf.RoundToInt(( stsNwWght + stsMxWght ) / 2f);
		
		
		//ここから◆機体ステータスエネルギー回復力
		//過重量補正を追加
		disEn = disCalc(stsMxWght, stsNwWght, 0);
		// Each call recomputes the load as body + back + both arms + subunit, endurance as body +
		// leg + back + shield bonuses + disCalc mode 2, and regeneration as the body value +
		// disCalc mode 0. For example, limit 2000 with load 2100 gives -100, so endurance drops by
		// 1500 and regeneration by 0.2, while a surplus of 200 adds 1400 and 0.2.
		stsNwEnChg = stsEnChg + disEn;
		// The value is clamped to the range 0.05 to 2.2 after the adjustment, so a heavy overload
		// never makes regeneration zero or negative.
		if(stsNwEnChg > 2.2f){
			stsNwEnChg = 2.2f;
		}
		Debug.Log("myRegEn_" + stsNwEnChg + " shockAbsobCoe_" + loadShockAbsorbVal * 0.001f);
		if(stsNwEnChg < 0.05f){
			stsNwEnChg = 0.05f;
		}
		
		// The total regeneration grade uses different steps from the body bar. For example, 1.58
		// is B class here (from 1.45 up to 1.60) but A class on the body bar.
		if(stsNwEnChg >= 1.70f){
			stsNwEnChgText = comonMes5[0, config.gameLang];
		} else if(stsNwEnChg >= 1.60f) {
			stsNwEnChgText = comonMes5[1, config.gameLang];
		} else if(stsNwEnChg >= 1.45f) {
			stsNwEnChgText = comonMes5[2, config.gameLang];
		} else if(stsNwEnChg >= 1.30f) {
			stsNwEnChgText = comonMes5[3, config.gameLang];
		} else if(stsNwEnChg >= 1.15f) {
			stsNwEnChgText = comonMes5[4, config.gameLang];
		} else if(stsNwEnChg >= 1.00f) {
			stsNwEnChgText = comonMes5[5, config.gameLang];
		} else if(stsNwEnChg >= 0.85f) {
			stsNwEnChgText = comonMes5[6, config.gameLang];
		} else {
			stsNwEnChgText = comonMes5[7, config.gameLang];
		}
		
		
		// 表示言語の切り替え
		if(config.gameLang == 0){
		barAction( 9,  30000,   5000, stsHealth, "耐久力：" + stsHealth, false);
		// Stability is the rounded mean of load and limit, for example (2100 + 2000) / 2 = 2050,
		// drawn on a 900 to 2500 bar.
		barAction(10,   2500,    900, loadShockAbsorbVal, "被弾安定性：" + loadShockAbsorbVal, false);
		barAction(11,   1.80f,   0.80f, stsNwEnChg, "エネルギー回復力：" + stsNwEnChgText, false);
		barAction(12,    425,    255, stsBst, "最高速度：" + stsBstText, false);
		// The load bar's range scales with the limit, from 0.6 to 1.5 times it; limit 2000 gives
		// 1200 to 3000. Because the bar is inverted, a heavier load draws shorter, and the label
		// shows load/limit.
		barAction(13, stsMxWght * 1.5f, stsMxWght * 0.6f, stsNwWght, "データ重量：" + stsNwWght + "/" + stsMxWght, true);
		} else {
		barAction( 9,  30000,   5000, stsHealth, "Endurance: " + stsHealth, false);
		barAction(10,   2500,    900, loadShockAbsorbVal, "StabilityUnderFire: " + loadShockAbsorbVal, false);
		barAction(11,   1.80f,   0.80f, stsNwEnChg, "EnergyRegeneration: " + stsNwEnChgText, false);
		barAction(12,    425,    255, stsBst, "TopSpeed: " + stsBstText, false);
		barAction(13, stsMxWght * 1.5f, stsMxWght * 0.6f, stsNwWght, "DataLoad: " + stsNwWght + "/" + stsMxWght, true);
		}
	}
	
	/// <summary>
	/// Returns an adjustment from the gap between load limit and current load, and records any
	/// excess for the selected slot. A gap of 0 or more is a surplus, scaled by 0.75, 0.001 or 7
	/// for modes 1, 0 and 2, and writes 0 to the slot's overweight entry. A negative gap is scaled
	/// by 2, 0.002 or 15, and its size is stored. Any other mode returns 0. For example, limit 1800
	/// and load 1850 give a gap of -50, so mode 2 returns -750 and the entry becomes 50.
	/// selectedMachineNum must be 1 to 10.
	/// </summary>
	private float disCalc(float maxWeight, float mixWeight, int selectNum) {
	
		float drawNum = 0.0f;
		float calcNum = maxWeight - mixWeight; //マイナスで返ります
		
		if(calcNum >= 0) {
		
			if(selectNum == 1){
				drawNum = calcNum * 0.75f;
			} else if(selectNum == 0){
				drawNum = calcNum * 0.001f;
			} else if(selectNum == 2){
				drawNum = calcNum * 7.0f;
			}
			
			varMan.overWeightValueArray[ varMan.selectedMachineNum - 1 ] = 0;
		} else {
		
			if(selectNum == 1){
				drawNum = calcNum * 2.0f;
			} else if(selectNum == 0){
				drawNum = calcNum * 0.002f;
			} else if(selectNum == 2){
				drawNum = calcNum * 15.0f;
			}
			
			// The stored excess is the absolute gap passed through its text form. btacBack refuses
			// to leave while any slot's entry is non-zero.
			varMan.overWeightValueArray[ varMan.selectedMachineNum - 1 ] = int.Parse( (Mathf.Abs(calcNum)).ToString() ); //重量超過値
		}
	
		return drawNum;
	}
	
	//Kiiからパーツ情報を取得
	private bool loadData(){
		
		//データ取得
		KiiCorp.Cloud.Storage.KiiQuery query;
		
		//Body
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "body"));
		// Fetches one ownership record per category name (body, leg, back, left, right, sub, op)
		// from the current Kii user's myPartsData bucket, copying the values under keys 1 to N
		// into the lists. The first exception is logged and the method returns false, leaving the
		// later lists unfilled; Start then leaves the scene.
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			// When several objects match, the last one wins because each overwrites the same
			// slots. When none matches, the list keeps the null entries it was allocated with.
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				for(int i = 1; i <= 23; i++){
					// Each value is cast to string, so a stored value that is not text makes the
					// cast throw, which ends the load with false.
					bodyPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						// With allPartsOpen, every part is reported with the value 10, as in each
						// category below except options, which use 1.
						bodyPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Leg
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "leg"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				for(int i = 1; i <= 23; i++){
					legPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						legPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Back
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "back"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				for(int i = 1; i <= 23; i++){
					backPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						backPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Left
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "left"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				// The weapon lists read keys 1 to 82, filling indexes up to 82 of the 83-entry
				// arrays.
				for(int i = 1; i <= 82; i++){
					leftPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						leftPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Right
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "right"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				for(int i = 1; i <= 82; i++){
					rightPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						rightPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Sub
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "sub"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				// Subunit keys 1 to 42 fill the 43-entry list.
				for(int i = 1; i <= 42; i++){
					subPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム10の状態に偽装
					if( config.allPartsOpen ){
						subPartsData[i] = "10";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		//Op
		query = new KiiCorp.Cloud.Storage.KiiQuery(KiiCorp.Cloud.Storage.KiiClause.Equals("name", "op"));
		try{
			KiiCorp.Cloud.Storage.KiiQueryResult<KiiCorp.Cloud.Storage.KiiObject> response = KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Bucket("myPartsData").Query(query);
			
			foreach (KiiCorp.Cloud.Storage.KiiObject obj in response)
			{
				for(int i = 1; i <= 28; i++){
					opPartsData[i] = (string)obj[i.ToString()];
					
					//全パーツ開放の場合全アイテム1の状態に偽装
					if( config.allPartsOpen ){
						opPartsData[i] = "1";
					}
				}
			}
		}catch(System.Exception e){
			Debug.Log(e);
			return false;
		}
		
		// Reached only when all seven categories loaded without an exception.
		return true;
	}
	
	//オフライン時のパーツロード
	void loadPartsDataOffline(){
	
		// Offline starter lists: 24 entries, so index 0 is a placeholder and parts 1 to 23 follow.
		// Every value is 0 or 5, never nn, so every part still appears in the menus.
		bodyPartsData = new string[]{"0", "0", "0", "0", "0", "5", "5", "0", "5", "5","0", "0", "0", "0", "5", "5","0", "5", "5", "0","0", "5", "0", "0"}; //ボディパーツリスト
		
		legPartsData = new string[]{"0", "0", "0", "0", "0", "5", "5", "0", "5", "5","0", "0", "0", "0", "5", "5","0", "5", "5", "0","0", "5", "0", "0"}; //レッグパーツリスト
		
		backPartsData = new string[]{"0", "0", "0", "0", "0", "5", "5", "0", "5", "5","0", "0", "0", "0", "5", "5","0", "5", "5", "0","0", "5", "0", "0"}; //バックパーツリスト
		
		//所持パーツから利用できるようにして初期値を格納する用
		//配列の中身を0に初期化
		leftPartsData = new string[(81 + 2)]; //左手パーツリスト
		// Fresh arrays replace those from Start. Every index from 1 is set to 0 below before the
		// chosen weapons and subunits are set to 5.
		rightPartsData = new string[(81 + 2)]; //右手パーツリスト
		subPartsData = new string[(41 + 2)]; //サブパーツリスト
		opPartsData = new string[28 + 1]; //オプションパーツリスト
		
		//配列初期化
		for(int i = 1; i <= 82; i++){
			leftPartsData[i] = "0";
			rightPartsData[i] = "0";
		}
		for(int i = 1; i <= 42; i++){
			subPartsData[i] = "0";
		}
		for(int i = 1; i <= 28; i++){
			opPartsData[i] = "0";
		}
		
		
		// Only these weapon numbers get 5 on both arms, and all others stay 0. Every option entry
		// stays 0.
		leftPartsData[2] = "5";
		rightPartsData[2] = "5";
		leftPartsData[3] = "5";
		rightPartsData[3] = "5";
		leftPartsData[7] = "5";
		rightPartsData[7] = "5";
		leftPartsData[11] = "5";
		rightPartsData[11] = "5";
		
		leftPartsData[12] = "5";
		rightPartsData[12] = "5";
		leftPartsData[13] = "5";
		rightPartsData[13] = "5";
		leftPartsData[20] = "5";
		rightPartsData[20] = "5";
		leftPartsData[21] = "5";
		rightPartsData[21] = "5";
		leftPartsData[22] = "5";
		rightPartsData[22] = "5";
		leftPartsData[29] = "5";
		rightPartsData[29] = "5";
		leftPartsData[30] = "5";
		rightPartsData[30] = "5";
		
		leftPartsData[38] = "5";
		rightPartsData[38] = "5";
		leftPartsData[40] = "5";
		rightPartsData[40] = "5";
		leftPartsData[47] = "5";
		rightPartsData[47] = "5";
		leftPartsData[48] = "5";
		rightPartsData[48] = "5";
		leftPartsData[56] = "5";
		rightPartsData[56] = "5";
		leftPartsData[57] = "5";
		rightPartsData[57] = "5";
		leftPartsData[64] = "5";
		rightPartsData[64] = "5";
		leftPartsData[68] = "5";
		rightPartsData[68] = "5";
		
		subPartsData[1] = "5";
		subPartsData[2] = "5";
		subPartsData[3] = "5";
		subPartsData[4] = "5";
		subPartsData[5] = "5";
		subPartsData[7] = "5";
		subPartsData[8] = "5";
		subPartsData[20] = "5";
		subPartsData[26] = "5";
		subPartsData[29] = "5";
		subPartsData[38] = "5";
		subPartsData[40] = "5";
	}
	
	//メニュー製作
	void loadMenu(string name){
		
		//開始起点
		float locateY = 138;
		// Fills the scroll list for one category by instantiating prefabs from Resources under
		// parentObj, starting at y 138 and stepping 100 down per row. Body, leg, back and option
		// lists get one button per listed part; weapons and subunits get only group title rows,
		// which btacTitle expands. Every row is recorded in deleteObj, so callers run
		// menuObjectDelete first or the old rows stay on screen.
		Vector3 loc;
		
		assemBtnParam btnSc;
		
		UIButton btn;
		int nowPartsNo;
		
		int nop = 0; //nop == number of parts
		int rangeL = 1;
		int rangeU = 9;
		
		if(name == "body"){
			for(int i = 1; i <= 23; i++){
				// nn hides a part; any other value, including bk, produces a row.
				if(bodyPartsData[i] != "nn"){
					//ボディメニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					// Naming the row by its part number lets btnCheckedFunc find it with
					// GameObject.Find when the selection changes.
					menu.name = i.ToString();
					
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(bodyPartsData[i] == "bk"){
					// Broken rows are greyed to 0.8 and show their breakLabel child.
					menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
					menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
					menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//ボディ用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					// The row type is 0 here, 1 for legs, 2 for back units, 3 for weapons, 4 for
					// subunits and 5 for options.
					btnSc.type = (0);
					
					//装備中のボタンを暗くする
					nowPartsNo = int.Parse(varMan.prtsBody.Substring(0, 2));
					// The equipped part's row is shaded 0.7, darker than a broken row's 0.8.
					if(nowPartsNo == i){
						btn = menu.GetComponent<UIButton>();
						btn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
						btn.UpdateColor(true);
					}
					
					// For example, the third listed row sits at 138 - 200 = -62.
					locateY -= 100;
					
					deleteObj[i] = menu;
				}
			}
		}else if(name == "leg"){
			for(int i = 1; i <= 23; i++){
				if(legPartsData[i] != "nn"){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = i.ToString();
					
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(legPartsData[i] == "bk"){
					menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
					menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
					menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//レッグ用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (1);
					
					//装備中のボタンを暗くする
					nowPartsNo = int.Parse(varMan.prtsLeg.Substring(0, 2));
					if(nowPartsNo == i){
						btn = menu.GetComponent<UIButton>();
						btn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
						btn.UpdateColor(true);
					}
					
					locateY -= 100;
					
					deleteObj[i] = menu;
				}
			}
		}else if(name == "back"){
			for(int i = 1; i <= 23; i++){
				if(backPartsData[i] != "nn"){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = i.ToString();
					
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(backPartsData[i] == "bk"){
					menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
					menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
					menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//バックパーツ用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (2);
					
					//装備中のボタンを暗くする
					nowPartsNo = int.Parse(varMan.prtsBack.Substring(0, 2));
					if(nowPartsNo == i){
						btn = menu.GetComponent<UIButton>();
						btn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
						btn.UpdateColor(true);
					}
					
					locateY -= 100;
					
					deleteObj[i] = menu;
				}
			}
		}else if(name == "left" || name == "right"){
			
			// Weapons form nine groups of nine numbers: group j covers (j - 1) * 9 + 1 to j * 9,
			// so group 4 is 28 to 36 and group 9 is 73 to 81.
			rangeL = 1;
			rangeU = 9;
			
			for(int j = 1; j <= 9; j++){
			
				nop = 0;
				
				//属性の所持武装を検索
				if(j == 2){
					rangeL = 10;
					rangeU = 18;
				}else if(j == 3){
					rangeL = 19;
					rangeU = 27;
				}else if(j == 4){
					rangeL = 28;
					rangeU = 36;
				}else if(j == 5){
					rangeL = 37;
					rangeU = 45;
				}else if(j == 6){
					rangeL = 46;
					rangeU = 54;
				}else if(j == 7){
					rangeL = 55;
					rangeU = 63;
				}else if(j == 8){
					rangeL = 64;
					rangeU = 72;
				}else if(j == 9){
					rangeL = 73;
					rangeU = 81;
				}
				
				// nop counts the group's listed parts in whichever arm list matches name, and it
				// is handed to the title row.
				for(int k = rangeL; k <= rangeU; k++){
					if(leftPartsData[k] != "nn" && name == "left"){
						nop++;
					}
					if(rightPartsData[k] != "nn" && name == "right"){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
				
				//キラ武器用
				if(j == 9 && nop == 0){
					// Group 9 uses the titleBlockJkr prefab and is left out when it has no listed
					// parts. Groups 1 to 8 always get a title, even when nop is 0.
					continue;
				}else if(j == 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlockJkr"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = j.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = j;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					// Titles are stored at group plus 90, for example 94 for group 4, so they
					// never collide with part rows 1 to 81.
					deleteObj[j + 90] = title;
				}
				
				//他武器用
				if(j != 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = j.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = j;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					deleteObj[j + 90] = title;
				}
			}
		}else if(name == "sub"){
		
			// Subunit groups are uneven, 1 to 19, 20 to 28, 29 to 37 and 38 to 42, and all four
			// titles are always shown.
			rangeL = 1;
			rangeU = 19;
		
			for(int j = 1; j <= 4; j++){
				
				nop = 0; //nop == number of parts 
				
				//属性の所持武装を検索
				if(j == 2){
					rangeL = 20;
					rangeU = 28;
				}else if(j == 3){
					rangeL = 29;
					rangeU = 37;
				}else if(j == 4){
					rangeL = 38;
					rangeU = 42;
				}
				
				for(int k = rangeL; k <= rangeU; k++){
					if(subPartsData[k] != "nn"){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
					
				GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
				title.transform.parent = parentObj.transform;
				title.transform.localPosition = loc;
				title.transform.localScale = new Vector3(1, 1, 1);
				title.name = j.ToString() + "title";
				
				btnSc = title.GetComponent<assemBtnParam>();
				btnSc.btnNo = j;
				btnSc.type = (4);
				btnSc.nop = nop;
				
				locateY -= 100;
				
				deleteObj[j + 90] = title;
			}
		} else if ( name == "op" ){
			for(int i = 1; i <= 28; i++){
				// Options are hidden by the value n rather than nn.
				if(opPartsData[i] != "n"){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = i.ToString();
					
					//オプション用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (5);
					
					//装備中のボタンを暗くする
					for ( int l = 0; l < 10; l++ ){
						// The row is shaded when any of the ten equipped option slots holds this
						// row's number.
						nowPartsNo = varMan.prtsOpt[l];
						if(nowPartsNo == i){
							btn = menu.GetComponent<UIButton>();
							btn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
							btn.UpdateColor(true);
						}
					}
					
					locateY -= 100;
					
					deleteObj[i] = menu;
				}
			}
		}
	}
	
	//メニュー削除
	void menuObjectDelete(){
		// Destroys every recorded row from index 1 to 99 and clears the slots; index 0 is never
		// filled.
		for(int i = 1; i <= 99; i++){
			if(deleteObj[i] != null){
				DestroyObject(deleteObj[i]);
				deleteObj[i] = null;
			}
		}
	}
	
	/// <summary>
	/// Writes mesText into the bar's Label child and tweens its width to 400 pixels times the
	/// value's position between minVal and maxVal. Values below minVal draw nothing, values above
	/// 1.4 times maxVal are held at 1.4, and with inverse the fraction is flipped to 1 minus it and
	/// floored at 0. For example, max 100, min 0 and value 30 give 0.3, or 0.7 inverted, which is
	/// 280 pixels. barNum must be 1 to 13, since any other number leaves selectedObj null and the
	/// FindChild call then throws.
	/// </summary>
	void barAction(int barNum, float maxVal, float minVal, float currentVal, string mesText, bool inverse){
		
		if(!barLock){
			GameObject selectedObj = null;
			
			//今選択されてるボタンの確認した上（前段処理）
			if(barNum == 1){
				selectedObj = EnduranceBar;
			}else if(barNum == 2){
				selectedObj = DamageBar;
			}else if(barNum == 3){
				selectedObj = DataLoadBar;
			}else if(barNum == 4){
				selectedObj = PrimaryStatBar;
			}else if(barNum == 5){
				selectedObj = SecondaryStatBar;
			}else if(barNum == 6){
				selectedObj = TertiaryStatBar;
			}else if(barNum == 7){
				selectedObj = LockOnBar;
			}else if(barNum == 8){
				selectedObj = SpareStatBar;
			}else if(barNum == 9){
				selectedObj = TotalEnduranceBar;
			}else if(barNum == 10){
				selectedObj = StabilityBar;
			}else if(barNum == 11){
				selectedObj = EnergyRegenBar;
			}else if(barNum == 12){
				selectedObj = TopSpeedBar;
			}else if(barNum == 13){
				selectedObj = TotalDataLoadBar;
			}
			
			//テキストを代入
			GameObject textObj = selectedObj.transform.FindChild("Label").gameObject;
			UILabel text = textObj.GetComponent<UILabel>();
			text.text = mesText;
			
			TweenWidth tweenSc = selectedObj.GetComponent<TweenWidth> ();
			float width = (currentVal - minVal) / (maxVal - minVal);
			
			//確認しやすい系統化をしておく（後段処理）
			if(currentVal < minVal) {
				width = 0;
			} else if ( currentVal > maxVal * 1.4f ) {
				// Between maxVal and 1.4 times maxVal the fraction is left as computed, so a bar
				// can run past full width before this cap applies.
				width = 1.4f;
			}
			
			if ( inverse ) {
				width = 1.0f - width;
				if ( width < 0 ) {
					width = 0;
				}
			}
			
			// The width goes to the tween's to end while toggleManage is true and to its from end
			// otherwise, then Toggle plays it. Callers flip toggleManage between reloads, so
			// successive rounds write alternate ends.
			if(toggleManage){
				tweenSc.to = (int)(400 * width);
				tweenSc.Toggle ();
			} else {
				tweenSc.from = (int)(400 * width);
				tweenSc.Toggle ();
			}
		}
	}
	
	/// <summary>
	/// Prefixes name with a ten-character star rating read from the third character of code, where
	/// digit d gives d + 1 filled stars. For example, code 0130 gives four filled and six empty
	/// stars. A character other than 0 to 9 is used as the prefix unchanged.
	/// </summary>
	string partsNameGene(string name, string code){
		
		string partsStar = code.Substring( 2, 1);
		
		if ( partsStar == "0" ){
			partsStar = "☆☆☆☆☆☆☆☆☆★";
		}else if ( partsStar == "1" ){
			partsStar = "☆☆☆☆☆☆☆☆★★";
		}else if ( partsStar == "2" ){
			partsStar = "☆☆☆☆☆☆☆★★★";
		}else if ( partsStar == "3" ){
			partsStar = "☆☆☆☆☆☆★★★★";
		}else if ( partsStar == "4" ){
			partsStar = "☆☆☆☆☆★★★★★";
		}else if ( partsStar == "5" ){
			partsStar = "☆☆☆☆★★★★★★";
		}else if ( partsStar == "6" ){
			partsStar = "☆☆☆★★★★★★★";
		}else if ( partsStar == "7" ){
			partsStar = "☆☆★★★★★★★★";
		}else if ( partsStar == "8" ){
			partsStar = "☆★★★★★★★★★";
		}else if ( partsStar == "9" ){
			partsStar = "★★★★★★★★★★";
		}
		
		string fullName = partsStar + " " + name;
		
		return fullName;
	}
	
	//戻るボタン
	public void btacBack(){
		
		// Leaving is allowed only when every one of the ten slots' overweight entries written by
		// disCalc is 0. Otherwise the alert panel opens, and overWeightAlertEnter can still leave
		// from there.
		if( varMan.overWeightValueArray[0] == 0 && varMan.overWeightValueArray[1] == 0 &&
			varMan.overWeightValueArray[2] == 0 && varMan.overWeightValueArray[3] == 0 &&
			varMan.overWeightValueArray[4] == 0 && varMan.overWeightValueArray[5] == 0 &&
			varMan.overWeightValueArray[6] == 0 && varMan.overWeightValueArray[7] == 0 &&
			varMan.overWeightValueArray[8] == 0 && varMan.overWeightValueArray[9] == 0 ){
			//超重量の機体がスロットに存在しない場合
		
			//破損状態の場合元に戻す
			if( varMan.prtsBody.Substring( 2, 2 ) == "bk" ){
				// A broken part in the current build is replaced by part 01 with damage 00 before
				// saving, so 07bk becomes 0100.
				varMan.prtsBody = "0100";
			}
			if( varMan.prtsLeg.Substring( 2, 2 ) == "bk" ){
				varMan.prtsLeg = "0100";
			}
			if( varMan.prtsBack.Substring( 2, 2 ) == "bk" ){
				varMan.prtsBack = "0100";
			}
			if( varMan.prtsLarm.Substring( 2, 2 ) == "bk" ){
				varMan.prtsLarm = "0100";
			}
			if( varMan.prtsRarm.Substring( 2, 2 ) == "bk" ){
				varMan.prtsRarm = "0100";
			}
			if( varMan.prtsSub.Substring( 2, 2 ) == "bk" ){
				varMan.prtsSub = "0100";
			}
			
			
			//選択中の機体のパーツコードを変更
			varMan.prtsCode = varMan.prtsBody.Substring(0, 2) +
									  varMan.prtsLeg.Substring(0, 2) +
									  varMan.prtsBack.Substring(0, 2) +
									  varMan.prtsLarm.Substring(0, 2) +
									  varMan.prtsRarm.Substring(0, 2);
			
			//選択中の機体を保存
			saveSlotAssemData(varMan.selectedMachineNum);
			// The prtsCode built above is ten characters, the two-digit numbers of body, leg,
			// back, left arm and right arm, without the subunit. The slot is saved before
			// machineName.text is copied into varMan.
			varMan.machineName = machineName.text;
			
			// Gravity is set back to the standard downward value before the scene change.
			Physics.gravity = new Vector3(0, -9.8f, 0); //変更後の重力定義
			
			leftBarEnable = false;
			
			SoundManager.Instance.PlaySE(2);
			
			Debug.Log( varMan.slotPartsCode[1] );
			
			// Build data is sent to Kii only when online, and scene 6 is loaded either way.
			if ( !config.kiiOffLine ){
				varMan.saveBuildData();
			}
			
			//ガレージへ戻る処理に切り替えてみる
			Application.LoadLevel(6);
		} else {
			//警告を出す前の処理
			overWeightAlertMain.SetActive(true);
			
			// SE 1 plays with the alert, while the successful leave above plays SE 2.
			SoundManager.Instance.PlaySE(1);
		}
	}
	
	/// <summary>
	/// Leaves despite an overweight build, repeating the leave steps of btacBack without the
	/// overweight check.
	/// </summary>
	public void overWeightAlertEnter(){
		
		SoundManager.Instance.PlaySE(1);
		
		//破損状態の場合元に戻す
		if( varMan.prtsBody.Substring( 2, 2 ) == "bk" ){
			varMan.prtsBody = "0100";
		}
		if( varMan.prtsLeg.Substring( 2, 2 ) == "bk" ){
			varMan.prtsLeg = "0100";
		}
		if( varMan.prtsBack.Substring( 2, 2 ) == "bk" ){
			varMan.prtsBack = "0100";
		}
		if( varMan.prtsLarm.Substring( 2, 2 ) == "bk" ){
			varMan.prtsLarm = "0100";
		}
		if( varMan.prtsRarm.Substring( 2, 2 ) == "bk" ){
			varMan.prtsRarm = "0100";
		}
		if( varMan.prtsSub.Substring( 2, 2 ) == "bk" ){
			varMan.prtsSub = "0100";
		}
		
		//選択中の機体のパーツコードを変更
		varMan.prtsCode = varMan.prtsBody.Substring(0, 2) +
								  varMan.prtsLeg.Substring(0, 2) +
								  varMan.prtsBack.Substring(0, 2) +
								  varMan.prtsLarm.Substring(0, 2) +
								  varMan.prtsRarm.Substring(0, 2);
		
		//選択中の機体を保存
		saveSlotAssemData(varMan.selectedMachineNum);
		varMan.machineName = machineName.text;
		
		Physics.gravity = new Vector3(0, -9.8f, 0); //変更後の重力定義
		
		leftBarEnable = false;
		
		SoundManager.Instance.PlaySE(2);
		
		if ( !config.kiiOffLine ){
			varMan.saveBuildData();
		}
		Application.LoadLevel(6);
	}
	
	/// <summary>
	/// Closes the overweight alert and stays on the screen.
	/// </summary>
	public void overWeightAlertClose(){
		overWeightAlertMain.SetActive(false); //オーバータブを隠す
	}
	
	//ボディメニューメインクリック
	public void btacBodyMain(){
		// Every category switch follows one pattern. Leaving the option column (7) slides its
		// panel back, and reopening the current category only plays SE 2. Otherwise the list is
		// rebuilt, the old main button is reset to white, the new one is shaded, nowSelectColumn
		// is set, and btacNormal is called with the equipped part so the bars and text refresh.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 1){
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("body");
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				// Main buttons are found by name every time: 01body, 01leg, 01back, 01left,
				// 01right, 01assist and 01op for columns 1 to 7.
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			// With nowSelectColumn at 0 no branch assigned mainBtnSc, so UpdateColor is skipped on
			// the very first switch.
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			// nowSelectColumn must be set before btacNormal, which branches on it to pick the list
			// and code it writes.
			nowSelectColumn = 1;
			
			int nowPartsNo = int.Parse(varMan.prtsBody.Substring(0, 2));
			
			// Reapplying the equipped number rewrites prtsBody with that part's current list
			// value.
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
		} else {
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//レッグメニューメインクリック
	public void btacLegMain(){
		
		// The same steps as btacBodyMain for the leg list; here SE 1 plays after the column
		// changes.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 2){
			
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("leg");
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 2;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			int nowPartsNo = int.Parse(varMan.prtsLeg.Substring(0, 2));
			
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//バックパーツメニューメインクリック
	public void btacBackMain(){
		
		// Back unit version of the category switch.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 3){
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("back");
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 3;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			int nowPartsNo = int.Parse(varMan.prtsBack.Substring(0, 2));
			
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//左腕メニューメインクリック
	public void btacLeftMain(){
		
		// Left arm version. loadMenu shows only weapon group titles until one is opened with
		// btacTitle.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 4){
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("left");
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 4;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			int nowPartsNo = int.Parse(varMan.prtsLarm.Substring(0, 2));
			
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//右腕メニューメインクリック
	public void btacRightMain(){
		
		// Right arm version, identical apart from the list, the button name and column 5.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 5){
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("right");
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 5;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			int nowPartsNo = int.Parse(varMan.prtsRarm.Substring(0, 2));
			
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//サブユニットメニューメインクリック
	public void btacSubMain(){
		
		// Subunit version; its main button is the one named 01assist.
		if(nowSelectColumn == 7){
			//オプション画面が見えてる場合隠す
			opPanelMain.GetComponent<TweenPosition>().PlayReverse();
		}
		
		if(nowSelectColumn != 6){
			
			//スクロール位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
			
			//既存のメニュー削除
			menuObjectDelete();
			loadMenu("sub");
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 6;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			int nowPartsNo = int.Parse(varMan.prtsSub.Substring(0, 2));
			
			btacNormal(nowPartsNo);
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//オプションメニューメインクリック
	public void btacOpMain(){
		
		// Option category. The scroll view is not reset, optionMenuLoad refreshes the ten slot
		// buttons before the option list is built, and the panel slides in instead of btacNormal
		// being called, so the bars keep the last part's values.
		if(nowSelectColumn != 7){
			
			//既存のメニュー削除
			menuObjectDelete();
			
			//メインから選択中のボタンを通常時に戻す
			if(nowSelectColumn == 1){
				mainBtnSc = GameObject.Find("01body").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 2){
				mainBtnSc = GameObject.Find("01leg").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 3){
				mainBtnSc = GameObject.Find("01back").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 4){
				mainBtnSc = GameObject.Find("01left").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 5){
				mainBtnSc = GameObject.Find("01right").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 6){
				mainBtnSc = GameObject.Find("01assist").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}else if(nowSelectColumn == 7){
				mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
				mainBtnSc.defaultColor = new Color(1, 1, 1);
			}
			
			if(nowSelectColumn >= 1){
				mainBtnSc.UpdateColor(true);
			}
			
			//メインメニューを選択中を暗くする
			mainBtnSc = GameObject.Find("01op").GetComponent<UIButton>();
			mainBtnSc.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			
			nowSelectColumn = 7;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			optionMenuLoad();
			loadMenu("op");
			
			//オプションパネルをスライド
			opPanelMain.GetComponent<TweenPosition>().PlayForward();
			
			//破損メッセージを非表示に
			breakPanel.SetActive(false);
			
		} else {
			
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//説明の書いてないタイトルメニューの場合・アビリティ
	public void btacTitle(int num){
		
		// Expands weapon or subunit group num. The list is rebuilt with titles for groups 1 to
		// num, then the parts of group num, then titles for the remaining groups, so the opened
		// group's parts sit directly under its own title.
		menuObjectDelete();
		
		float locateY = 138;
		
		Vector3 loc = Vector3.zero;
		assemBtnParam btnSc;
		
		
		int nowPartsNo;
		int nop = 0; //nop == number of parts
		int rangeL = 1;
		int rangeU = 9;
		
		// Only the arm columns (4, 5) and the subunit column (6) build anything. In any other
		// column the list is just cleared and the sound played.
		if(nowSelectColumn == 4 || nowSelectColumn == 5){
		
			if(nowSelectColumn == 4){
				nowPartsNo = int.Parse(varMan.prtsLarm.Substring(0, 2));
			}else if(nowSelectColumn == 5){
				nowPartsNo = int.Parse(varMan.prtsRarm.Substring(0, 2));
			}
			
			//押されたタイトルから上にくる文字を作成
			for(int i = 1; i <= num; i++){
			
				nop = 0;
				
				//属性の所持武装を検索
				if(i == 2){
					rangeL = 10;
					rangeU = 18;
				}else if(i == 3){
					rangeL = 19;
					rangeU = 27;
				}else if(i == 4){
					rangeL = 28;
					rangeU = 36;
				}else if(i == 5){
					rangeL = 37;
					rangeU = 45;
				}else if(i == 6){
					rangeL = 46;
					rangeU = 54;
				}else if(i == 7){
					rangeL = 55;
					rangeU = 63;
				}else if(i == 8){
					rangeL = 64;
					rangeU = 72;
				}else if(i == 9){
					rangeL = 73;
					rangeU = 81;
				}
				
				for(int k = rangeL; k <= rangeU; k++){
					if(leftPartsData[k] != "nn" && nowSelectColumn == 4){
						nop++;
					}
					if(rightPartsData[k] != "nn" && nowSelectColumn == 5){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
				
				//キラ武器用
				if(i == 9 && nop == 0){
					continue;
				}else if(i == 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlockJkr"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = i.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					deleteObj[i + 90] = title;
				}
				
				//他武器用
				if(i != 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = i.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					deleteObj[i + 90] = title;
				}
			}
			
			rangeL = 1;
			rangeU = 9;
			
			// Range of the opened group; for example, num 5 shows parts 37 to 45.
			if(num == 2){
				rangeL = 10;
				rangeU = 18;
			}else if(num == 3){
				rangeL = 19;
				rangeU = 27;
			}else if(num == 4){
				rangeL = 28;
				rangeU = 36;
			}else if(num == 5){
				rangeL = 37;
				rangeU = 45;
			}else if(num == 6){
				rangeL = 46;
				rangeU = 54;
			}else if(num == 7){
				rangeL = 55;
				rangeU = 63;
			}else if(num == 8){
				rangeL = 64;
				rangeU = 72;
			}else if(num == 9){
				rangeL = 73;
				rangeU = 81;
			}
			
			//押されたタイトルの武装を表示
			for(int k = rangeL; k <= rangeU; k++){
				// Column 4 builds rows from the left list and column 5 from the right list, each
				// with weapon type 3.
				if(leftPartsData[k] != "nn" && nowSelectColumn == 4){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = k.ToString();
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(leftPartsData[k] == "bk"){
					menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
					menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
					menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//武装用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = k;
					btnSc.type = (3);
					
					locateY -= 100;
					
					// Part rows are stored at their own number in deleteObj, and titles at number
					// plus 90.
					deleteObj[k] = menu;
				} else if(rightPartsData[k] != "nn" && nowSelectColumn == 5){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = k.ToString();
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(rightPartsData[k] == "bk"){
					menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
					menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
					menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//武装用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = k;
					btnSc.type = (3);
					
					locateY -= 100;
					
					deleteObj[k] = menu;
				}
			}
			
			
			rangeL = 1;
			rangeU = 9;
			
			//残りの武装をタイトルのみ
			
			for(int i = (num + 1); i <= 9; i++){
			
				nop = 0;
				
				//属性の所持武装を検索
				if(i == 2){
					rangeL = 10;
					rangeU = 18;
				}else if(i == 3){
					rangeL = 19;
					rangeU = 27;
				}else if(i == 4){
					rangeL = 28;
					rangeU = 36;
				}else if(i == 5){
					rangeL = 37;
					rangeU = 45;
				}else if(i == 6){
					rangeL = 46;
					rangeU = 54;
				}else if(i == 7){
					rangeL = 55;
					rangeU = 63;
				}else if(i == 8){
					rangeL = 64;
					rangeU = 72;
				}else if(i == 9){
					rangeL = 73;
					rangeU = 81;
				}
				
				for(int k = rangeL; k <= rangeU; k++){
					if(leftPartsData[k] != "nn" && nowSelectColumn == 4){
						nop++;
					}
					if(rightPartsData[k] != "nn" && nowSelectColumn == 5){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
				
				//キラ武器用
				if(i == 9 && nop == 0){
					// As in loadMenu, an empty group 9 gets no title.
					continue;
				}else if(i == 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlockJkr"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = i.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					deleteObj[i + 90] = title;
				}
				
				//他武器用
				if(i != 9){
					GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					title.transform.parent = parentObj.transform;
					title.transform.localPosition = loc;
					title.transform.localScale = new Vector3(1, 1, 1);
					title.name = i.ToString() + "title";
					
					btnSc = title.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (3);
					btnSc.nop = nop;
					
					locateY -= 100;
					
					deleteObj[i + 90] = title;
				}
			}
			
		} else if(nowSelectColumn == 6){
		
			// Subunit groups use the same four ranges as loadMenu.
			rangeL = 1;
			rangeU = 19;
		
			//押された分類以下の各文字を作成
			for(int i = 1; i <= num; i++){
			
				nop = 0;
				
				//属性の所持武装を検索
				if(i == 2){
					rangeL = 20;
					rangeU = 28;
				}else if(i == 3){
					rangeL = 29;
					rangeU = 37;
				}else if(i == 4){
					rangeL = 38;
					rangeU = 42;
				} 
				
				for(int k = rangeL; k <= rangeU; k++){
					if(subPartsData[k] != "nn"){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
				
				GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
				title.transform.parent = parentObj.transform;
				title.transform.localPosition = loc;
				title.transform.localScale = new Vector3(1, 1, 1);
				title.name = i.ToString() + "title";
				
				btnSc = title.GetComponent<assemBtnParam>();
				btnSc.btnNo = i;
				btnSc.type = (4);
				btnSc.nop = nop;
				
				locateY -= 100;
				
				deleteObj[i + 90] = title;
			}
			
			rangeL = 1;
			rangeU = 19;
			
			if(num == 2){
				rangeL = 20;
				rangeU = 28;
			}else if(num == 3){
				rangeL = 29;
				rangeU = 37;
			}else if(num == 4){
				rangeL = 38;
				rangeU = 42;
			}
			
			//押されたメニューに該当する武装を出す
			for(int i = rangeL; i <= rangeU; i++){
				// Subunit rows keep type 4 and are named by part number so btnCheckedFunc can find
				// them.
				if(subPartsData[i] != "nn"){
					//メニュー作成
					loc = new Vector3(60, locateY, 0);
					
					GameObject menu = Instantiate(Resources.Load("GUI/commonBlock"), Vector3.zero, Quaternion.identity) as GameObject;
					menu.transform.parent = parentObj.transform;
					menu.transform.localPosition = loc;
					menu.transform.localScale = new Vector3(1, 1, 1);
					menu.name = i.ToString();
					
					
					//壊れてる場合は暗くして破損ラベルを表示
					if(subPartsData[i] == "bk"){
						menu.transform.FindChild("breakLabel").GetComponent<UILabel>().enabled = true;
						menu.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
						menu.GetComponent<UIButton>().defaultColor = new Color(0.8f, 0.8f, 0.8f);
					}
					
					
					//サブユニット用の設定
					btnSc = menu.GetComponent<assemBtnParam>();
					btnSc.btnNo = i;
					btnSc.type = (4);
					
					locateY -= 100;
					
					deleteObj[i] = menu;
				}
			}
			
			
			
			// The remaining subunit group titles follow, and the scroll position is then reset
			// after the rebuild, which the arm branch does not do.
			rangeL = 1;
			rangeU = 19;
			
			//残りのサブユニットをタイトルのみ出現
			for(int i = (num + 1); i <= 4; i++){
			
				nop = 0;
				
				//属性の所持武装を検索
				if(i == 2){
					rangeL = 20;
					rangeU = 28;
				}else if(i == 3){
					rangeL = 29;
					rangeU = 37;
				}else if(i == 4){
					rangeL = 38;
					rangeU = 42;
				} 
				
				for(int k = rangeL; k <= rangeU; k++){
					if(subPartsData[k] != "nn"){
						nop++;
					}
				}
				
				loc = new Vector3(60, locateY, 0);
				
				GameObject title = Instantiate(Resources.Load("GUI/titleBlock"), Vector3.zero, Quaternion.identity) as GameObject;
				title.transform.parent = parentObj.transform;
				title.transform.localPosition = loc;
				title.transform.localScale = new Vector3(1, 1, 1);
				title.name = i.ToString() + "title";
				
				btnSc = title.GetComponent<assemBtnParam>();
				btnSc.btnNo = i;
				btnSc.type = (4);
				btnSc.nop = nop;
				
				locateY -= 100;
				
				deleteObj[i + 90] = title;
			}
			
			//選択後の位置調整
			parentObj.GetComponent<UIScrollView>().ResetPosition();
		}
		
		
		//SEを発生
		SoundManager.Instance.PlaySE(1);
	}
	
	//記事作成（パーツ情報全取得）
	public void btacNormal(int num){
		
		// Equips part num in the open category and refreshes the display. It shades the chosen
		// row, writes the new four-character code into varMan, clears buildSc.reBuildSw, runs
		// loadDBdata for the category, and shows or hides the broken notice. In columns 0 and 7
		// only the sound and toggleManage change.
		if(!leftBarEnable){
			// Bars start hidden, and the first selection activates all thirteen.
			EnduranceBar.SetActive(true);
			DamageBar.SetActive(true);
			DataLoadBar.SetActive(true);
			PrimaryStatBar.SetActive(true);
			SecondaryStatBar.SetActive(true);
			TertiaryStatBar.SetActive(true);
			LockOnBar.SetActive(true);
			SpareStatBar.SetActive(true);
			TotalEnduranceBar.SetActive(true);
			StabilityBar.SetActive(true);
			EnergyRegenBar.SetActive(true);
			TopSpeedBar.SetActive(true);
			TotalDataLoadBar.SetActive(true);
			leftBarEnable = true;
		}
		
		string partNum = null;
		string partDmg = "00";
		
		// Part numbers are padded to two digits, so 7 gives 07; with list value 15 the code
		// becomes 0715.
		if(num <= 9){
			partNum = "0" + num;
		} else {
			partNum = "" + num;
		}
		
		if(nowSelectColumn == 1){
			// btnCheckedFunc runs before the code is overwritten so it can still read the old part
			// number and unshade that row.
			btnCheckedFunc(num);
			
			// The second half of the code comes from the ownership list, so a broken part yields a
			// code such as 07bk.
			partDmg = bodyPartsData[num];
			varMan.prtsBody = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("body");
			
			//一部パーツは破損中に表示
			if ( bodyPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}else if(nowSelectColumn == 2){
			btnCheckedFunc(num);
			
			partDmg = legPartsData[num];
			varMan.prtsLeg = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("leg");
			
			//破損メッセージを非表示に
			if ( legPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}else if(nowSelectColumn == 3){
			btnCheckedFunc(num);
			
			partDmg = backPartsData[num];
			varMan.prtsBack = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("back");
			
			//破損メッセージを非表示に
			if ( backPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}else if(nowSelectColumn == 4){
			btnCheckedFunc(num);
			
			partDmg = leftPartsData[num];
			varMan.prtsLarm = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("larm");
			numLA = num; //左右腕を厚着してた処理
			
			// Raises the static titleBlockColorUpdate flag on assemBtnParam after arm and subunit
			// changes.
			assemBtnParam.titleBlockColorUpdate = true;
			
			//破損メッセージを非表示に
			if ( leftPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}else if(nowSelectColumn == 5){
			btnCheckedFunc(num);
			
			partDmg = rightPartsData[num];
			varMan.prtsRarm = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("rarm");
			numRA = num; //左右腕を厚着してた処理
			
			assemBtnParam.titleBlockColorUpdate = true;
			
			//破損メッセージを非表示に
			if ( rightPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}else if(nowSelectColumn == 6){
			btnCheckedFunc(num);
			
			partDmg = subPartsData[num];
			varMan.prtsSub = partNum + partDmg;
			
			//パーツデータの読み込みがビルド処理を経由するため
			buildSc.reBuildSw = false;
			
			loadDBdata("subunit");
			
			assemBtnParam.titleBlockColorUpdate = true;
			
			//破損メッセージを非表示に
			if ( subPartsData[num] == "bk" ) {
				showBreakPanel();
			} else {
				breakPanel.SetActive(false);
			}
		}
		
		//SEを発生
		SoundManager.Instance.PlaySE(1);
		
		//トグルスイッチを切り替え
		if(toggleManage){
			// Flipped after every call so the next round of barAction calls writes the other tween
			// end.
			toggleManage = false;
		} else {
			toggleManage = true;
		}
	}
	
	//オプション選択
	public void btacOption(int num){
		
		// num is the zero-based option row. The name and description are shown immediately, and
		// the id stored in prtsOpt is num + 1 because 0 marks an empty slot.
		details = stringData[5, 1, num];
		partsName = stringData[5, 0, num];
		
		//すでに装着していないか調べる
		bool equiped = false;
		// All ten slots are checked for this id.
		for ( int i = 0; i < 10; i++ ){
			if ( varMan.prtsOpt[i] == (num+1) ){
				equiped = true;
			}
		}
		
		//していない場合、装着
		if ( !equiped ){
			for ( int i = 0; i < 10; i++ ){
				// The option goes into the lowest-numbered empty slot. optionMenuLoad then
				// relabels the slot buttons, and the list is rebuilt so the new option's row is
				// shaded.
				if ( varMan.prtsOpt[i] == 0 ){
					varMan.prtsOpt[i] = num + 1;
					optionMenuLoad();
					
					//Menu整理して終了
					menuObjectDelete();
					loadMenu("op");
					
					//SEを発生
					SoundManager.Instance.PlaySE(1);
					
					break;
				}
			}
		} else {
			// An option that is already equipped only plays SE 2.
			SoundManager.Instance.PlaySE(2);
		}
	}
	
	//オプション装着を1つ外す
	public void bracUnequipOption( int num ){
		// num is the one-based slot number, so slot 1 clears prtsOpt[0].
		varMan.prtsOpt[num-1] = 0;
		optionMenuLoad();
		
		//Menu整理して終了
		menuObjectDelete();
		loadMenu("op");
	}
	
	//制作メニュー用アンロック制御
	void optionMenuLoad() {
	
		//プレイヤーレベルによる上限
		int num = int.Parse(varMan.prtsBody.Substring(0, 2));
		// One slot opens per four player levels, using integer division: level 14 gives 3, so
		// slots 0 to 2 are usable and 3 to 9 are locked.
		int opMem = varMan.playerLv/4;
		
		// Locked slots are disabled and labelled with their unlock level i * 4 + 4 (slot index 3
		// shows 16), and any option in them is removed from prtsOpt.
		for ( int i = opMem; i < 10; i++ ){
			opBtn[i].isEnabled = false;
			if ( config.gameLang == 0 ) {
				opBtn[i].transform.FindChild( "Label" ).GetComponent<UILabel>().text = "[未開放]開放Lv : " + (i*4+4);
			} else {
				opBtn[i].transform.FindChild( "Label" ).GetComponent<UILabel>().text = "[LOCKED]unlock Lv : " + (i*4+4);
			}
			opBtn[i].transform.FindChild( "batsu" ).GetComponent<UISprite>().enabled = false;
			varMan.prtsOpt[i] = 0; //装備を強制的に外す
		}
		
		for ( int i = 0; i < opMem; i++ ){
			opBtn[i].isEnabled = true;
			if ( varMan.prtsOpt[i] == 0 ){
				if ( config.gameLang == 0 ) {
					opBtn[i].transform.FindChild( "Label" ).GetComponent<UILabel>().text = "装備なし";
				} else {
					opBtn[i].transform.FindChild( "Label" ).GetComponent<UILabel>().text = "No Equipment";
				}
				opBtn[i].transform.FindChild( "batsu" ).GetComponent<UISprite>().enabled = false;
			} else {
				opBtn[i].transform.FindChild( "batsu" ).GetComponent<UISprite>().enabled = true;
				// Stored ids are one-based, so id 5 reads its name from option row 4.
				string temp = stringData[5, 0, (varMan.prtsOpt[i] - 1)];
				opBtn[i].transform.FindChild( "Label" ).GetComponent<UILabel>().text = temp;
			}
		}
	}
	
	//全バーの初期化
	void initializeBar(){
		// Back loads first so the assist multiplier exists for the subunit branch, and leg loads
		// next so the load limit is set. After the last call, every total reflects the full build.
		loadDBdata("back");
		loadDBdata("leg");
		loadDBdata("body");
		loadDBdata("larm");
		loadDBdata("rarm");
		loadDBdata("subunit");
	}
	
	//パーツ各アイテムを指定した際の関数
	void btnCheckedFunc(int num){
		
		// Resets the previously equipped row to white and shades the row for num at 0.7, finding
		// both by name and skipping either one that is not in the list. It must run before the
		// category's code is overwritten, because the old number is read from varMan. In column 7
		// the old number stays 0.
		UIButton btn;
		int nowPartsNo = 0;
		
		
		if(nowSelectColumn == 1){
			nowPartsNo= int.Parse(varMan.prtsBody.Substring(0, 2));
		}else if(nowSelectColumn == 2){
			nowPartsNo = int.Parse(varMan.prtsLeg.Substring(0, 2));
		}else if(nowSelectColumn == 3){
			nowPartsNo = int.Parse(varMan.prtsBack.Substring(0, 2));
		}else if(nowSelectColumn == 4){
			nowPartsNo = int.Parse(varMan.prtsLarm.Substring(0, 2));
		}else if(nowSelectColumn == 5){
			nowPartsNo = int.Parse(varMan.prtsRarm.Substring(0, 2));
		}else if(nowSelectColumn == 6){
			nowPartsNo = int.Parse(varMan.prtsSub.Substring(0, 2));
		}else if(nowSelectColumn == 7){
			//装備武装の色を変える必要なし
		}
		
		//まだ未選択の武装がブロック一覧側に残ってる場合色を塗る
		if(GameObject.Find("" + nowPartsNo) != null){
			// GameObject.Find matches any active object with that name, so names made only of a
			// part number must stay unique to list rows.
			btn = GameObject.Find("" + nowPartsNo).gameObject.GetComponent<UIButton>();
			btn.defaultColor = new Color(1, 1, 1);
			btn.UpdateColor(true);
		}
		
		//今左クリック押しても色残ってたの塗り治し
		if(GameObject.Find("" + num) != null){
			btn = GameObject.Find("" + num).GetComponent<UIButton>();
			btn.defaultColor = new Color(0.7f, 0.7f, 0.7f);
			btn.UpdateColor(true);
		}
	}
	
	//HUD
	public void hideWindow(){
		
		// Whether an active object named leftArea exists decides the direction. GameObject.Find
		// skips inactive objects, so while the panels are hidden it returns null and they are
		// shown again.
		if(GameObject.Find("leftArea") == null){
			MainPanelOne.SetActive(true);
			MainPanelTwo.SetActive(true);
			MainPanelThree.SetActive(true);
			MainPanelFour.SetActive(true);
			MainPanelFive.SetActive(true);
			
			hideBtnMove.PlayReverse();
		} else {
			MainPanelOne.SetActive(false);
			MainPanelTwo.SetActive(false);
			MainPanelThree.SetActive(false);
			MainPanelFour.SetActive(false);
			MainPanelFive.SetActive(false);
			
			hideBtnMove.PlayForward();
		}
		
		SoundManager.Instance.PlaySE(1);
	}
	
	//スロットの表示を上へ（スロットシステムの機体アップ）
	public void changeSlotUp(){
		// Saves the current build into its slot before moving to the next one, then loads the new
		// slot into varMan and the bars; slot 10 wraps to 1.
		if(varMan.selectedMachineNum >= 1 && varMan.selectedMachineNum < 10){
			
			//選択中の機体を保存
			saveSlotAssemData(varMan.selectedMachineNum);
			
			varMan.selectedMachineNum++;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			loadSlotAssemData(varMan.selectedMachineNum);
			machineName.text = varMan.machineName;
			nowSelectDataName.text = ("DATA" + varMan.selectedMachineNum.ToString("00"));
			
			//スロットがロックされてたら表示
			if(varMan.selectedMachineNum == 1 ||
			   varMan.selectedMachineNum == 2 ||
			  (varMan.selectedMachineNum == 3 && varMan.openSlot >= 1) ||
			  (varMan.selectedMachineNum == 4 && varMan.openSlot >= 2) ||
			  (varMan.selectedMachineNum == 5 && varMan.openSlot >= 3) ||
			  (varMan.selectedMachineNum == 6 && varMan.openSlot >= 4) ||
			  (varMan.selectedMachineNum == 7 && varMan.openSlot >= 5) ||
			  (varMan.selectedMachineNum == 8 && varMan.openSlot >= 6) ||
			  (varMan.selectedMachineNum == 9 && varMan.openSlot >= 7) ||
			  (varMan.selectedMachineNum == 10 && varMan.openSlot >= 8)){
				  
				  // Slots 1 and 2 are always open, and slot n from 3 up opens once openSlot
				  // reaches n - 2, so slot 5 needs 3. The lock overlays are only switched on when
				  // online.
				  controlLockObj.SetActive(false);
				  lockUIobj.SetActive(false);
				  
			} else if ( !config.kiiOffLine ){
				
				//ブロックオフラインモードでは未対応の為
				controlLockObj.SetActive(true);
				lockUIobj.SetActive(true);
			}
			
		} else if (varMan.selectedMachineNum == 10){
			
			//選択中の機体を保存
			saveSlotAssemData(varMan.selectedMachineNum);
			
			// Moving up from slot 10 returns to slot 1, and the unpadded label gives DATA01.
			varMan.selectedMachineNum = 1;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			loadSlotAssemData(varMan.selectedMachineNum);
			machineName.text = varMan.machineName;
			nowSelectDataName.text = ("DATA0" + varMan.selectedMachineNum);
			
			//スロットがロックされてたら表示
			if(varMan.selectedMachineNum == 1 ||
			   varMan.selectedMachineNum == 2 ||
			  (varMan.selectedMachineNum == 3 && varMan.openSlot >= 1) ||
			  (varMan.selectedMachineNum == 4 && varMan.openSlot >= 2) ||
			  (varMan.selectedMachineNum == 5 && varMan.openSlot >= 3) ||
			  (varMan.selectedMachineNum == 6 && varMan.openSlot >= 4) ||
			  (varMan.selectedMachineNum == 7 && varMan.openSlot >= 5) ||
			  (varMan.selectedMachineNum == 8 && varMan.openSlot >= 6) ||
			  (varMan.selectedMachineNum == 9 && varMan.openSlot >= 7) ||
			  (varMan.selectedMachineNum == 10 && varMan.openSlot >= 8)){
				  
				  controlLockObj.SetActive(false);
				  lockUIobj.SetActive(false);
				  
			} else if ( !config.kiiOffLine ){
				
				//ブロックオフラインモードでは未対応の為
				controlLockObj.SetActive(true);
				lockUIobj.SetActive(true);
			}
		}
	}
	
	//スロットの表示を下へ（スロットシステムの機体ダウン）
	public void changeSlotDown(){
		// Moving down from slot 1 wraps to slot 10.
		if(varMan.selectedMachineNum > 1 && varMan.selectedMachineNum <= 10){
			
			//選択中の機体を保存
			saveSlotAssemData(varMan.selectedMachineNum);
			
			varMan.selectedMachineNum--;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			loadSlotAssemData(varMan.selectedMachineNum);
			machineName.text = varMan.machineName;
			// For slots 1 to 9 the label is DATA0 followed by the number, for example DATA04.
			nowSelectDataName.text = ("DATA0" + varMan.selectedMachineNum);
			
			//スロットがロックされてたら表示
			if(varMan.selectedMachineNum == 1 ||
			   varMan.selectedMachineNum == 2 ||
			  (varMan.selectedMachineNum == 3 && varMan.openSlot >= 1) ||
			  (varMan.selectedMachineNum == 4 && varMan.openSlot >= 2) ||
			  (varMan.selectedMachineNum == 5 && varMan.openSlot >= 3) ||
			  (varMan.selectedMachineNum == 6 && varMan.openSlot >= 4) ||
			  (varMan.selectedMachineNum == 7 && varMan.openSlot >= 5) ||
			  (varMan.selectedMachineNum == 8 && varMan.openSlot >= 6) ||
			  (varMan.selectedMachineNum == 9 && varMan.openSlot >= 7) ||
			  (varMan.selectedMachineNum == 10 && varMan.openSlot >= 8)){
				  
				  controlLockObj.SetActive(false);
				  lockUIobj.SetActive(false);
				  
			} else if ( !config.kiiOffLine ){
				
				controlLockObj.SetActive(true);
				lockUIobj.SetActive(true);
			}
			
		} else if (varMan.selectedMachineNum == 1){
			
			//選択中の機体を保存
			saveSlotAssemData(varMan.selectedMachineNum);
			
			varMan.selectedMachineNum = 10;
			
			//SEを発生
			SoundManager.Instance.PlaySE(1);
			
			loadSlotAssemData(varMan.selectedMachineNum);
			machineName.text = varMan.machineName;
			nowSelectDataName.text = ("DATA" + varMan.selectedMachineNum.ToString("00"));
			
			//スロットがロックされてたら表示
			if(varMan.selectedMachineNum == 1 ||
			   varMan.selectedMachineNum == 2 ||
			  (varMan.selectedMachineNum == 3 && varMan.openSlot >= 1) ||
			  (varMan.selectedMachineNum == 4 && varMan.openSlot >= 2) ||
			  (varMan.selectedMachineNum == 5 && varMan.openSlot >= 3) ||
			  (varMan.selectedMachineNum == 6 && varMan.openSlot >= 4) ||
			  (varMan.selectedMachineNum == 7 && varMan.openSlot >= 5) ||
			  (varMan.selectedMachineNum == 8 && varMan.openSlot >= 6) ||
			  (varMan.selectedMachineNum == 9 && varMan.openSlot >= 7) ||
			  (varMan.selectedMachineNum == 10 && varMan.openSlot >= 8)){
				
				controlLockObj.SetActive(false);
				lockUIobj.SetActive(false);
				
			} else if ( !config.kiiOffLine ){
				
				controlLockObj.SetActive(true);
				lockUIobj.SetActive(true);
			}
		}
	}
	
	//スロットアップデートの警告を呼出す
	public void unlockConfirmShow(){
	
		//念押しのBaCoin所持数確認
		shopManage.bstPlanBoughtCheck();
	
		// Opening a slot costs 2 BaCoin. The confirm button is enabled only when at least that
		// many are held, and only after shopManage.bstPlanBoughtCheck has run.
		lockConfirmUIObj.SetActive(true);
		//BaCoin所持数の表示
		if ( config.gameLang == 0 ) {
			numberOfTicketText.text = "BaCoin所持数 # " + varMan.numOfTicket;
		} else {
			numberOfTicketText.text = "Current BaCoin : " + varMan.numOfTicket;
		}
		
		//解放に必要なBaCoin以上だったらボタン使用可能
		if(varMan.numOfTicket >= 2){
			unlockBtn.isEnabled = true;
		} else {
			unlockBtn.isEnabled = false;
		}
		
		//SEを発生
		SoundManager.Instance.PlaySE(1);
	}
	
	//スロットアップデートの警告を消す（閉じるボタン）
	public void unlockConfirmClose(){
		lockConfirmUIObj.SetActive(false);
		
		//SEを発生
		SoundManager.Instance.PlaySE(2);
	}
	
	//スロットをあける（はい）
	public void unlockConfirmDecide(){
		
		lockConfirmUIObj.SetActive(false);
		
		//SEを発生
		SoundManager.Instance.PlaySE(1);
		
		// The slot count and balance change in memory first. If saving fails twice, both are
		// restored and SE 2 plays.
		varMan.openSlot++;
		varMan.numOfTicket -= 2;
		
		bool sw = varMan.saveBasicData();
		
		if(!sw){
			
			sw = varMan.saveBasicData();
			
			if(!sw){
				varMan.openSlot--;
				varMan.numOfTicket += 2; //変更前に戻す
				
				//SEを発生
				SoundManager.Instance.PlaySE(2);
			}
			
		} else {
			
			lockUIobj.SetActive(false);
			controlLockObj.SetActive(false);
		}
	}
	
	//スロット切り替え
	private void loadSlotAssemData(int num){
	
		// A slot's part string is six 4-character codes in the order body, leg, back, left arm,
		// right arm, subunit, so it must hold at least 24 characters; characters 8 to 11, for
		// example, are the back code.
		varMan.prtsBody = varMan.slotPartsCode[num - 1].Substring(0, 4);
		varMan.prtsLeg = varMan.slotPartsCode[num - 1].Substring(4, 4);
		varMan.prtsBack = varMan.slotPartsCode[num - 1].Substring(8, 4);
		varMan.prtsLarm = varMan.slotPartsCode[num - 1].Substring(12, 4);
		varMan.prtsRarm = varMan.slotPartsCode[num - 1].Substring(16, 4);
		varMan.prtsSub = varMan.slotPartsCode[num - 1].Substring(20, 4);
		varMan.machineName = varMan.slotMachineName[num - 1];
		
		varMan.prtsColor = varMan.slotColor[num - 1];
		
		varMan.prtsCode = varMan.prtsBody.Substring(0, 2) +
								  varMan.prtsLeg.Substring(0, 2) +
								  varMan.prtsBack.Substring(0, 2) +
								  varMan.prtsLarm.Substring(0, 2) +
								  varMan.prtsRarm.Substring(0, 2);
		
		for ( int i = 0; i < 10; i++ ){
			// Option ids are ten two-digit numbers; for example, a code starting 0312 puts id 3 in
			// slot 0 and id 12 in slot 1.
			varMan.prtsOpt[i] = int.Parse( varMan.slotOpCode[num - 1].Substring(0 + i*2, 2) );
		}
		
		// buildSc.reBuildSw is cleared before the stats are reloaded, as in btacNormal.
		buildSc.reBuildSw = false;
		
		// Each part is reloaded with toggleManage flipped in between. The subunit goes first and
		// uses the assist multiplier still held from the last back load, and body goes last.
		loadDBdata("subunit");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
		loadDBdata("back");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
		loadDBdata("leg");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
		loadDBdata("larm");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
		loadDBdata("rarm");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
		loadDBdata("body");
		if(toggleManage){
			toggleManage = false;
		} else {
			toggleManage = true;
		}
	}
	
	//スロット保存
	private void saveSlotAssemData(int num){
		
		//オプションパーツを数値変換して用意。テンプレバックアップ用。
		string tempOpCode = string.Empty;
		// Builds the option string two digits per slot, so ids 3, 12 and 0 give 031200, the format
		// loadSlotAssemData parses.
		foreach ( int a in varMan.prtsOpt ){
			if ( a < 10 ){
				tempOpCode += "0" + a.ToString();
			}else {
				tempOpCode += a.ToString();
			}
		}
	
		// The stored part string is all six current codes concatenated, including the subunit,
		// unlike prtsCode.
		varMan.slotPartsCode[num - 1] = varMan.prtsBody +
											varMan.prtsLeg +
											varMan.prtsBack +
											varMan.prtsLarm +
											varMan.prtsRarm +
											varMan.prtsSub;
		// The name is read from the machineName label at the moment of saving.
		varMan.slotMachineName[num - 1] = machineName.text;
		varMan.slotColor[num - 1] = varMan.prtsColor;
		varMan.slotOpCode[num - 1] = tempOpCode;
	}
	
	//コインを使ってパーツを直す
	public void repearCoin(){
		//SEを発生
		SoundManager.Instance.PlaySE(1);
		
		// A coin repair costs 2 BaCoin and a money repair costs 10000; both go through
		// partsRepear.
		partsRepear( true );
	}
	
	//お金を使ってパーツを直す
	public void repearMoney(){
		//SEを発生
		SoundManager.Instance.PlaySE(1);
		
		partsRepear( false );
	}
	
	// 破損ウィンドウ表示
	private void showBreakPanel(){
		
		//パーツが直せない場合ボタンを使えなくする
		if ( varMan.numOfTicket < 2 ){
			// Each repair button is disabled when its cost, 2 BaCoin or 10000 money, cannot be
			// paid.
			breakPanelBtnCoin.isEnabled = false;
		}
		
		if ( varMan.playerMoney < 10000 ){
			breakPanelBtnMoney.isEnabled = false;
		}
		
		if ( config.gameLang == 0 ) {
			// The label shows money and BaCoin in the selected language.
			breakPanelMoney.text = "所持金 : " + varMan.playerMoney + "bm | BaCoin : " + varMan.numOfTicket;
		} else {
			breakPanelMoney.text = "CurrentMoney: " + varMan.playerMoney + "bm | BaCoin : " + varMan.numOfTicket;
		}
		
		breakPanel.SetActive(true);
	}
	
	//破損パーツを直す
	private void partsRepear( bool usecoin ){
	
		// Repairs the selected category's part by saving its number with damage 00, so 07bk
		// becomes 0700. savePartsData returns 1 on success and is retried once when it returns 0.
		// Only a result of 1 deducts the cost, saves basic data (retrying once) and loads scene 5;
		// any other result shows the failure notice.
		int closedRetun = 0;
		
		string temptype = string.Empty;
		string tempdmg = string.Empty;
		
		// The category names here match the Kii record names used in loadData (left, right, sub)
		// rather than the names loadDBdata takes.
		if( nowSelectColumn == 1 ){
			temptype = "body";
			tempdmg = varMan.prtsBody.Substring(0, 2) + "00";
		} else if ( nowSelectColumn == 2 ){
			temptype = "leg";
			tempdmg = varMan.prtsLeg.Substring(0, 2) + "00";
		} else if ( nowSelectColumn == 3 ){
			temptype = "back";
			tempdmg = varMan.prtsBack.Substring(0, 2) + "00";
		} else if ( nowSelectColumn == 4 ){
			temptype = "left";
			tempdmg = varMan.prtsLarm.Substring(0, 2) + "00";
		} else if ( nowSelectColumn == 5 ){
			temptype = "right";
			tempdmg = varMan.prtsRarm.Substring(0, 2) + "00";
		} else if ( nowSelectColumn == 6 ){
			temptype = "sub";
			tempdmg = varMan.prtsSub.Substring(0, 2) + "00";
		}
		
		closedRetun = varMan.savePartsData( temptype, tempdmg );
		
		if( closedRetun == 0 ){
			//0は失敗
			closedRetun = varMan.savePartsData( temptype, tempdmg );
		}
		
		if ( closedRetun == 1 ){ //戻り値が1、Kiiからのパーツファイル上書き成功
		
			if ( usecoin ){
				varMan.numOfTicket -= 2;
			} else {
				varMan.playerMoney -= 10000;
			}
			
			bool result = varMan.saveBasicData(); //保存に失敗したらもう一度試す
			if ( !result ) {
				result = varMan.saveBasicData();
			}
			
			Application.LoadLevel( 5 );
		} else { //戻り値が-1、Kiiからのパーツファイル上書き失敗
		
			// Update shows the failure notice for 2.5 seconds and then clears this flag.
			breakFailedSw = true;
		}
	}
}
