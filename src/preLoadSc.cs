/*
 * Loads and shows the data for a pre-game screen, chosen by varMan.playMode, and lets the player
 * cycle through saved machine slots. Start picks the database path and sets up the panel and
 * tweens. Update waits a little over half a second, then runs the load for the current mode once.
 * Mode 1 copies rows of the single table into the static singleData and lists part names. Mode 2
 * turns the stored course times into deviation values in currentSeazonRecord. The slot buttons
 * decode a slot's code strings into varMan fields and refresh the labels.
 */
using UnityEngine;



public class preLoadSc : MonoBehaviour {



	/// <summary>
	/// Update adds Time.deltaTime to this until it passes 0.5 seconds. After that, onceLoad stops
	/// both the loading and the timer.
	/// </summary>
	float loadStartTimer = 0;

	bool onceLoad = false;

	public GameObject loadTextSalve;

	public GameObject loadTextOnline;

	TweenAlpha loadTextAlpha;

	TweenPosition loadTextPos;

	public GameObject mainPanelSalvege;

	public GameObject mainPanelOnline;

	public assemBuild buildSc;

	public UILabel machineName01;

	public UILabel machineName02;

	public UILabel machineSelectDetail;



	//DB

	private SQLiteDB db ;

	private string dbPath;

	/// <summary>
	/// Rows are indexed by database id 1 to 73, so row 0 is left unset. Columns follow the order
	/// written in loadSalvegeData, with column 12 holding the detail text for the current language.
	/// </summary>
	public static string[,] singleData = new string[74,13];

	/// <summary>
	/// Indexed by course number. A course with no recorded time keeps whatever value it already
	/// held.
	/// </summary>
	public static float[] currentSeazonRecord = new float[16];



	void Start(){

		//初期準備

		db = new SQLiteDB ();

		//DB初期化

		if (Application.platform == RuntimePlatform.IPhonePlayer){

			dbPath = Application.persistentDataPath + "/" + "gameDataCopyed.db";

		} else {

			dbPath = Application.streamingAssetsPath+"/gameData.db";

		}

		//現状機体の読み込み

		machineName01.text = varMan.machineName;

		machineName02.text = varMan.machineName;

		// The tweens are fetched only for modes 1 and 2, which are the only modes where Update
		// calls PlayForward. Mode 0 never uses the unset tween fields.
		if(varMan.playMode == 1){

			//シングルの場合

			loadTextSalve.SetActive(true);

			loadTextAlpha = loadTextSalve.GetComponent<TweenAlpha>();

			loadTextPos = loadTextSalve.GetComponent<TweenPosition>();

		} else if (varMan.playMode == 2){

			//タイムアタック

			mainPanelOnline.SetActive(true);

			loadTextAlpha = loadTextOnline.GetComponent<TweenAlpha>();

			loadTextPos = loadTextOnline.GetComponent<TweenPosition>();

		} else if (varMan.playMode == 0){

			//オンラインの場合

			mainPanelOnline.SetActive(true);

		}

	}



	void Update () {	

		// onceLoad is set after the branch, so a playMode other than 0, 1 or 2 still ends the wait
		// and loads nothing.
		if(loadStartTimer > 0.5 && !onceLoad){

			if(varMan.playMode == 1){

				//シングルの場合

				loadSalvegeData();

				// loadSalvegeData has already closed the connection, and each part lookup here
				// opens it again.
				selectMachineDetailUpdate();

				SoundManager.Instance.PlaySE(0);

				loadTextAlpha.PlayForward();

				loadTextPos.PlayForward();

				mainPanelSalvege.SetActive(true);

			} else if (varMan.playMode == 0){

				//オンラインの場合

				mainPanelOnline.SetActive(true);



			} else if (varMan.playMode == 2) {



				//タイムアタック

				loadTatkdata();

				SoundManager.Instance.PlaySE(0);

				loadTextAlpha.PlayForward();

				loadTextPos.PlayForward();

				mainPanelOnline.SetActive(true);

			}

			onceLoad = true;

		} else if(!onceLoad){

			loadStartTimer += Time.deltaTime; 

		}

	}

