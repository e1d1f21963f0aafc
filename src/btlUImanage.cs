/*
 * Holds the race state that scripts and UI read and write through static fields. The first group
 * lasts across races. The rest returns to its start values in initilizeVariable, which the static
 * constructor also runs, so the defaults already hold on first access.
 */
using UnityEngine;

// レースの状態(UIとスクリプトの間で共有)
public class btlUImanage {

	// レースをまたいで残るもの
	public static int			lastPlayMode		= 0;
	public static int			lastCorseNum		= 1;
	/// <summary>
	/// Race.SceneMap compares it with "course/stage" plus the name after "stg", e.g. stg04a matches
	/// "course/stage04a".
	/// </summary>
	public static string		mapName				= "course/stage01";
	public static string		friendID			= "";
	public static string		playerName			= "";
	public static bool			recordGamePlay		= false;
	public static bool			recordedMovie		= false;
	public static bool			showAdsFlag			= false;
	public static float			expCoe				= 1f;		// 賞金・経験値の係数

	// レースの状態(initilizeVariableで初期化)
	public static bool			raceStart, raceEnd;
	public static int			nowRank, nowLap, maxLap, battleRoyalCount, messageNumber, myBreakReason;
	public static float			runTime, nowPos;
	public static bool			reverseRun, hitWall, notBreakable, statusDataLoadComplete;
	public static int			runningSpeed;

	// 体力とブースト
	public static float			sHealth, sMaxHealth, sBoost, sMaxBoost, bossHealth;

	// オーバーライド、ジョーカー
	public static bool			ORSw, preORSw, ORinterceptor, JRSw;
	public static float			ORcount, errorTimer;

	// 武器
	public static float			LarmReload, RarmReload, assistReload;
	public static int			nofa;
	public static bool			fastReloadFlag, fastReloadFlag2, clair2enabled, endlessDamageFlag, zoomScope;
	public static bool			cSheildEnabled;
	public static float			cShieldPow;
	public static string		cShieldTargetID;
	public static int			tmpBGMnumber;

	// ロックオン
	public static bool			lockoned, lockRun, alwaysLockonFlag;
	public static Vector3		lockTarget;
	public static GameObject	lockTargetGo, alwaysLockonTarget, currentTouchTrigger;

	// ヒット表示
	public static bool			hitEnSw, hitMeSw;

	// 入力(仮想パッド、ゲームパッド)
	public static float			Xaxis, Yaxis;
	public static bool			bstBtn, orBtn, fireBtnL, fireBtnR, fireBtnS;
	public static bool			myGPbtnLarm, myGPbtnRarm, myGPbtnAssist, myGPbtnOR, myGPbtnSelfBreak;

	/// <summary>
	/// Runs once, on the first use of any member, so lap and reload values start at their defaults
	/// even if no race ever reset them.
	/// </summary>
	static btlUImanage() {
		initilizeVariable();
	}

	// レースの状態を初期値に戻す
	public static void initilizeVariable() {
		// Values from a previous race stay until this runs; the first group above is left
		// untouched.
		raceStart = raceEnd = false;
		nowRank = 0;
		// The lap count starts at 1 of 2.
		nowLap = 1;
		maxLap = 2;
		battleRoyalCount = messageNumber = myBreakReason = 0;
		runTime = nowPos = 0f;
		reverseRun = hitWall = notBreakable = statusDataLoadComplete = false;
		runningSpeed = 0;

		sHealth = sMaxHealth = sBoost = sMaxBoost = bossHealth = 0f;

		ORSw = preORSw = ORinterceptor = JRSw = false;
		ORcount = errorTimer = 0f;

		// Reloads start at 1, which is full, so every weapon is ready at the start.
		LarmReload = RarmReload = assistReload = 1f;
		nofa = 0;
		fastReloadFlag = fastReloadFlag2 = clair2enabled = endlessDamageFlag = zoomScope = false;
		cSheildEnabled = false;
		cShieldPow = 0f;
		cShieldTargetID = "";
		tmpBGMnumber = 0;

		lockoned = lockRun = alwaysLockonFlag = false;
		lockTarget = Vector3.zero;
		// Drops the lock and trigger references so no object from an earlier scene is kept.
		lockTargetGo = alwaysLockonTarget = currentTouchTrigger = null;

		hitEnSw = hitMeSw = false;

		Xaxis = Yaxis = 0f;
		bstBtn = orBtn = fireBtnL = fireBtnR = fireBtnS = false;
		myGPbtnLarm = myGPbtnRarm = myGPbtnAssist = myGPbtnOR = myGPbtnSelfBreak = false;
	}

	// 体力とブーストをUIに配信する関数
	public static void updateParam(float health, float boost) {
		sHealth = health;
		sBoost = boost;
	}
}
