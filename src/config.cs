// ゲームの設定
public class config {

	// ビルド設定
	public static string	gameVer				= "100";	// バージョン(数字)
	/// <summary>
	/// UISc and dictionaryMain show Japanese only for 0; any other value gives English.
	/// </summary>
	public static int		gameLang			= 0;		// 0:日本語 1:English
	/// <summary>
	/// When true, dictionaryMain passes wbduabia to db.Key right after opening the database.
	/// </summary>
	public static bool		encryptedDB			= false;	// データファイルの暗号化
	public static string	wbduabia			= "";		// データファイルのキー
	public static bool		kiiOffLine			= false;
	public static bool		photonOffLine		= false;
	public static bool		adminMode			= false;
	public static bool		allPartsOpen		= false;
	public static bool		roomInfoOpen		= false;	// メニューにルーム情報を表示(デバッグ)
	public static bool		highspeedGrow		= false;	// 賞金と経験値10倍
	public static float		dropAddRate			= 1f;
	public static int		levelCap			= 40;

	// デバッグ
	public static bool		debugText			= false;
	public static bool		debugLap			= false;
	public static bool		debugMode02			= false;
	/// <summary>
	/// These are plain statics with only their initial values set here, so anything changed at run
	/// time stays until code sets it back.
	/// </summary>
	public static int		debugRace			= 0;

	// コンフィグ
	public static int		supportVoice		= 1;		// 0:ボイスなし 1-5
	public static int		graphicQuality		= 2;		// 0-3 4:詳細設定
	public static int		chgPlat				= 1;		// 0:ゲームパッド 1:仮想パッド 2:傾き
	public static int		assistLevel			= 1;		// 0:低 1:中 2:高
	public static int		effectQuality		= 1;
	public static bool		breakEffect			= false;
	public static bool		simpleRacingColor	= false;
	public static bool		lightnessEffect		= false;
	public static bool		frameRateLimiter	= true;

	// ゲームパッドのボタン番号
	public static int		myKeyLarm			= 4;
	public static int		myKeyRarm			= 5;
	public static int		myKeyAssist			= 2;
	public static int		myKeyOR				= 3;
	public static int		myKeySelfBreak		= 1;

	// レース中の制御
	public static bool		keyLock				= false;
	public static bool		moveStop			= false;
	public static bool		bstLock				= false;
	public static bool		bstInfinity			= false;
	public static bool		noRespawn			= false;
	public static bool		enabledOverride		= false;	// Lv5から
	public static int		wpLock				= 0;		// 武器ロック 0:なし 1:左腕のみ使用可 2:右腕のみ使用可 3:全て
}