	/// <summary>
	/// The Key call is made right after Open and before any query. Ids are read one at a time, from
	/// 1 to 73. An id with no row leaves its singleData row unchanged, and if several rows share an
	/// id, the last one wins.
	/// </summary>
	void loadSalvegeData(){

		//BD読み込み

		db.Open (dbPath);



		//新DB解読シークコード

		if(config.encryptedDB){

			db.Key(config.wbduabia);

		}



		//機体シングルデータ

		for (int i = 1; i < 74; i++) {

			string sql = "SELECT * FROM single WHERE id = " + i;

			SQLiteQuery query = new SQLiteQuery(db, sql);

			while (query.Step())

			{

				singleData[i,0] = query.GetString("name");

				singleData[i,1] = query.GetInteger("rank").ToString();

				singleData[i,2] = query.GetInteger("prize").ToString();

				singleData[i,3] = query.GetInteger("exp").ToString();

				singleData[i,4] = query.GetInteger("map").ToString();

				singleData[i,5] = query.GetString("param1");

				singleData[i,6] = query.GetString("drop1");

				singleData[i,7] = query.GetString("drop2");

				singleData[i,8] = query.GetString("drop3");

				singleData[i,9] = query.GetString("drop4");

				singleData[i,10] = query.GetString("drop5");

				singleData[i,11] = query.GetString("rdrop");

				// gameLang 0 selects the detail column. Any other value selects detailEn.
				if(config.gameLang == 0){

					singleData[i,12] = query.GetString("detail");

				}else{

					singleData[i,12] = query.GetString("detailEn");

				}

			}

		}

		db.Close();

	}

	

	/// <summary>
	/// A stored time of "0" counts as no record. Any other text goes through float.Parse, which
	/// throws on text that is not a number. The parsed time is then passed with the course number
	/// as a string to varMan.tatkDeviationCheck.
	/// </summary>
	void loadTatkdata(){

		//偏差値に変換

		//コース１

		if (varMan.c01myTime != "0") {

			float currentRecord = float.Parse(varMan.c01myTime);

			float deviation = varMan.tatkDeviationCheck("1", currentRecord, true);

			currentSeazonRecord[1] = deviation;

		}



		//コース２

		if (varMan.c02myTime != "0") {

			float currentRecord = float.Parse(varMan.c02myTime);

			float deviation = varMan.tatkDeviationCheck("2", currentRecord, true);

			currentSeazonRecord[2] = deviation;

		}



		//コース３

		if (varMan.c03myTime != "0") {

			float currentRecord = float.Parse(varMan.c03myTime);

			float deviation = varMan.tatkDeviationCheck("3", currentRecord, true);

			currentSeazonRecord[3] = deviation;

		}



		//コース４

		if (varMan.c04myTime != "0") {

			float currentRecord = float.Parse(varMan.c04myTime);

			float deviation = varMan.tatkDeviationCheck("4", currentRecord, true);

			currentSeazonRecord[4] = deviation;

		}



		//コース５

		if (varMan.c05myTime != "0") {

			float currentRecord = float.Parse(varMan.c05myTime);

			float deviation = varMan.tatkDeviationCheck("5", currentRecord, true);

			currentSeazonRecord[5] = deviation;

		}



		//コース６

		if (varMan.c06myTime != "0") {

			float currentRecord = float.Parse(varMan.c06myTime);

			float deviation = varMan.tatkDeviationCheck("6", currentRecord, true);

			currentSeazonRecord[6] = deviation;

		}



		//コース７

		if (varMan.c07myTime != "0") {

			float currentRecord = float.Parse(varMan.c07myTime);

			float deviation = varMan.tatkDeviationCheck("7", currentRecord, true);

			currentSeazonRecord[7] = deviation;

		}



		//コース８

		if (varMan.c08myTime != "0") {

			float currentRecord = float.Parse(varMan.c08myTime);

			float deviation = varMan.tatkDeviationCheck("8", currentRecord, true);

			currentSeazonRecord[8] = deviation;

		}



		//コース９

		if (varMan.c09myTime != "0") {

			float currentRecord = float.Parse(varMan.c09myTime);

			float deviation = varMan.tatkDeviationCheck("9", currentRecord, true);

			currentSeazonRecord[9] = deviation;

		}



		//コース１０

		if (varMan.c10myTime != "0") {

			float currentRecord = float.Parse(varMan.c10myTime);

			float deviation = varMan.tatkDeviationCheck("10", currentRecord, true);

			currentSeazonRecord[11] = deviation;

		}



	}

