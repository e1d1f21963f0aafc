/*
 * Holds the player, the chosen mission and the equipped machine as static fields that scenes read
 * and write, and stores them in Kii Cloud buckets. Saving goes by name: lists of field names are
 * read through reflection into one object in the player's myBasicData bucket. Owned parts live per
 * type in myPartsData, and name, level and season money live in the app-wide userData bucket that
 * rankings and friend lookups query. The save, parts, rank and code methods catch any exception,
 * log it and return false or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiiCorp.Cloud.Storage;

// プレイヤー、選択中のミッションと機体
public class varMan {

	// CPU武器の種類(cpuWeapon.wType)
	public enum woiType { csGen = 5, trap = 7, missile = 10, phase = 11, ran = 12, diaDust = 13, nuGen = 14, sanc = 15 }
	// 弾の種類(bullet.bulletCategory)
	public enum fireMode { jokerMissile = 13 }
	// スクランブルミッション(singleModeSelected)
	public enum scrambleMapList { bst = 58 }
	// 効果音番号
	public enum sfxList { deicide = 1 }

	// プレイヤー
	public static string	kiiUserName			= "player";
	public static string	kiiPassWord			= "";
	public static string	playerName			= "player";
	public static int		playerLv			= 1;
	public static int		playerExp			= 0;
	public static int		playerMoney			= 10000;
	public static int		numOfTicket			= 0;		// BaCoin
	public static int		seazonMoney			= 0;
	public static int		myOnlineRanking		= 0;
	public static int		winPer				= 0;
	public static int		polutionLv			= 0;
	public static int		dataFlagmentNum		= 0;
	public static int		noDropNum			= 0;
	public static int		removeAd			= 0;
	public static bool		openJKR				= false;
	public static string	openLight			= "00000000";	// ライト2-9の解放
	public static string	bonusData			= "000000000000";	// 最後のログイン yyyyMMddHHmm(初回は全て0)
	public static string	bonusDataServer		= "0";
	public static string	lastOrderCoinDate	= "0";
	public static string	bstPlanDate			= "0";
	public static string[]	tutorialFlag		= { "0", "0", "0", "0", "0", "0" };
	public static string[]	scenarioFlag		= Enumerable.Repeat("000000", 73).ToArray();	// ミッション毎のクリアとサルベージ
	public static int[]		alertStack			= new int[3];

	// 基本の賞金と経験値(対人戦)
	public static int		myBasePrize			= 1000;
	public static int		myBaseExp			= 100;

	// タイムアタックの記録
	public static string	c01myTime = "0", c02myTime = "0", c03myTime = "0", c04myTime = "0", c05myTime = "0",
							c06myTime = "0", c07myTime = "0", c08myTime = "0", c09myTime = "0", c10myTime = "0";
	public static int		tatkBreakCount		= 0;

	// 選択中のモードとミッション
	public static int		playMode			= 0;		// 0:対戦 1:シングル 2:タイムアタック 3:協力 99:自主練
	public static int		onlineMatchType		= 0;
	public static string	selectMapCode		= "1";
	public static int		singleModeSelected	= 0;
	public static int		snglSelectClass		= 1;
	public static float		snglTimeLimit		= 0f;
	public static int		snglPrizeVal		= 0;
	public static int		snglExpVal			= 0;
	public static string[]	snglDropParts		= { "0", "0", "0", "0", "0" };
	public static string	snglRareDrop		= "0";
	public static int		bossMode			= 0;
	public static int		roomLvMaximum		= 1;

	// 機体(パーツ番号2桁+損傷2桁)
	public static string	prtsBody			= "0100";
	public static string	prtsLeg				= "0100";
	public static string	prtsBack			= "0100";
	public static string	prtsLarm			= "0100";
	public static string	prtsRarm			= "0100";
	public static string	prtsSub				= "0100";
	public static string	prtsCode			= "0101010101";
	public static string	prtsColor			= "0101011";	// メイン、サブ、フレーム、ライト
	public static int[]		prtsOpt				= new int[10];
	/// <summary>
	/// Indexed by option number, so each number in prtsOpt must be below 100; optionUsingInit
	/// rebuilds it.
	/// </summary>
	public static bool[]	optionUsing			= new bool[100];
	public static string	machineName			= "";
	public static int		overWeightValue		= 0;
	public static bool		chkBrkBody, chkBrkLeg, chkBrkBack, chkBrkLarm, chkBrkRarm, chkBrkAssist;

	// スロット
	public static int		selectedMachineNum	= 1;
	public static int		openSlot			= 0;		// 0でスロット1,2
	/// <summary>
	/// Six four-character codes, body to assist in prtsFields order, so part i sits at characters
	/// i*4 to i*4+3; each slot starts as part 01 with 00 damage.
	/// </summary>
	public static string[]	slotPartsCode		= Enumerable.Repeat("010001000100010001000100", 10).ToArray();
	public static string[]	slotOpCode			= Enumerable.Repeat("00000000000000000000", 10).ToArray();
	public static string[]	slotColor			= Enumerable.Repeat("0101011", 10).ToArray();
	public static string[]	slotMachineName		= Enumerable.Repeat("", 10).ToArray();
	public static int[]		overWeightValueArray	= new int[10];

	// 課金とカットイン広告
	public static AppCCloud	appCCloud			= new AppCCloud();

	// Kiiに保存する項目(配列はそのまま)
	static readonly string[] basicFields = { "playerName", "playerLv", "playerExp", "playerMoney", "numOfTicket", "seazonMoney", "winPer", "polutionLv",
		"dataFlagmentNum", "noDropNum", "removeAd", "openJKR", "openLight", "bonusData", "lastOrderCoinDate", "bstPlanDate", "tutorialFlag", "scenarioFlag", "openSlot" };
	static readonly string[] buildFields = { "selectedMachineNum", "prtsBody", "prtsLeg", "prtsBack", "prtsLarm", "prtsRarm", "prtsSub", "prtsCode", "prtsColor",
		"prtsOpt", "machineName", "slotPartsCode", "slotOpCode", "slotColor", "slotMachineName", "overWeightValueArray" };
	static readonly string[] timeFields = { "c01myTime", "c02myTime", "c03myTime", "c04myTime", "c05myTime", "c06myTime", "c07myTime", "c08myTime", "c09myTime", "c10myTime" };

	// パーツの種類(myPartsDataのname)と数、装備中パーツと破損フラグ
	static readonly string[] partsType = { "body", "leg", "back", "left", "right", "sub", "op" };
	/// <summary>
	/// Slots per type, in partsType order; partsObject makes keys "1" up to this count, so type
	/// "left" has parts 1 to 82.
	/// </summary>
	static readonly int[] partsMax = { 23, 23, 23, 82, 82, 42, 28 };
	static readonly string[] prtsFields = { "prtsBody", "prtsLeg", "prtsBack", "prtsLarm", "prtsRarm", "prtsSub" };
	static readonly string[] brkFields = { "chkBrkBody", "chkBrkLeg", "chkBrkBack", "chkBrkLarm", "chkBrkRarm", "chkBrkAssist" };
	const int rankShown = 10;	// 10位までは順位、それより下は偏差値

	// 偏差値(50+10×平均との差/標準偏差)に90000を足したもの
	static float deviation(IEnumerable<float> all, float v) {
		float mean = all.Average();
		return 90000f + 50f + 10f * (v - mean) / (float)Math.Sqrt(all.Average(x => (x - mean) * (x - mean)));
	}

	static object getVar(string name) { return typeof(varMan).GetField(name).GetValue(null); }
	static void setVar(string name, object v) { typeof(varMan).GetField(name).SetValue(null, v); }

	// keyがvalueのオブジェクト、無ければ新規
	static KiiObject findObject(KiiBucket bucket, string key, object value) {
		foreach (KiiObject o in bucket.Query(new KiiQuery(KiiClause.Equals(key, value)))) {
			return o;
		}
		KiiObject obj = bucket.NewKiiObject();
		obj[key] = value;
		return obj;
	}

	// ユーザーバケットに1つだけのオブジェクト
	static KiiObject userObject(string bucketName) {
		KiiBucket bucket = KiiUser.CurrentUser.Bucket(bucketName);
		return bucket.Query(new KiiQuery()).FirstOrDefault() ?? bucket.NewKiiObject();
	}

	static bool saveFields(params string[][] lists) {
		try {
			KiiObject obj = userObject("myBasicData");
			foreach (string[] list in lists) {
				foreach (string f in list) {
					object v = getVar(f);
					// Arrays are cloned so the object keeps its own copy rather than the static
					// array that scenes go on changing.
					obj[f] = v is Array ? ((Array)v).Clone() : v;
				}
			}
			obj.Save();
			return true;
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return false;
		}
	}

	// 他のプレイヤーから見えるデータ(フレンド詳細、ランキング)
	static void savePublicData(int money) {
		// One object per player, found by userID; smoney is the figure that onlineRankCheck ranks.
		KiiObject obj = findObject(Kii.Bucket("userData"), "userID", kiiUserName);
		obj["name"] = playerName;
		obj["lv"] = playerLv;
		obj["smoney"] = money;
		obj.Save();
	}

	public static bool saveBasicData() {
		// Basic and build fields go into one object in one Save; the public copy follows with
		// seazonMoney, and a failure of either step gives false.
		if (!saveFields(basicFields, buildFields)) return false;
		try {
			savePublicData(seazonMoney);
			return true;
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return false;
		}
	}

	public static bool saveBuildData() {
		return saveFields(buildFields);
	}

	public static bool saveTimeData() {
		try {
			// The course number comes from the field's place, so c01myTime is course "1". A "0"
			// time is left off the ranking, and a time that float.Parse rejects ends with false
			// before the player's own fields are saved.
			for (int i = 0; i < timeFields.Length; i++) {
				string t = (string)getVar(timeFields[i]);
				if (t != "0") saveCourseTime((i + 1).ToString(), float.Parse(t));
			}
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return false;
		}
		return saveFields(timeFields);
	}

	// myPartsDataの種類ごとのオブジェクト、"1"から番号ごとに損傷度(nn:未所持 bk:破損、opはn:未所持 1:所持)
	static KiiObject partsObject(string type) {
		// A type missing from partsType gives -1 and an out-of-range index, which the callers'
		// catch turns into 0. Keys filled in here stay unsaved until the caller saves.
		int t = Array.IndexOf(partsType, type);
		KiiObject obj = findObject(KiiUser.CurrentUser.Bucket("myPartsData"), "name", type);
		for (int i = 1; i <= partsMax[t]; i++) {
			if (!obj.Has(i.ToString())) obj[i.ToString()] = type == "op" ? "n" : "nn";
		}
		return obj;
	}

	// code: 番号2桁+損傷度2桁は上書き、番号2桁+1桁(★)は入手。1:成功 2:所持済み(入手しない) 0:失敗
	public static int savePartsData(string type, string code) {
		try {
			KiiObject obj = partsObject(type);
			// The key is the part number without its leading zero. Code "0745" sets part 7's
			// damage to 45, while "075" acquires part 7 at "00", or returns 2 if it holds anything
			// but "nn" or "n"; a number above partsMax has no key and returns 0.
			string no = int.Parse(code.Substring(0, 2)).ToString();
			if (!obj.Has(no)) return 0;
			if (code.Length == 3 && (string)obj[no] != "nn" && (string)obj[no] != "n") return 2;
			obj[no] = type == "op" ? "1" : code.Length == 3 ? "00" : code.Substring(2, 2);
			obj.Save();
			return 1;
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return 0;
		}
	}

	// 初期部品(各部位の01)が無ければ生成
	public static int basicPartsAdd() {
		try {
			foreach (string type in partsType) {
				KiiObject obj = partsObject(type);
				// Only part 1 marked "nn" becomes "00"; "op" marks unowned with "n", so its part 1
				// keeps its value. Saving also stores the keys partsObject filled.
				if ((string)obj["1"] == "nn") obj["1"] = "00";
				obj.Save();
			}
			return 1;
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return 0;
		}
	}

	// 装備中パーツを変えて保存、同じパーツを積んだスロットも合わせる
	static bool changePart(int i, string code) {
		// i indexes partsType, prtsFields and brkFields together, 0 body to 5 sub; the slot codes
		// change only in memory and reach Kii through the caller's saveBuildData.
		if (savePartsData(partsType[i], code) != 1) return false;
		setVar(prtsFields[i], code);
		for (int s = 0; s < slotPartsCode.Length; s++) {
			// Example: i = 2 and code "0560" rewrite characters 8 to 11 of each slot whose back
			// part is 05, leaving other slots as they were.
			if (slotPartsCode[s].Substring(i * 4, 2) == code.Substring(0, 2)) {
				slotPartsCode[s] = slotPartsCode[s].Substring(0, i * 4) + code + slotPartsCode[s].Substring(i * 4 + 4);
			}
		}
		return true;
	}

	// レース後、装備中パーツ(初期部品01以外)の損傷度をlevel加算、100で破損
	public static bool partsBreakpointRefresh(int level) {
		for (int i = 0; i < prtsFields.Length; i++) {
			string code = (string)getVar(prtsFields[i]);
			if (code.StartsWith("01") || code.Substring(2) == "bk" || level <= 0) continue;
			// Example: "0590" with level 15 gives 105, so the part becomes "05bk" and its chkBrk
			// flag is set; level 5 gives "0595". The first failed change returns false, leaving
			// later parts unchanged and unsaved.
			int dmg = int.Parse(code.Substring(2)) + level;
			if (!changePart(i, code.Substring(0, 2) + (dmg >= 100 ? "bk" : dmg.ToString("00")))) return false;
			if (dmg >= 100) setVar(brkFields[i], true);
		}
		return saveBuildData();
	}

	// 破損した装備中パーツを直す(代金は呼び出し側)
	public static bool partsBreakpointRepair() {
		for (int i = 0; i < prtsFields.Length; i++) {
			string code = (string)getVar(prtsFields[i]);
			if (code.Substring(2) == "bk" && !changePart(i, code.Substring(0, 2) + "00")) return false;
			// Every break flag is cleared, whether or not its part was broken, as long as no
			// earlier change failed.
			setVar(brkFields[i], false);
		}
		return saveBuildData();
	}

	// シーズンランク: 0:通信エラー 1-10:順位 90000+:全員の獲得賞金の中での偏差値。flagがfalseなら自分の賞金として登録してから
	public static float onlineRankCheck(int money, bool flag) {
		try {
			if (!flag) savePublicData(money);
			List<float> all = new List<float>();
			foreach (KiiObject o in Kii.Bucket("userData").Query(new KiiQuery())) {
				all.Add(o.GetInt("smoney"));
			}
			int rank = 1 + all.Count(m => m > money);
			if (rank <= rankShown) return rank;
			return deviation(all, money);
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return 0f;
		}
	}

	static void saveCourseTime(string course, float time) {
		KiiBucket bucket = Kii.Bucket("timeAttack");
		KiiObject obj = null;
		// Every object of the course is scanned and the last one with this player's userID is
		// kept; without one, a new object is made for the course and player.
		foreach (KiiObject o in bucket.Query(new KiiQuery(KiiClause.Equals("course", course)))) {
			if ((string)o["userID"] == kiiUserName) obj = o;
		}
		if (obj == null) {
			obj = bucket.NewKiiObject();
			obj["course"] = course;
			obj["userID"] = kiiUserName;
		}
		obj["time"] = time;
		obj.Save();
	}

	// タイムアタック: 0:通信エラー 1-10:順位 90000+:全員のタイムの中での偏差値(短いほど高い)。flagがtrueならこのタイムを自分の記録として登録してから
	public static float tatkDeviationCheck(string courseCode, float time, bool flag) {
		try {
			if (flag) saveCourseTime(courseCode, time);
			List<float> all = new List<float>();
			foreach (KiiObject o in Kii.Bucket("timeAttack").Query(new KiiQuery(KiiClause.Equals("course", courseCode)))) {
				all.Add(Convert.ToSingle(o["time"]));
			}
			// Only strictly shorter times rank ahead. Times are negated so a shorter time gives a
			// higher deviation: in deviation, times {30, 40} and time 30 give 60, returned as
			// 90060.
			int rank = 1 + all.Count(t => t < time);
			if (rank <= rankShown) return rank;
			return deviation(all.Select(t => -t), -time);
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return 0f;
		}
	}

	// 招待コード(他プレイヤーのID)とキャンペーンコード(campaignCode)
	// 0:通信エラー 1:使用済み 2:友だち登録 3:存在しない 4:特典受け取り 5:自分のコード。flagは紹介特典(campain)を付けるか
	public static int registCampainCode(string code, bool flag) {
		try {
			// Checks run in order: own code, code already used, another player's ID, campaign
			// code; only the first result of each query is read, since each loop body returns.
			if (code == kiiUserName) return 5;
			KiiObject used = userObject("myCodeData");
			if (used.Has(code) && (string)used[code] == "1") return 1;
			foreach (KiiObject user in Kii.Bucket("userData").Query(new KiiQuery(KiiClause.Equals("userID", code)))) {
				KiiBucket friends = KiiUser.CurrentUser.Bucket("myFriendData");
				// An existing friend returns 1 without marking the code used. Otherwise the friend
				// goes into this player's bucket, and a friendData entry holds this player's ID
				// and name under the other's myid.
				if (friends.Query(new KiiQuery(KiiClause.Equals("friendid", code))).Count > 0) return 1;
				KiiObject friend = friends.NewKiiObject();
				friend["friendid"] = code;
				friend["friendName"] = user.GetString("name");
				friend.Save();
				KiiObject invite = Kii.Bucket("friendData").NewKiiObject();
				invite["myid"] = code;
				invite["friendid"] = kiiUserName;
				invite["friendName"] = playerName;
				invite["campain"] = flag ? "1" : "0";
				invite.Save();
				used[code] = "1";
				used.Save();
				return 2;
			}
			foreach (KiiObject campaign in Kii.Bucket("campaignCode").Query(new KiiQuery(KiiClause.Equals("code", code)))) {
				// Money and tickets are added in memory, the code is marked used and saved, and
				// then saveBasicData stores the new totals; its failure gives 0.
				if (campaign.Has("money")) playerMoney += campaign.GetInt("money");
				if (campaign.Has("ticket")) numOfTicket += campaign.GetInt("ticket");
				used[code] = "1";
				used.Save();
				return saveBasicData() ? 4 : 0;
			}
			return 3;
		} catch (Exception e) {
			UnityEngine.Debug.Log(e);
			return 0;
		}
	}

	// 装備中オプション番号(prtsOpt)の効果を有効に
	public static void optionUsingInit() {
		// A fresh array clears options no longer equipped; 0 in prtsOpt is an empty slot.
		optionUsing = new bool[100];
		foreach (int o in prtsOpt) {
			if (o > 0) optionUsing[o] = true;
		}
	}

	// サーバー時間(ここでは端末の時計)
	public static void getServerTime() {
		bonusDataServer = DateTime.Now.ToString("yyyyMMddHHmm");
	}

	// メンテナンス中ならfalse(サーバーのserverバケットにmaintenance=1があればメンテナンス中)
	public static bool checkServerMaintenance() {
		// Any object with maintenance equal to 1 makes the count nonzero and the result false;
		// this method has no catch, so a failed query throws to the caller.
		return Kii.Bucket("server").Query(new KiiQuery(KiiClause.Equals("maintenance", 1))).Count == 0;
	}
}
