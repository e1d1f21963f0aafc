/*
 * Drives the glossary scene: showPanel switches between three panels, and the second panel lists
 * buttons built from prefabs. A tab button sets nowSelectColumn and calls loadMenu(0), which lists
 * category titles only. A title then opens that category's entries, and an entry calls btacNormal.
 * That call reads the name and detail from SQLite in showData and, for weapons, rebuilds the
 * sample machine through buildSc.
 */
using System.Collections.Generic;
using UnityEngine;

// 用語辞典：機体・武装・アシスト・オプションの名前と説明を出す
public class dictionaryMain : MonoBehaviour {

	//ボタンの種類（assemBtnParamのtypeと同じ並び）
	public enum btnType { body, leg, back, wep, sub, option }

	/// <summary>
	/// Static, so the last tab shown is remembered across scene loads.
	/// </summary>
	public static int nowSelected = 1;	//1:機体 2:武装・アシスト・オプション 3:特集
	public int nowSelectColumn = 0;		//4:武器 6:アシスト 7:オプション
	public string nowSelectNum = "01";	//表示中の機体番号

	public GameObject panel01;
	public GameObject panel02;
	public GameObject panel03;
	public GameObject parentObj;		//一覧のボタンを並べる所
	public GameObject[] p3Contents = new GameObject[0]; //特集の中身
	public UILabel nameGo;
	public UILabel detailGo;
	public assemBuild buildSc;			//見本の機体

	SQLiteDB db;
	string dbPath;
	List<GameObject> deleteObj = new List<GameObject>();
	string wepNum = "01";
	float locateY;

	//アシストの分類ごとの番号の始まり
	int[] subRange = { 0, 1, 20, 29, 38, 43 };

	void Start () {
		db = new SQLiteDB();
		// Android reads a copy in persistentDataPath; other platforms read directly from
		// StreamingAssets.
		if(Application.platform == RuntimePlatform.Android){
			dbPath = Application.persistentDataPath + "/gameDataCopyed.db";
		}
		else{
			dbPath = Application.streamingAssetsPath + "/gameData.db";
		}
		btacMachineMain();
	}

	//タブ切り替え
	public void btacMachineMain () {
		showPanel(1);
	}

	public void btacWepMain () {
		nowSelectColumn = 4;
		showPanel(2);
		loadMenu(0);
	}

	public void btacSubMain () {
		nowSelectColumn = 6;
		showPanel(2);
		loadMenu(0);
	}

	public void btacOpMain () {
		nowSelectColumn = 7;
		showPanel(2);
		loadMenu(0);
	}

	public void btacSpMain () {
		showPanel(3);
	}

	public void btacBack () {
		SoundManager.Instance.PlaySE(2);
		Application.LoadLevel(6);
	}

	void showPanel (int num) {
		nowSelected = num;
		panel01.SetActive(num == 1);
		panel02.SetActive(num == 2);
		panel03.SetActive(num == 3);
	}

	//機体を選ぶと見本の機体をその胴体・脚部・背部にする
	public void p2btnAction (int num) {
		nowSelectNum = num.ToString("00");
		showMachine();
		showData("body", "id", num);
	}

	//タイトルを押すとその分類を開く
	public void btacTitle (int num) {
		loadMenu(num);
	}

	public void btacNormal (int num) {
		// Columns 4 and 5 both count as weapons; the chosen weapon goes into both arms of the
		// sample machine.
		if(nowSelectColumn == 4 || nowSelectColumn == 5){
			wepNum = num.ToString("00");
			showMachine();
			showData("weapon", "no", num);
		}
		else if(nowSelectColumn == 6){
			showData("subunit", "no", num);
		}
		else if(nowSelectColumn == 7){
			showData("option", "id", num);
		}
	}

	//特集の中身を出す
	public void p3Show (int num) {
		// num counts from 1; a number outside 1 to Length hides every feature.
		for(int i = 0; i < p3Contents.Length; i++){
			p3Contents[i].SetActive(i == num - 1);
		}
	}

	void showMachine () {
		// The machine number fills body, leg and back, and the weapon fills both arms, e.g.
		// machine 03 with weapon 12 gives "0303031212".
		buildSc.dicPartsCode = nowSelectNum + nowSelectNum + nowSelectNum + wepNum + wepNum;
		buildSc.reBuildSw = false;
	}

	void showData (string table, string key, int num) {
		db.Open(dbPath);
		if(config.encryptedDB){
			db.Key(config.wbduabia);
		}
		SQLiteQuery qResult = new SQLiteQuery(db, "SELECT * FROM " + table + " WHERE " + key + " = " + num);
		// Each row overwrites the labels, so the last row wins; no row leaves the previous text.
		while(qResult.Step()){
			nameGo.text = qResult.GetString("name");
			if(config.gameLang == 0){
				detailGo.text = qResult.GetString("detail");
			}
			else{
				detailGo.text = qResult.GetString("detailEn");
			}
		}
		db.Close();
	}

	//一覧を作る（openの分類だけ中身も並べる）
	void loadMenu (int open) {
		// Buttons from the previous list are destroyed before the new list is built, so lists
		// never pile up.
		foreach(GameObject go in deleteObj){
			Destroy(go);
		}
		deleteObj.Clear();
		locateY = 138;

		// Options have no categories: 28 entries in a flat list.
		if(nowSelectColumn == 7){
			for(int i = 1; i <= 28; i++){
				addBtn(btnType.option, i, false, 0);
			}
			return;
		}

		// Weapons have 8 titles of 9 entries each, e.g. j = 3 covers 19 to 27. Assists have 4
		// titles bounded by subRange, e.g. j = 2 covers 20 to 28.
		int titles = nowSelectColumn == 6 ? 4 : 8;
		for(int j = 1; j <= titles; j++){
			int rangeL = (j - 1) * 9 + 1;
			int rangeU = j * 9;
			btnType t = btnType.wep;
			if(nowSelectColumn == 6){
				rangeL = subRange[j];
				rangeU = subRange[j + 1] - 1;
				t = btnType.sub;
			}
			addBtn(t, j, true, rangeU - rangeL + 1);
			// open is 0 from the tab buttons, which matches no title, so only the titles are
			// listed.
			if(j == open){
				for(int k = rangeL; k <= rangeU; k++){
					addBtn(t, k, false, 0);
				}
			}
		}
	}

	void addBtn (btnType t, int num, bool title, int nop) {
		GameObject menu = Instantiate(Resources.Load(title ? "GUI/dicTitleBlock" : "GUI/dicBlock"), Vector3.zero, Quaternion.identity) as GameObject;
		menu.transform.parent = parentObj.transform;
		menu.transform.localPosition = new Vector3(60, locateY, 0);
		menu.transform.localScale = new Vector3(1, 1, 1);
		menu.name = num.ToString();

		dicBtn btnSc = menu.GetComponent<dicBtn>();
		btnSc.btnNo = num;
		btnSc.type = (int)t;
		btnSc.titleSw = title;
		btnSc.nop = nop;

		// Each button sits 100 units below the last, starting at y 138.
		locateY -= 100;
		deleteObj.Add(menu);
	}
}