	/// <summary>
	/// num is 1-based. The parts string needs at least 24 characters: six 4-character codes for
	/// body, leg, back, left arm, right arm and sub. prtsCode joins the first two characters of the
	/// first five codes, so a body code of "0312" adds "03". The option string supplies ten 2-digit
	/// integers from its first 20 characters.
	/// </summary>
	void loadSlotData(int num){

		varMan.prtsBody = varMan.slotPartsCode[num - 1].Substring (0, 4);

		varMan.prtsLeg = varMan.slotPartsCode[num - 1].Substring (4, 4);

		varMan.prtsBack = varMan.slotPartsCode[num - 1].Substring (8, 4);

		varMan.prtsLarm = varMan.slotPartsCode[num - 1].Substring (12, 4);

		varMan.prtsRarm = varMan.slotPartsCode[num - 1].Substring (16, 4);

		varMan.prtsSub = varMan.slotPartsCode[num - 1].Substring (20, 4);

		varMan.machineName = varMan.slotMachineName[num - 1];

		varMan.prtsColor = varMan.slotColor [num - 1];

		varMan.prtsCode = varMan.prtsBody.Substring (0, 2) + varMan.prtsLeg.Substring (0, 2) + varMan.prtsBack.Substring (0, 2) + varMan.prtsLarm.Substring (0, 2) + varMan.prtsRarm.Substring (0, 2);

		for (int i = 0; i < 10; i++) {

			varMan.prtsOpt [i] = int.Parse (varMan.slotOpCode [num - 1].Substring (0 + i * 2, 2)); 

		}

		buildSc.reBuildSw = false;

	}

	public void changeSlotUp(){

		Debug.Log (varMan.openSlot);

		// The selection steps up through 1 to openSlot+2 and then wraps. With openSlot 1, the
		// values go 1→2, 2→3, 3→1. Any value out of range also resets to 1.
		if (varMan.selectedMachineNum >= 1 && varMan.selectedMachineNum < varMan.openSlot + 2) {

			varMan.selectedMachineNum++;

		} else {

			varMan.selectedMachineNum = 1;

		}

		SoundManager.Instance.PlaySE(1);

		loadSlotData (varMan.selectedMachineNum);

		machineName01.text = varMan.machineName;

		machineName02.text = varMan.machineName;

		if(varMan.playMode == 1){

		selectMachineDetailUpdate ();

		}

	}

	public void changeSlotDown(){

		// Values from 2 to 10 step down by one. A value of 1, or anything outside that range,
		// wraps to openSlot+2. With openSlot 1, the values go 1→3, 3→2, 2→1.
		if(varMan.selectedMachineNum > 1 && varMan.selectedMachineNum <= 10){

			varMan.selectedMachineNum--;

		} else {

			varMan.selectedMachineNum = varMan.openSlot + 2;

		}

		SoundManager.Instance.PlaySE(1);

		loadSlotData (varMan.selectedMachineNum);

		machineName01.text = varMan.machineName;

		machineName02.text = varMan.machineName;

		if(varMan.playMode == 1){

		selectMachineDetailUpdate ();

		}

	}

	/// <summary>
	/// Both arms are looked up in the weapon table. A part with no matching row shows an empty
	/// name.
	/// </summary>
	void selectMachineDetailUpdate(){

		string[] mName = new string[6];

		mName [0] = searchMachineName (varMan.prtsBody, "body");

		mName [1] = searchMachineName (varMan.prtsLeg, "leg");

		mName [2] = searchMachineName (varMan.prtsBack, "back");

		mName [3] = searchMachineName (varMan.prtsLarm, "weapon");

		mName [4] = searchMachineName (varMan.prtsRarm, "weapon");

		mName [5] = searchMachineName (varMan.prtsSub, "subunit");

		machineSelectDetail.text = "[Body] " + mName[0] +

			"\n[Leg] " + mName[1]+

			"\n[Back] " + mName[2]+

			"\n[L-Arm] " + mName[3]+

			"\n[R-Arm] " + mName[4]+

			"\n[Assist] " + mName[5];

	}

	/// <summary>
	/// The first two characters of the part code become the integer id, so "0312" gives 3. The
	/// weapon and subunit tables match on the column "no", and the other tables on "id". The method
	/// returns string.Empty when no row matches, and the last row's name when several match.
	/// </summary>
	string searchMachineName(string partsCode,string qrtype){

		string output = string.Empty;

		string sql;

		string idRow = "id";



		int id = int.Parse(partsCode.Substring (0,2));

		if (qrtype == "weapon" || qrtype == "subunit") {

			idRow = "no";

		}

		db.Open (dbPath);

		//新DB解読シークコード

		if(config.encryptedDB){

			db.Key(config.wbduabia);

		}

		sql = "SELECT * FROM " + qrtype + " WHERE " + idRow + " = " + id;

		SQLiteQuery query = new SQLiteQuery (db, sql);

		while (query.Step()) {

			output = query.GetString("name");

		}

		db.Close();

		return output;

	}



}
