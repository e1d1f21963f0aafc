/*
 * Runs the main menu scene. Start resets menu and message state, works out the level-up threshold,
 * restores saved settings from PlayerPrefs, and draws the contamination level and the recording
 * status. Update runs a one-time pass once varMan.bonusDataServer is no longer "0". That pass
 * lowers contamination, grants the login bonus and shows the parts-damage alert. Update also turns
 * queued codes in varMan.alertStack into a banner that closes after 3.5 seconds, and refreshes
 * money, coin and boost labels once a second. The public handlers are wired to UI buttons: they
 * set varMan fields and load scenes, edit paint and light colors, step settings and save them as
 * digit strings, and spend bm or Ba-Coin. Wherever text is chosen, config.gameLang == 0 selects
 * the Japanese strings and any other value selects the English ones.
 */
using UnityEngine;

public class mainMenu : Photon.MonoBehaviour
{

	/// <summary>
	/// Its from position is rewritten by the room and posing handlers, with x offsets of -270,
	/// -272, -202, -70 or -2, so the side window slides from a different spot for each screen.
	/// </summary>
	public	TweenPosition		slideTween;

	//	サイドウインドウ
	public	UILabel				playerInfoLabel;
	/// <summary>
	/// These labels are filled by btacConfig and configLoad, and by the left/right steppers each
	/// time a value changes.
	/// </summary>
	public	UILabel				configVoice;
	public	UILabel				configGraphic;
	public	UILabel				configControl;
	public	UILabel				configAssist;

	// グラフィック・詳細設定内
	public	UILabel				graConfig01;
	public	UILabel				graConfig02;
	public	UILabel				graConfig03;
	public	UILabel				graConfig04;
	public	UILabel				graConfig05;

	//	ボタンポジション調整
	public	TweenPosition		configTween;
	public	TweenPosition		graConfigTween;

	//	上段情報
	public	UILabel				playerNameLabel;

	//	メッセージ鍵周り
	public	GameObject			messageGoMain;
	public	UILabel				messageGo;
	/// <summary>
	/// Holds the message code shown last frame; when the code differs from it, the timer restarts
	/// and sound effect 3 plays.
	/// </summary>
	private	int					messageNumBack;
	/// <summary>
	/// Counts the seconds the current banner has been visible; the banner closes when this reaches
	/// 3.5.
	/// </summary>
	private	float				messageTimer;
	private	string				messageText;

	//	各種警告ウインドウ
	private	float				alertTimer;

	//	道選択ボタンとハイライトウインドウ
	public	GameObject			course01;
	public	GameObject			course02;
	public	GameObject			course03;
	public	GameObject			course04;
	public	GameObject			course05;
	public	GameObject			frameCourse01;
	public	GameObject			frameCourse02;
	public	GameObject			frameCourse03;
	public	GameObject			frameCourse04;
	public	GameObject			frameCourse05;

	//	塗装関連
	public	string				mainCol;
	public	string				subCol;
	public	string				frameCol;
	public	string				lightCol;

	public	int					paintState;			// 0:main 1:sub 2:frame 3:light
	public	GameObject			basicColObject;
	public	GameObject			lightColObject;
	public	Transform			colMenuHighlight;

	// 塗装開放関連
	private	int					nextLevel;
	/// <summary>
	/// Update rewrites the money and ticket labels every second; showMyData fills the rank and
	/// total labels.
	/// </summary>
	public	UILabel				mydtMoney;
	public	UILabel				mydtRankTitle;
	public	UILabel				mydtRank;
	public	UILabel				mydtTotalMoney;
	public	UILabel				myDataBst;
	public	UILabel				mydtTicket;

	// IDパスワード用
	public	UILabel				idpwID;
	public	UILabel				idpwPW;

	// キャンペーンコード用
	public	UILabel				cdInputCode;

	//	塗装開放用ゲームオブジェ
	public	GameObject			lightLock02;
	public	GameObject			lightLock03;
	public	GameObject			lightLock04;
	public	GameObject			lightLock05;
	public	GameObject			lightLock06;
	public	GameObject			lightLock07;
	public	GameObject			lightLock08;
	/// <summary>
	/// An unlock costs 2 coins, so this button is enabled only while more than one coin remains.
	/// </summary>
	public	UIButton			clkUnlockBtn;
	public	UILabel				clkNumLabel;
	public	TweenAlpha			clkTween;

	// アップデート＆終了確認用
	public	GameObject			updataObj;
	public	GameObject			endGameObj;

	//	ログインボーナス関連
	public	GameObject 			loginBonusObj;
	/// <summary>
	/// curePolutionFunc sets this when the stored date and the server date differ; showLoginBonus
	/// uses it up to pay the bonus once.
	/// </summary>
	private	bool				loginBonusSw;
	public	GameObject			polutionAlert;
	public	UILabel				polutionAlertCoinNum;
	/// <summary>
	/// Keeps the server-date pass in Update, which checks contamination, login bonus, damage and
	/// the sharing modal, to a single run per scene start.
	/// </summary>
	private	bool				polutionRunningOnce;

	//	今月のシーズン
	public	GameObject			seazonResetAlert;

	//	破損部位
	public	GameObject			breakAlert;
	public	UILabel				breakAlertText;
	/// <summary>
	/// breakAlertChk fills these repair prices from the number of broken parts, and breakAlertBM /
	/// breakAlertBC charge them.
	/// </summary>
	private	int					breakAlertUsingBM;
	private	int					breakAlertUsingBC;

	// 録画設定
	public	UILabel				epCurrentSettings;
	public	UILabel				epCurrentStatus;
	public	UIButton			epCurrentSettingBtn;

	//	固定変数
	private	const int			levelingBaseVal = 4;

	/// <summary>
	/// While this is false, Update rebuilds the player info and name labels and repeats the
	/// maintenance check; lvUpCheck clears it so the new level is displayed.
	/// </summary>
	private bool				runningOnce;

	// キーコンフィグ用
	public	GameObject			keyAsgnWindow;

	// 汚染度関連
	public	UILabel				bossBtlLabel;
	/// <summary>
	/// The bar width maps 0–100 percent onto 0–270 units.
	/// </summary>
	public	UISprite			polutionBar;
	// モア機能
	public	GameObject			moreAppsBtn;

	void Awake() {
		// サーバー時間の取得
		varMan.getServerTime();
	}

	// Use this for initialization
	void Start () {
		// These flags are cleared on every scene start, so the one-time server pass and the header
		// refresh in Update run again after coming back to the menu.
		loginBonusSw = false;
		polutionRunningOnce = false;

		SoundManager.Instance.PlayBGM(0);

		runningOnce = false;
		messageNumBack = 0;
		messageTimer = 0;
		paintState = 0;

		// Clearing the message code first means no banner carries over from the previous scene
		// until alertCheck takes a new code from the queue.
		btlUImanage.messageNumber = 0;
		btlUImanage.initilizeVariable();

		varMan.singleModeSelected = 0;
		config.bstLock = false;

		// At level 1 the threshold is 1 * 4 + 30 = 34; lvUpCheck raises at most one level per
		// call, so extra experience waits for a later check.
		nextLevel = ((varMan.playerLv * varMan.playerLv * varMan.playerLv) * levelingBaseVal) + 30;
		lvUpCheck();

		// This can move a queued code, such as the 5 that lvUpCheck writes, into
		// btlUImanage.messageNumber so the first Update shows it.
		alertCheck();
		alertTimer = 0.0f;

		// ID畑
		idpwID.text		= varMan.kiiUserName;
		idpwPW.text		= varMan.kiiPassWord;

		// ボスモードをOFFにする
		varMan.bossMode = 0;

		// コンフィグを読み込む
		configLoad();

		if(config.gameLang == 0) {
			bossBtlLabel.text = "汚染度 " + varMan.polutionLv + "%";
		}
		else {
			bossBtlLabel.text = "Contamination Lv " + varMan.polutionLv + "%";
		}

		// For example, 50 percent gives 0.5 * 270 = 135 units of bar width.
		polutionBar.width = Mathf.RoundToInt((float)varMan.polutionLv / 100.0f * 270.0f);

		// The warning opens at 90 percent or more and shows the player's Ba-Coin count, because
		// polutionAlertUseCoin spends 2 coins to clear contamination.
		if(varMan.polutionLv >= 90) {
			polutionAlert.SetActive(true);
			if(config.gameLang == 0) {
				polutionAlertCoinNum.text = "所持Ba-Coin : " + varMan.numOfTicket;
			}
			else {
				polutionAlertCoinNum.text = "Current Ba-Coin : " + varMan.numOfTicket;
			}
		}

		if(varMan.playerLv >= 5) {
			config.enabledOverride	= true;
		}

		// 録画中だったら終了して、後でシェア画面を出す
		if (Everyplay.IsRecording()) {
			Everyplay.StopRecording();
			btlUImanage.recordedMovie	= true;
		}

		// 録画機能の有効無効の表示
		if(!btlUImanage.recordGamePlay) {
			if(config.gameLang == 0) {
				epCurrentStatus.text = "無効";
			}
			else {
				epCurrentStatus.text = "disabled";
				
			}
		}
		else {
            if (config.gameLang == 0)
            {
                epCurrentStatus.text = "有効";
            }
            else
            {
                epCurrentStatus.text = "enabled";
            }
		}

        // Connecting only when room info is enabled lets OnGUI list the rooms; the course and
        // practice handlers disconnect again before they load a scene.
        if(config.roomInfoOpen) {
        	PhotonNetwork.ConnectUsingSettings(config.gameVer);
        }        
	}
	
	// Update is called once per frame
	void Update () {	
		// The pass waits until the server value is no longer "0". curePolutionFunc must run before
		// showLoginBonus because it sets loginBonusSw, which showLoginBonus reads.
		if(varMan.bonusDataServer != "0" && !polutionRunningOnce) {
			curePolutionFunc();
			polutionRunningOnce = true;

			// ログインボーナスの表示
			showLoginBonus();

			// 破損チェック
			breakAlertChk();		

			if(btlUImanage.recordedMovie) {
				Everyplay.ShowSharingModal();
				btlUImanage.recordedMovie = false;
			}
		}

		// メッセージの表示
		if(btlUImanage.messageNumber != 0) {
			// A new code restarts the 3.5-second timer and plays the sound; the same code seen
			// again just keeps counting.
			if(btlUImanage.messageNumber != messageNumBack) {
				messageTimer = 0.0f;
				SoundManager.Instance.PlaySE(3);
			}
			messageTimer += Time.deltaTime;
			// When time runs out the banner hides, the code and text are cleared, and alertCheck
			// may take the next queued code right away.
			if(messageTimer >= 3.5f) {
				messageGoMain.SetActive(false);
				btlUImanage.messageNumber = 0;
				messageTimer = 0;
            	messageText = string.Empty;
				alertCheck();
			}

			// This is stored after the timeout check, so a timed-out banner records 0; the lookup
			// below then matches nothing and the label is set to the emptied text.
			messageNumBack = btlUImanage.messageNumber;
			
			if(messageNumBack != 0) {
				messageGoMain.SetActive(true);
			}

			// Code 6 opens the season reset window instead of setting banner text, so the label
			// keeps whatever messageText held before; codes outside 1–15 also leave it unchanged.
			if(config.gameLang == 0) {
				if(messageNumBack == 1) {
					messageText = "新しいメールが届きました";
				}
				else if(messageNumBack == 2) {
					messageText = "新しいシングルミッションが追加されました";
				}
				else if(messageNumBack == 3) {
					messageText = "を入手しました";
				}		 
	            else if(messageNumBack == 4) {
	                messageText = "ぶろっきゅっ！";
            	}
	            else if(messageNumBack == 5) {
	                messageText = "レベルアップしました";
	            }
	            else if(messageNumBack == 6) {
	            	seazonResetAlert.SetActive(true);
	            }
	            else if(messageNumBack == 7) {
	            	messageText = "接続エラー：ネット環境またはサーバーが不安定です";
	            }
	            else if(messageNumBack == 8) {
	            	messageText = "あなたの機体は出場資格を満たしていません";
	            }
	            else if(messageNumBack == 9) {
	            	messageText = "友だち登録しました！";
	            }
	            else if(messageNumBack == 10) {
	            	messageText = "友だち紹介特典を受け取りました";
	            }
	            else if(messageNumBack == 11) {
	            	messageText = "存在しないコードです";
	            }
	            else if(messageNumBack == 12) {
	            	messageText = "すでに使用したことのあるコードです";
	            }
	            else if(messageNumBack == 13) {
	            	messageText = "特典の受け取りに成功しました";
	            }
	            else if(messageNumBack == 14) {
	            	messageText = "存在しないか、定員に達しているルームです";
	            }
	            else if(messageNumBack == 15) {
	            	messageText = "プレイヤーが見つかりませんでした";
	            }
			}
			else {
				if(messageNumBack == 1) {
					messageText = "新しいメールが届きました";
				}
				else if(messageNumBack == 2) {
					messageText = "新しいシングルミッションが追加されました";
				}
				else if(messageNumBack == 3) {
					messageText = "を入手しました";
				}		 
	            else if(messageNumBack == 4) {
	                messageText = "BLOHE!!";
            	}
	            else if(messageNumBack == 5) {
	                messageText = "You leveled up!";
	            }
	            else if(messageNumBack == 6) {
	            	seazonResetAlert.SetActive(true);
	            }
	            else if(messageNumBack == 7) {
	            	messageText = "Connection Error: There's a problem with the Internet or server stability.";
	            }
	            else if(messageNumBack == 8) {
	            	messageText = "Your machine does not meet the qualification.";
	            }
	            else if(messageNumBack == 9) {
	            	messageText = "Friend registered!";
	            }
	            else if(messageNumBack == 10) {
	            	messageText = "友だち紹介特典を受け取りました";
	            }
	            else if(messageNumBack == 11) {
	            	messageText = "Invalid code";
	            }
	            else if(messageNumBack == 12) {
	            	messageText = "This code has already been used";
	            }
	            else if(messageNumBack == 13) {
	            	messageText = "Package successfully received";
	            }
	            else if(messageNumBack == 14) {
	            	messageText = "Room doesn't exist, or is already full";
	            }
	            else if(messageNumBack == 15) {
	            	messageText = "No players found";
	            }
			}
			messageGo.text		= messageText;
		}

		// ネットレーティングの表示
		if(!runningOnce) {
			runningOnce = true;

			if(config.gameLang == 0) {
				// At the level cap the label shows a max-level note instead of progress; below it,
				// experience 20 at level 1 reads "20/34exp".
				if(varMan.playerLv >= config.levelCap) {
					playerInfoLabel.text = "プレイヤーレベル # " + varMan.playerLv + " 最高レベル到達";
				}
				else {
					playerInfoLabel.text = "プレイヤーレベル # " + varMan.playerLv + "Lv"
																 + "  次のレベルまで # "
																 + varMan.playerExp + "/" + nextLevel
																 + "exp";
				}
			}
			else {
				if(varMan.playerLv >= config.levelCap) {
					playerInfoLabel.text = "Player Level: " + varMan.playerLv + " Maximum level reached";
				}
				else {
					playerInfoLabel.text = "Player Level: " + varMan.playerLv + "Lv"
																 + "  Until next level: "
																 + varMan.playerExp + "/" + nextLevel
																 + "exp";
				}
			}

			playerNameLabel.text = varMan.playerName + "  " + varMan.machineName;

			// サーバー疎通
			if(!config.kiiOffLine && !config.adminMode) {
				bool serverMaintenance = varMan.checkServerMaintenance();

				if(!serverMaintenance) {
					// ここでタイトル画面へ戻す
					Application.LoadLevel(0);
				}
			}
		}

		// アラートのチェックの間引き
		alertTimer += Time.deltaTime;
		if(alertTimer >= 1.0f) {

			if(config.gameLang == 0) {
				alertCheck();
				mydtMoney.text = varMan.playerMoney + "bm";
				mydtTicket.text = varMan.numOfTicket + "枚";

				// DateTime ticks are 100 nanoseconds each, so dividing by 600,000,000 gives whole
				// minutes, and bstPlanDate must be a minute count in the same unit. long.Parse
				// throws if it is not a plain integer.
				long resultTicks	= System.DateTime.Now.Ticks / 600000000L; // 分
				long bstDif			= long.Parse(varMan.bstPlanDate) - resultTicks;

				// Zero or less means the boost plan has run out; for example, a plan ending 30
				// minutes from now shows 30 minutes remaining.
				if(bstDif <= 0) {
					myDataBst.text 		= "なし";
				}
				else {
					myDataBst.text 		= "残り：" + bstDif + "分";
				}

				alertTimer = 0.0f;
			}
			else {
				alertCheck();
				mydtMoney.text = varMan.playerMoney + "bm";
				mydtTicket.text = varMan.numOfTicket + "coins remaining";
				
				long resultTicks	= System.DateTime.Now.Ticks / 600000000L; // 分
				long bstDif			= long.Parse(varMan.bstPlanDate) - resultTicks;
				
				if(bstDif <= 0) {
					myDataBst.text 		= "none";
				}
				else {
					myDataBst.text 		= bstDif + "min. remaining";
				}
				
				alertTimer = 0.0f;
			}

		}

		// 終了画面
		if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKey(KeyCode.Escape)) {
			    endGameObj.SetActive(true);
			}
		}

		// This check runs every frame, so the recording button and its text follow whether
		// recording is supported at that moment.
		if(Everyplay.IsRecordingSupported()) {
			// 録画設定変更ボタンの表示
			epCurrentSettingBtn.isEnabled = true;

			if(config.gameLang == 0) {
				epCurrentSettings.text = "有効/無効 切り替え";
			}
			else {
				epCurrentSettings.text = "Switching Enabled/Diabled";
				
			}
		}
		else {
			// 録画設定を利用できない旨を表示
			epCurrentSettingBtn.isEnabled = false;

			if(config.gameLang == 0) {
				epCurrentSettings.text = "利用できません";
			}
			else {
				epCurrentSettings.text = "Not available";
				
			}
		}
	}

	// シーズンランキングの表示
	private void refreshSeazonRank() {
		// The season's bm goes into the money label; the rank label shows a "no records" note at
		// zero and is cleared otherwise.
		mydtMoney.text = varMan.seazonMoney + "bm";
		if(varMan.seazonMoney == 0) {
			if(config.gameLang == 0) {
				mydtRank.text = "記録なし";
			}
			else {
				mydtRank.text = "no records";
			}
		}else {
			mydtRank.text = string.Empty;
		}
	}

	// チェックロジック
	public void alertCheck() {
		// This only acts when no banner is showing, and it moves one queue slot per call. With a
		// code only in slot 2, the first call moves it to slot 1, the second to slot 0, and the
		// third shows it. Update calls this every second and when a banner closes.
		if(btlUImanage.messageNumber == 0) {
			if(varMan.alertStack[0] != 0) {
				btlUImanage.messageNumber = varMan.alertStack[0];
				varMan.alertStack[0] = 0;
			}
			else if(varMan.alertStack[1] != 0) {
				varMan.alertStack[0] = varMan.alertStack[1];
				varMan.alertStack[1] = 0;
			}
			else if(varMan.alertStack[2] != 0) {
				varMan.alertStack[1] = varMan.alertStack[2];
				varMan.alertStack[2] = 0;
			}
		}
	}

	// レベルアップロジック
	public void lvUpCheck() {
		// For example, with 40 experience at level 1 (threshold 34), the player reaches level 2
		// with 6 left over and a new threshold of 8 * 4 + 30 = 62. Code 5 overwrites whatever was
		// in queue slot 0.
		if(varMan.playerExp >= nextLevel && varMan.playerLv < config.levelCap) {
			varMan.playerLv++;
			varMan.playerExp	-= nextLevel;
			varMan.alertStack[0] = 5;

			nextLevel = ((varMan.playerLv * varMan.playerLv * varMan.playerLv) * levelingBaseVal) + 30;

			// Clearing runningOnce makes the next Update rebuild the header with the new level and
			// threshold.
			runningOnce = false;
		}
	}

	// ロッカー回り
	public void colorLock() {
		Debug.Log("LightOpen_" + varMan.openLight);
		// openLight must hold at least seven characters, or Substring throws. This method only
		// hides locks; it never shows one again.
		if(varMan.openLight.Substring(0, 1) == "1") {
			lightLock02.SetActive(false);
		}
		if(varMan.openLight.Substring(1, 1) == "1") {
			lightLock03.SetActive(false);
		}
		if(varMan.openLight.Substring(2, 1) == "1") {
			lightLock04.SetActive(false);
		}
		if(varMan.openLight.Substring(3, 1) == "1") {
			lightLock05.SetActive(false);
		}
		if(varMan.openLight.Substring(4, 1) == "1") {
			lightLock06.SetActive(false);
		}
		if(varMan.openLight.Substring(5, 1) == "1") {
			lightLock07.SetActive(false);
		}
		if(varMan.openLight.Substring(6, 1) == "1") {
			lightLock08.SetActive(false);
		}
	}

	// チュートリアルメイン
	public void btacRaceMain() {
		// Nothing happens once the first tutorial flag is anything other than "0".
		if(varMan.tutorialFlag[0] == "0") {
			showMessage.tmpSw	= true;
			showMessage.tmpNum	= 1;
		}
	}

	// バトルタンク、チュートリアル
	public void btacRace01() {
		// Scene loading waits until the current frame ends, so the playMode set after the load
		// call is already in place when scene 12 starts; the three tutorial handlers set modes 0,
		// 1 and 2.
		Application.LoadLevel(12);
		varMan.playMode = 0;
	}

	// チュートリアルフリー
	public void btacRace02() {
		Application.LoadLevel(12);
		varMan.playMode = 1;
	}

	// チュートリアルオフライン
	public void btacRace03() {
		Application.LoadLevel(12);
		varMan.playMode = 2;
	}

	// シングル、コース選択
	// コース01
	public void btacCourse01() {
		// A single-player course loads the race scene only in play modes 0 and 2; in any other
		// mode the handler just records the match type and map code.
		varMan.onlineMatchType	= 0;
		varMan.selectMapCode 	= "1";
		if(varMan.playMode == 0 || varMan.playMode == 2) {
			if(config.roomInfoOpen) {
				PhotonNetwork.Disconnect();
			}
			Application.LoadLevel(1);
		}
	}

	// コース02
	public void btacCourse02() {
		varMan.onlineMatchType	= 0;
		varMan.selectMapCode 	= "2";
		if(varMan.playMode == 0 || varMan.playMode == 2) {
			if(config.roomInfoOpen) {
				PhotonNetwork.Disconnect();
			}
			Application.LoadLevel(1);
		}
	}

	// コース03
	public void btacCourse03() {
		varMan.onlineMatchType	= 0;
		varMan.selectMapCode 	= "3";
		if(varMan.playMode == 0 || varMan.playMode == 2) {
			// Same as course 01 with map "3". Because the scene change waits for the frame to end,
			// the disconnect placed after the load call still runs before the new scene.
			Application.LoadLevel(1);
			if(config.roomInfoOpen) {
				PhotonNetwork.Disconnect();
			}
		}
	}

	// コース04
	public void btacCourse04() {
		varMan.onlineMatchType	= 0;
		varMan.selectMapCode 	= "4";
		if(varMan.playMode == 0 || varMan.playMode == 2) {
			Application.LoadLevel(1);
			if(config.roomInfoOpen) {
				PhotonNetwork.Disconnect();
			}
		}
	}

	// コース05
	public void btacCourse05() {
		varMan.onlineMatchType	= 0;
		varMan.selectMapCode 	= "5";
		if(varMan.playMode == 0 || varMan.playMode == 2) {
			Application.LoadLevel(1);
			if(config.roomInfoOpen) {
				PhotonNetwork.Disconnect();
			}
		}
	}

	// フレンド対戦、コース選択
	// コース01fr
	public void btacCourse01fr() {
		// Friend matches set match type 1 and always load the race scene, whatever the play mode.
		varMan.onlineMatchType = 1;
		varMan.selectMapCode = "1";
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}		
		Application.LoadLevel(1);
	}

	// コース02fr
	public void btacCourse02fr() {
		varMan.onlineMatchType = 1;
		// Random.Range with integer arguments never returns 100, so values 0–49 and 50–99 give an
		// even split between "2" and "20".
		if(Random.Range(0, 100) < 50) {
			varMan.selectMapCode = "2";
		}
		else {
			varMan.selectMapCode = "20";
		}
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		Application.LoadLevel(1);
	}

	// コース03fr
	public void btacCourse03fr() {
		varMan.onlineMatchType = 1;
		if(Random.Range(0, 100) < 50) {
			varMan.selectMapCode = "3";
		}
		else {
			varMan.selectMapCode = "30";
		}

		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		Application.LoadLevel(1);
	}

	// コース04fr
	public void btacCourse04fr() {
		varMan.onlineMatchType = 1;
		varMan.selectMapCode = "4";
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		Application.LoadLevel(1);
	}

	// コース05fr
	public void btacCourse05fr() {
		varMan.onlineMatchType = 1;
		if(Random.Range(0, 100) < 50) {
			varMan.selectMapCode = "5";
		}
		else {
			varMan.selectMapCode = "50";
		}
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		Application.LoadLevel(1);
	}

	// オンラインフレンド
	public void btacOnlineFriend() {
		// No map code is set here, so the race scene gets whatever selectMapCode was set last.
		varMan.onlineMatchType = 1;
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		Application.LoadLevel(1);
	}

	// プリセットルーム
	public void btacMyroom() {
		if(varMan.tutorialFlag[0] == "0") {

		}
	}

	// vs.CPUルーム
	public void btacRoom01() {
		// The CPU room is scene 5 and the player room is scene 8.
		Application.LoadLevel(5);	
	}

	// プレイヤールーム
	public void btacRoom02() {
		Application.LoadLevel(8);	
	}

	// ロッカールーム
	public void btacRoom03() {
		slideTween.from = new Vector3(-270f, 0.0f, 0.0f);
		// paintState リセット
		paintState = 0;
		// prtsColor needs at least seven characters; for example, "0102031" gives main "01", sub
		// "02", frame "03" and light "1".
		mainCol = varMan.prtsColor.Substring(0, 2);
		subCol = varMan.prtsColor.Substring(2, 2);
		frameCol = varMan.prtsColor.Substring(4, 2);

		lightCol = varMan.prtsColor.Substring(6, 1);

		shopManage.bstPlanBoughtCheck();

		if(config.gameLang == 0) {
			clkNumLabel.text = "残り：" + varMan.numOfTicket + "枚";
		}
		else {
			clkNumLabel.text = varMan.numOfTicket + " coins remaining";
		}

		// At one coin or fewer the unlock button is disabled, which matches the 2-coin cost
		// charged in paintUnlock.
		if(varMan.numOfTicket <= 1) {
		        clkUnlockBtn.isEnabled = false;
		}
		else {
		        clkUnlockBtn.isEnabled = true;
		}
	}

	public void btacRoom03return() {
		// paintState リセット
		paintState = 0;
		// cnvByte turns light code n into openLight index n - 2; light code "1" needs no unlock.
		int cnvByte = 0;

		// すでに解放しているライトを装着
		if(lightCol != "1") {
			cnvByte = int.Parse(lightCol) - 2;
			if(varMan.openLight.Substring(cnvByte, 1) == "0") {
				lightCol = "1";
			}
		}

		varMan.prtsColor = mainCol + subCol + frameCol + lightCol;

		// Machine numbers 1–5 copy the colors into slotColor[0] to slotColor[4]; any other number
		// leaves the slots alone. The build data is saved in either case.
		if(varMan.selectedMachineNum == 1) {
			varMan.slotColor[0] = varMan.prtsColor;
		}
		else if(varMan.selectedMachineNum == 2) {
			varMan.slotColor[1] = varMan.prtsColor;
		}
		else if(varMan.selectedMachineNum == 3) {
			varMan.slotColor[2] = varMan.prtsColor;
		}
		else if(varMan.selectedMachineNum == 4) {
			varMan.slotColor[3] = varMan.prtsColor;			
		}
		else if(varMan.selectedMachineNum == 5) {
			varMan.slotColor[4] = varMan.prtsColor;
		}

		varMan.saveBuildData();
		Debug.Log("color_" + varMan.prtsColor);
	}

	// 自主練
	public void btacRoom04() {
		if(config.roomInfoOpen) {
			PhotonNetwork.Disconnect();
		}
		// Practice uses play mode 99 on map "1", after disconnecting from Photon if room info was
		// on.
		varMan.playMode = 99;
		varMan.selectMapCode = "1";
		Application.LoadLevel(1);
	}

	// 設定
	public void btacRoom05() {
		slideTween.from = new Vector3(-272f, 0.0f, 0.0f);
	}

	// 設定⇐＝ポーズボタン
	public void btacRoom05ret() {
		slideTween.from = new Vector3(-202f, 0.0f, 0.0f);
	}

	// マイデータ
	public void showMyData() {
		float myOnlineRankStay;
		// onlineRankCheck returns 0 on a connection error. Values of 90000 or more carry a
		// deviation score plus 90000; any other value is a plain rank.
		myOnlineRankStay = varMan.onlineRankCheck(varMan.seazonMoney, false);

		mydtTotalMoney.text = varMan.seazonMoney + "bm";
		if(myOnlineRankStay == 0) {
			if(config.gameLang == 0) {
				mydtRank.text = "通信エラー";
			}
			else {
				mydtRank.text = "connection error";
			}
		}
		else if(myOnlineRankStay >= 90000) {
			// For example, 90052.34 becomes 52.34, then Round(523.4) gives 523, which is shown as
			// 52.3.
			myOnlineRankStay -= 90000;
			myOnlineRankStay = Mathf.Round(myOnlineRankStay * 10.0f);
			if(config.gameLang == 0) {
				mydtRank.text = myOnlineRankStay * 0.1f + "(偏差値)";
			}
			else {
				mydtRank.text = myOnlineRankStay * 0.1f + "(deviation)";
				
			}
		}
		else {
			if(config.gameLang == 0) {
				mydtRank.text = myOnlineRankStay + "位";
			}
			else {
				mydtRank.text = myOnlineRankStay + "th";
			}
			// Only the plain-rank case updates myOnlineRanking, rounded to an int; the error and
			// deviation cases leave it unchanged.
			varMan.myOnlineRanking = Mathf.RoundToInt(myOnlineRankStay);
		}
	}
	
	// 用語辞典
	public void loadDictionary() {
		Application.LoadLevel(10);		
	}

	// よくあるごコンフィグ
	public void btacConfig() {
		// In English only voice values 0 and 1 have labels; control shows "Virtual Gamepad" when
		// chgPlat is 1 and "Gamepad" for any other value.
		slideTween.from = new Vector3(-70f, 0.0f, 0.0f);
		if(config.gameLang == 0) {
			if(config.supportVoice == 0) {
				configVoice.text = "ボイスなし";
			}
			else if(config.supportVoice == 1) {
				configVoice.text = "女性１";	
			}
			else if(config.supportVoice == 2) {
				configVoice.text = "男性１";	
			}
			else if(config.supportVoice == 3) {
				configVoice.text = "女性２";	
			}
			else if(config.supportVoice == 4) {
				configVoice.text = "男性２";	
			}
			else if(config.supportVoice == 5) {
				configVoice.text = "女性３";	
			}
		}else {
			if(config.supportVoice == 0) {
				configVoice.text = "Disable";
			}
			else if(config.supportVoice == 1) {
				configVoice.text = "Enable";	
			}
		}

		if(config.gameLang == 0) {
			// グラはオプション連動
			if(config.graphicQuality == 0) {
				configGraphic.text = "超低負荷設定";
			}
			else if(config.graphicQuality == 1) {
				configGraphic.text = "妥協(低負荷)";	
			}
			else if(config.graphicQuality == 2) {
				configGraphic.text = "普通(中負荷)";	
			}
			else if(config.graphicQuality == 3) {
				configGraphic.text = "美(高負荷)";	
			}
			else if(config.graphicQuality == 4) {
				configGraphic.text = "詳細設定";	
			}
		}else {
			// グラはオプション連動
			if(config.graphicQuality == 0) {
				configGraphic.text = "Extra simple";
			}
			else if(config.graphicQuality == 1) {
				configGraphic.text = "Simple";	
			}
			else if(config.graphicQuality == 2) {
				configGraphic.text = "Normal";	
			}
			else if(config.graphicQuality == 3) {
				configGraphic.text = "Beautiful";	
			}
			else if(config.graphicQuality == 4) {
				configGraphic.text = "Custom";	
			}
		}

		if(config.gameLang == 0) {
			if(config.chgPlat == 1) {
				configControl.text = "仮想パッド";
			}else {
				configControl.text = "ゲームパッド";
			}
		}else {
			if(config.chgPlat == 1) {
				configControl.text = "Virtual Gamepad";
			}else {
				configControl.text = "Gamepad";
			}
		}
	}

	// ポージング（小）
	public void btacPSmall() {
		// The posing and close handlers only change where slideTween starts, using the same
		// offsets as the room handlers.
		slideTween.from = new Vector3(-2f, 0.0f, 0.0f);
	}

	// ポージング（大）
	public void btacPLarge() {
		slideTween.from = new Vector3(-202f, 0.0f, 0.0f);
	}

	// ポージング電源ボタンヴァージョン
	public void btacPELarge() {
		slideTween.from = new Vector3(-272f, 0.0f, 0.0f);
	}

	// ポージング閉じる
	public void btacPClose() {
		slideTween.from = new Vector3(-70f, 0.0f, 0.0f);
	}

	// ボタンオプション
	// 左
	public void configVoiceLeft() {
		// Voice stops at 0. The setting is saved under "cfg" as three digits in the order voice,
		// graphics, control; for example, voice 2, graphics 3 and a virtual pad give "231".
		// configLoad reads them back by position, so each must stay one digit.
		if(config.supportVoice != 0) {
			config.supportVoice--;
			if(config.gameLang == 0) {
				if(config.supportVoice == 0) {
					configVoice.text = "ボイスなし";
				}
				else if(config.supportVoice == 1) {
					configVoice.text = "女性１";	
				}
				else if(config.supportVoice == 2) {
					configVoice.text = "男性１";	
				}
				else if(config.supportVoice == 3) {
					configVoice.text = "女性２";	
				}
				else if(config.supportVoice == 4) {
					configVoice.text = "男性２";	
				}
			}else {
				if(config.supportVoice == 0) {
					configVoice.text = "Disable";
				}
				else if(config.supportVoice == 1) {
					configVoice.text = "Enable";	
				}
			}
			PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());
		}
	}

	// 右
	public void configVoiceRight() {
		// The top voice value is 5 for Japanese and 1 for English.
		int maxVoiceOptionReader = 5;

		if(config.gameLang != 0) {
			maxVoiceOptionReader = 1;
		}

		if(config.supportVoice != maxVoiceOptionReader) {
			config.supportVoice++;
			if(config.gameLang == 0) {
				if(config.supportVoice == 1) {
					configVoice.text = "女性１";	
				}
				else if(config.supportVoice == 2) {
					configVoice.text = "男性１";	
				}
				else if(config.supportVoice == 3) {
					configVoice.text = "女性２";	
				}
				else if(config.supportVoice == 4) {
					configVoice.text = "男性２";	
				}
				else if(config.supportVoice == 5) {
					configVoice.text = "女性３";	
				}
			}else {
				if(config.supportVoice == 0) {
					configVoice.text = "Disable";
				}
				else if(config.supportVoice == 1) {
					configVoice.text = "Enable";	
				}
			}
			PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());
		}
	}

	// 左
	public void configGraLeft() {
		// Each quality level applies a fixed preset. Only level 3 removes the frame cap by setting
		// targetFrameRate to -1, the platform default; every other level caps it at 45.
		if(config.graphicQuality != 0) {
			config.graphicQuality--;
			if(config.graphicQuality == 0) {
				if(config.gameLang == 0) {
					configGraphic.text = "超低負荷設定";
				}else {
					configGraphic.text = "Extra simple";
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 1) {
				if(config.gameLang == 0) {
					configGraphic.text = "妥協(低負荷)";	
				}else {
					configGraphic.text = "Simple";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 2) {
				if(config.gameLang == 0) {
					configGraphic.text = "普通(中負荷)";	
				}else {
					configGraphic.text = "Normal";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 3) {
				if(config.gameLang == 0) {
					configGraphic.text = "美(高負荷)";
				}
				else {
					configGraphic.text = "Beautiful";	
				}
				config.breakEffect			= true;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= true;
				config.frameRateLimiter		= false;
				Application.targetFrameRate = -1;
			}
			else if(config.graphicQuality == 4) {
				if(config.gameLang == 0) {
					configGraphic.text = "詳細設定";	
				}else {
					configGraphic.text = "Custom";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());
		}
	}

	// 右
	public void configGraRight() {
		// 詳細設定当時はdeactive
		if(config.graphicQuality != 4) {
			config.graphicQuality++;
			if(config.graphicQuality == 0) {
				if(config.gameLang == 0) {
					configGraphic.text = "超低負荷設定";
				}else {
					configGraphic.text = "Extra simple";
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 1) {
				if(config.gameLang == 0) {
					configGraphic.text = "妥協(低負荷)";	
				}else {
					configGraphic.text = "Simple";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 2) {
				if(config.gameLang == 0) {
					configGraphic.text = "普通(中負荷)";	
				}else {
					configGraphic.text = "Normal";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(config.graphicQuality == 3) {
				if(config.gameLang == 0) {
					configGraphic.text = "美(高負荷)";
				}
				else {
					configGraphic.text = "Beautiful";	
				}
				config.breakEffect			= true;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= true;
				config.frameRateLimiter		= false;
				Application.targetFrameRate = -1;
			}
			else if(config.graphicQuality == 4) {
				if(config.gameLang == 0) {
					configGraphic.text = "詳細設定";	
				}else {
					configGraphic.text = "Custom";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;

				configTween.PlayReverse();
				graConfigTween.PlayForward();
			}
			PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());
		}
	}

	// 左
	public void configContLeft() {
		// This always switches to the virtual pad and saves, even when it was already selected.
		config.chgPlat				= 1;
		if(config.gameLang == 0) {
		    configControl.text = "仮想パッド";
		}else {
		    configControl.text = "Virtual Gamepad";
		}
		PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());
	}

	// 右
	public void configContRight() {
		// Only a change from the virtual pad to the gamepad saves the setting and opens the key
		// assignment window with assignState set to 0.
		if(config.chgPlat == 1) {
			config.chgPlat 	= 0;
			if(config.gameLang == 0) {
			    configControl.text = "ゲームパッド";
			}
			else {
			    configControl.text = "Gamepad";	
			}
			PlayerPrefs.SetString("cfg",config.supportVoice.ToString() + config.graphicQuality.ToString() + config.chgPlat.ToString());

			// キー設定をアクティブにし、保存されたキー情報を読み込む
			keyAsgnWindow.SetActive(true);
			keyConfig.assignState = 0;
		}
	}

	// 左
	public void configAssistLeft() {
		// Assist level stays within 0–2 and is saved under "cfg2" even when it is already at the
		// limit and nothing changed.
		if(config.assistLevel != 0) {
			config.assistLevel--;
			if(config.gameLang == 0) {
				if(config.assistLevel == 0) {
					configAssist.text = "低";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "中";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "高";	
				}
			}else {
				if(config.assistLevel == 0) {
					configAssist.text = "Low";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "Middle";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "High";	
				}
			}
		}
		PlayerPrefs.SetString("cfg2",config.assistLevel.ToString());
	}

	// 右
	public void configAssistRight() {
		if(config.assistLevel != 2) {
			config.assistLevel++;
			if(config.gameLang == 0) {
				if(config.assistLevel == 0) {
					configAssist.text = "低";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "中";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "高";	
				}
			}else {
				if(config.assistLevel == 0) {
					configAssist.text = "Low";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "Middle";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "High";	
				}				
			}
		}
		PlayerPrefs.SetString("cfg2",config.assistLevel.ToString());
	}

	// 左
	public void graConfig01left() {
		// Effect quality stays within 0–3. The detail panel handlers only change config; nothing
		// is saved until graConfigDecided runs.
		if(config.effectQuality >= 1) {
			config.effectQuality--;
			if(config.gameLang == 0) {
				if(config.effectQuality == 0) {
					graConfig01.text = "低";
				}
				else if(config.effectQuality == 1) {
					graConfig01.text = "中";	
				}
				else if(config.effectQuality == 2) {
					graConfig01.text = "高";	
				}
				else if(config.effectQuality == 3) {
					graConfig01.text = "最高";	
				}
			}else {
				if(config.effectQuality == 0) {
					graConfig01.text = "Low";
				}
				else if(config.effectQuality == 1) {
					graConfig01.text = "Middle";	
				}
				else if(config.effectQuality == 2) {
					graConfig01.text = "High";	
				}
				else if(config.effectQuality == 3) {
					graConfig01.text = "Very high";	
				}
			}
		}
	}

	// 右
	public void graConfig01right() {
		if(config.effectQuality < 3) {
			config.effectQuality++;
			if(config.gameLang == 0) {
				if(config.effectQuality == 0) {
					graConfig01.text = "低";
				}
				else if(config.effectQuality == 1) {
					graConfig01.text = "中";	
				}
				else if(config.effectQuality == 2) {
					graConfig01.text = "高";	
				}
				else if(config.effectQuality == 3) {
					graConfig01.text = "最高";	
				}
			}else {
				if(config.effectQuality == 0) {
					graConfig01.text = "Low";
				}
				else if(config.effectQuality == 1) {
					graConfig01.text = "Middle";	
				}
				else if(config.effectQuality == 2) {
					graConfig01.text = "High";	
				}
				else if(config.effectQuality == 3) {
					graConfig01.text = "Very high";	
				}
			}
		}
	}

	// 左
	public void graConfig02left() {
		config.breakEffect = false;
		if(config.gameLang == 0) {
			graConfig02.text = "なし";
		}
		else {
			graConfig02.text = "Disable";	
		}
	}

	// 右
	public void graConfig02right() {
		config.breakEffect = true;
		if(config.gameLang == 0) {
			graConfig02.text = "あり";
		}
		else {
			graConfig02.text = "Enable";	
		}
	}

	// 左
	public void graConfig03left() {
		config.simpleRacingColor = false;
		if(config.gameLang == 0) {
			graConfig03.text = "なし";
		}
		else {
			graConfig03.text = "Disable";	
		}
	}

	// 右
	public void graConfig03right() {
		config.simpleRacingColor = true;
		if(config.gameLang == 0) {
			graConfig03.text = "あり";
		}
		else {
			graConfig03.text = "Enable";	
		}
	}

	// 左
	public void graConfig04left() {
		// Unlike the other detail toggles, the frame-rate limiter takes effect immediately: -1
		// removes the cap and the "on" handler sets 45.
		config.frameRateLimiter = false;
		Application.targetFrameRate = -1;
		if(config.gameLang == 0) {
			graConfig04.text = "なし";
		}
		else {
			graConfig04.text = "Disable";	
		}
	}

	// 右
	public void graConfig04right() {
		config.frameRateLimiter = true;
		Application.targetFrameRate = 45;
		if(config.gameLang == 0) {
			graConfig04.text = "あり";
		}
		else {
			graConfig04.text = "Enable";
		}
	}

	// 左
	public void graConfig05left() {
		config.lightnessEffect = false;
		if(config.gameLang == 0) {
			graConfig05.text = "なし";
		}
		else {
			graConfig05.text = "Disable";	
		}
	}

	// 右
	public void graConfig05right() {
		config.lightnessEffect = true;
		if(config.gameLang == 0) {
			graConfig05.text = "あり";
		}
		else {
			graConfig05.text = "Enable";	
		}
	}

	// 詳細設定結果
	public void graConfigDecided() {
		// 爆発エフェクト有無
		string breakEffectR = "0";
		// The value is saved as five characters: the effect-quality digit, then 0/1 flags for
		// break effect, simple racing color, frame-rate limiter and lightness effect. For example,
		// quality 2 with only the limiter on gives "20010", the order configLoad expects.
		if(config.breakEffect) {
			breakEffectR = "1";
		}

		// レーサーカラー
		string simpleRacingColorR = "0";
		if(config.simpleRacingColor) {
			simpleRacingColorR = "1";
		}
		
		// 互換モード
		string frameRateLimiterR = "0";
		if(config.frameRateLimiter) {
			frameRateLimiterR = "1";
		}

		// ライトニングワイプ
		string lightnessEffectR = "0";
		if(config.lightnessEffect) {
			lightnessEffectR = "1";
		}

		// 数字化
		PlayerPrefs.SetString("cfgGra",config.effectQuality.ToString() + breakEffectR
									 + simpleRacingColorR + frameRateLimiterR + lightnessEffectR);
	}

	// 塗装メイン
	public void paintMain() {
		// The four paint tabs set paintState to 0–3, choose between the basic and light color
		// panels, and move the highlight to y values -25, -85, -146 and -205.
		paintState = 0;
		basicColObject.SetActive(true);
		lightColObject.SetActive(false);
		colMenuHighlight.localPosition = new Vector3(-147f, -25f, 0f);
	}
	
	// 塗装サブ
	public void paintSub() {
		paintState = 1;
		basicColObject.SetActive(true);
		lightColObject.SetActive(false);
		colMenuHighlight.localPosition = new Vector3(-147f, -85f, 0f);
	}
	
	// 塗装フレーム
	public void paintFrame() {
		paintState = 2;
		basicColObject.SetActive(true);
		lightColObject.SetActive(false);
		colMenuHighlight.localPosition = new Vector3(-147f, -146f, 0f);
	}
	
	// 塗装ライト
	public void paintLight() {
		// colorLock runs first so the lock icons match openLight before the light panel is shown.
		colorLock();
		//  塗装 ライト制開放
		paintState = 3;
		basicColObject.SetActive(false);
		lightColObject.SetActive(true);
		colMenuHighlight.localPosition = new Vector3(-147f, -205f, 0f);
	}

	// ライト解放
	public void paintUnlock() {
		// ライトのカラーが変化しているかどうか
		if(lightCol != "1") {
			// ライトのナンバーパーズ
			int cnvByte = int.Parse(lightCol) - 2;

			// ライトのカラーが開放されているかどうか		
			if(varMan.openLight.Substring(cnvByte, 1) == "0") {
				// ライトのパーズ →　0→1
				if(cnvByte == 0) {
					// Each branch rebuilds an eight-character openLight with the chosen index set
					// to "1". For example, "00000000" with light "5" (index 3) becomes "000" + "1"
					// + "0000" = "00010000".
					varMan.openLight = "1" + varMan.openLight.Substring(1, 7);
				}
				else if(cnvByte == 1) {
					varMan.openLight = varMan.openLight.Substring(0, 1) + "1" + varMan.openLight.Substring(2, 6);
				}
				else if(cnvByte == 2) {
					varMan.openLight = varMan.openLight.Substring(0, 2) + "1" + varMan.openLight.Substring(3, 5);
				}
				else if(cnvByte == 3) {
					varMan.openLight = varMan.openLight.Substring(0, 3) + "1" + varMan.openLight.Substring(4, 4);
				}
				else if(cnvByte == 4) {
					varMan.openLight = varMan.openLight.Substring(0, 4) + "1" + varMan.openLight.Substring(5, 3);
				}
				else if(cnvByte == 5) {
					varMan.openLight = varMan.openLight.Substring(0, 5) + "1" + varMan.openLight.Substring(6, 2);
				}
				else if(cnvByte == 6) {
					varMan.openLight = varMan.openLight.Substring(0, 6) + "1" + varMan.openLight.Substring(7, 1);
				}

				// The coin count drops by 2 without a check here; the button state below uses the
				// same one-or-fewer rule as btacRoom03.
				varMan.numOfTicket		-= 2;	// チケット2枚

				if(varMan.numOfTicket <= 1) {
				        clkUnlockBtn.isEnabled = false;
				}
				else {
				        clkUnlockBtn.isEnabled = true;
				}

				// The save result is not checked; colorLock then hides the lock that was just
				// opened.
				bool basicSaveFlag = varMan.saveBasicData();				// スロット登録
				colorLock();	// ロック解除
			}
		}
	}

	// 塗装解除ボタン
	public void paintUnlockWinOpen() {
		if(config.gameLang == 0) {
			clkNumLabel.text = "残り：" + varMan.numOfTicket + "枚";
		}
		else {
			clkNumLabel.text = varMan.numOfTicket + " coins remaining";	
		}
		// The tween plays forward when the selected light is still locked and in reverse when it
		// is already open.
		int cnvByte = int.Parse(lightCol) - 2;

		// アクティブ切り替え
		if(varMan.openLight.Substring(cnvByte, 1) == "0") {
			clkTween.PlayForward();
		}
		else {
			clkTween.PlayReverse();
		}
	}

	// ウインドウを選択した時の音
	public void playSelectSE() {
		// Sound 1 is used for selecting and sound 2 for cancelling.
		SoundManager.Instance.PlaySE(1);
	}

	public void playCancelSE() {
		SoundManager.Instance.PlaySE(2);
	}

    private void OnGUI()
    {
        // When room info is on, this lists the Photon room count and, for each room, its name,
        // players out of maximum, and its "map" custom property.
        if(config.roomInfoOpen) {
	        GUILayout.Label("ただいまのルーム数：" + PhotonNetwork.countOfRooms);
	        foreach (RoomInfo game in PhotonNetwork.GetRoomList())
	        {
	            GUILayout.Label(game.name + " " + game.playerCount + "/" + game.maxPlayers + " map:" + game.customProperties["map"].ToString());
	        }
        }
    }
	// 招待コード入力
	public void enterCode() {
		// The result of registCampainCode becomes a banner code: 0→7 (connection error), 1→12
		// (already used), 2→9 (friend registered), 3→11 (invalid), 4→13 (received), 5→4. Any other
		// result queues nothing, and each code overwrites queue slot 0.
		SoundManager.Instance.PlaySE(0);
		int retCode = varMan.registCampainCode(cdInputCode.text, false);
		if(retCode == 0) {
			varMan.alertStack[0] = 7;
			varMan.alertStack[0] = 7;
		}
		else if (retCode == 1) {
			varMan.alertStack[0] = 12;
		}
		else if (retCode == 2) {
			varMan.alertStack[0] = 9;			
		}
		else if (retCode == 3) {
			varMan.alertStack[0] = 11;
		}
		else if (retCode == 4) {
			varMan.alertStack[0] = 13;
		}
		else if (retCode == 5) {
			varMan.alertStack[0] = 4;	
		}
	}

	// アップデート＆終了コマンド
	public void showUpdate() {
		// "lastUp" stores the game version as an int. A newer version, or no stored value, opens
		// the update window and records the version; otherwise, when online, the login bonus check
		// runs at once. int.Parse throws if gameVer is not an integer string.
		if(PlayerPrefs.HasKey("lastUp")) {
			if(PlayerPrefs.GetInt("lastUp") < int.Parse(config.gameVer)) {
				updataObj.SetActive(true);
				PlayerPrefs.SetInt("lastUp", int.Parse(config.gameVer));
			}
			else {
				if(!config.kiiOffLine) {
					showLoginBonus();
				}
			}
		}else {
			updataObj.SetActive(true);
			PlayerPrefs.SetInt("lastUp", int.Parse(config.gameVer));
		}
	}

	// アプリ終了
	public void EndGameDec() {
		// Application.Quit has no effect in the Unity editor.
		Application.Quit();
	}

	// 終了キャンセル
	public void EndGameCancel() {
		endGameObj.SetActive(false);
	}

	// アップデートのOK
	public void hideUpdate() {
		updataObj.SetActive(false);
		// Closing the update window moves on to the login bonus check, so the bonus follows the
		// version notice.
		showLoginBonus();
	}

	// ログインボーナス（初日＋3000）
	private void showLoginBonus() {
		Debug.Log("#serverDate_" + varMan.bonusDataServer);
				
		// A bonusData of "0" means first run: pay 3000 and store the server stamp, or local time
		// as yyyyMMddHHmm if the server value is still "0".
		if(varMan.bonusData == "0") {
			loginBonusObj.SetActive(true);
			varMan.playerMoney += 3000;
			varMan.bonusData = varMan.bonusDataServer;
					
			if(varMan.bonusData == "0") {
				varMan.bonusData = System.DateTime.Now.ToString("yyyyMMddHHmm");
			}
			bool basicSaveFlag = varMan.saveBasicData();
		}else {
			// On later runs the 3000 bonus is paid only when curePolutionFunc has flagged a date
			// change. The flag is cleared at once, so repeat calls from showUpdate or hideUpdate
			// pay nothing more.
			if(loginBonusSw) {
				loginBonusSw = false;
				loginBonusObj.SetActive(true);
				varMan.playerMoney += 3000;
				bool basicSaveFlag = varMan.saveBasicData();
			}
		}
	}

	// 汚染度の浄化処理
	private void curePolutionFunc() {
		Debug.Log("#浄化処理svr# " + varMan.bonusDataServer);

		// Both stamps must be at least twelve characters in yyyyMMddHHmm form; a first-run "0" on
		// either side skips the whole step.
		if(varMan.bonusDataServer != "0" && varMan.bonusData != "0") {
			int polutionPast = 0;
	        Debug.Log("#浄化処理lcl# " + varMan.bonusData);				

			System.DateTime cDay;	// 初回(全て0)は日付なし
			// If the stored date fails to parse, TryParseExact leaves cDay as DateTime.MinValue,
			// which never matches the server date, so contamination drops to 0.
			System.DateTime.TryParseExact(varMan.bonusData.Substring(0, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out cDay);
			System.DateTime cDayS = System.DateTime.ParseExact(varMan.bonusDataServer.Substring(0, 8), "yyyyMMdd", null);

			int cHour = int.Parse(varMan.bonusData.Substring(8, 2));
			int cHourS = int.Parse(varMan.bonusDataServer.Substring(8, 2));

			int cMin = int.Parse(varMan.bonusData.Substring(10, 2));
			int cMinS = int.Parse(varMan.bonusDataServer.Substring(10, 2));

			Debug.Log("#浄化処理bfr# " + varMan.polutionLv);				

			// 一日以内の時、経過時間分浄化する
			if(cDay == cDayS) {
				polutionPast += ((cHourS - cHour) * 60);
				polutionPast += (cMinS - cMin);
				varMan.polutionLv -= (polutionPast / 4);
				
				if(varMan.polutionLv < 0) {
					varMan.polutionLv = 0;
				}
			}
			// 一日以上の時、浄化度は0%
			else if(cDay != cDayS) {
				// On the next calendar day, 1440 minutes are added to the clock difference. For
				// example, 23:00 to 01:00 gives 1440 − 1320 + 0 = 120 minutes, or 30 points; a gap
				// of two days or more clears contamination entirely.
				if(cDay.AddDays(1) == cDayS) {
					polutionPast = 1440;	// 一日
					polutionPast += ((cHourS - cHour) * 60);
					polutionPast += (cMinS - cMin);
					varMan.polutionLv -= (polutionPast / 4);

					if(varMan.polutionLv < 0) {
						varMan.polutionLv = 0;
					}
				}
				else {
					varMan.polutionLv = 0;
				}

				// ログインボーナスの獲得
				loginBonusSw = true;
			}

			Debug.Log("#浄化処理afr# " + varMan.polutionLv);				

			// Storing the server stamp makes the next run measure elapsed time from this visit.
			varMan.bonusData = varMan.bonusDataServer;

			if(config.gameLang == 0) {
				bossBtlLabel.text = "汚染度 " + varMan.polutionLv + "%";
			}
			else {
				bossBtlLabel.text = "Contamination Lv " + varMan.polutionLv + "%";
			}

			polutionBar.width = Mathf.RoundToInt((float)varMan.polutionLv / 100.0f * 270.0f);
		}
	}

	public void polutionAlertClose() {
		SoundManager.Instance.PlaySE(1);	
		polutionAlert.SetActive(false);
	}

	// Ba-Coinを消費
	public void polutionAlertUseCoin() {
		// Resetting contamination costs 2 Ba-Coin; with fewer coins only the select sound plays
		// and the warning stays open.
		if(varMan.numOfTicket >= 2) {
			varMan.numOfTicket -= 2;
			varMan.polutionLv = 0;

			if(config.gameLang == 0) {
				bossBtlLabel.text = "汚染度 " + varMan.polutionLv + "%";
			}
			else {
				bossBtlLabel.text = "Contamination Lv " + varMan.polutionLv + "%";
			}

			polutionBar.width = Mathf.RoundToInt((float)varMan.polutionLv / 100.0f * 270.0f);
			polutionAlert.SetActive(false);
		}
		SoundManager.Instance.PlaySE(1);
	}

	// シーズン再開時
	public void seazonResetClose() {
		SoundManager.Instance.PlaySE(1);	
		seazonResetAlert.SetActive(false);
	}

	// 破損箇所チェック
	private void breakAlertChk() {
		// Each broken part adds 10000 bm and 2 Ba-Coin to the repair price; for example, body and
		// leg together cost 20000 bm or 4 Ba-Coin.
		if(varMan.chkBrkBody || varMan.chkBrkLeg || varMan.chkBrkBack ||
		   varMan.chkBrkLarm || varMan.chkBrkRarm || varMan.chkBrkAssist) {

			int countUpVal = 0;
			string chkText = string.Empty;

			if(varMan.chkBrkBody) {
				countUpVal++;
				chkText += "[Body]";
			}
			if(varMan.chkBrkLeg) {
				countUpVal++;
				chkText += "[Leg]";
			}
			if(varMan.chkBrkBack) {
				countUpVal++;
				chkText += "[Back]";
			}
			if(varMan.chkBrkLarm) {
				countUpVal++;
				chkText += "[Larm]";
			}
			if(varMan.chkBrkRarm) {
				countUpVal++;
				chkText += "[Rarm]";
			}
			if(varMan.chkBrkAssist) {
				countUpVal++;
				chkText += "[Assist]";
			}

			breakAlertUsingBM = countUpVal * 10000;
			breakAlertUsingBC = countUpVal * 2;

			if(config.gameLang == 0) {
				breakAlertText.text =	"以下のパーツが破損しました\n" +
										chkText + "\n" +
										breakAlertUsingBM + "bm または " + breakAlertUsingBC + "BaCoinで修理しますか？\n" +
										"所持bm : " + varMan.playerMoney + "  所持BaCoin : " + varMan.numOfTicket;
			}
			else {
				breakAlertText.text =	"These parts are damaged.\n" +
										chkText + "\n" +
										"Repairs will cost " + breakAlertUsingBM + "bm or " + breakAlertUsingBC + "BaCoins\n" +
										"Current bm : " + varMan.playerMoney + "  Current BaCoin : " + varMan.numOfTicket;
			}

			breakAlert.SetActive(true);

			// 一回表示したら終わり
			varMan.chkBrkBody = false;
			varMan.chkBrkLeg = false;
			varMan.chkBrkBack = false;
			varMan.chkBrkLarm = false;
			varMan.chkBrkRarm = false;
			varMan.chkBrkAssist = false;
		}
	}

	public void breakAlertClose() {
		SoundManager.Instance.PlaySE(1);
		breakAlert.SetActive(false);
	}

	public void breakAlertBM() {
		// The repair call is tried twice, and money is taken only after a repair succeeds. A
		// failure puts code 7 in queue slot 1, which alertCheck moves forward and shows on a later
		// call.
		if(breakAlertUsingBM <= varMan.playerMoney) {
			SoundManager.Instance.PlaySE(1);

			// 修理開始
			bool checkOnline = varMan.partsBreakpointRepair();
			if(!checkOnline) {
				// 再試行
				checkOnline = varMan.partsBreakpointRepair();
			}
			
			if(checkOnline) {
				varMan.playerMoney -= breakAlertUsingBM;
				bool basicSaveFlag = varMan.saveBasicData();
				if(!basicSaveFlag) {
					// 再試行
					basicSaveFlag = varMan.saveBasicData();
				}
				breakAlert.SetActive(false);
			}
			else {
				varMan.alertStack[1] = 7;
			}
		}
		else {
			SoundManager.Instance.PlaySE(2);
		}
	}

	public void breakAlertBC() {
		// Same as breakAlertBM, but the price is checked against and charged in Ba-Coin.
		if(breakAlertUsingBC <= varMan.numOfTicket) {
			SoundManager.Instance.PlaySE(1);

			// 修理開始
			bool checkOnline = varMan.partsBreakpointRepair();
			if(!checkOnline) {
				// 再試行
				checkOnline = varMan.partsBreakpointRepair();
			}
			
			if(checkOnline) {
				varMan.numOfTicket -= breakAlertUsingBC;
				bool basicSaveFlag = varMan.saveBasicData();
				if(!basicSaveFlag) {
					// 再試行
					basicSaveFlag = varMan.saveBasicData();
				}
				breakAlert.SetActive(false);
			}
			else {
				varMan.alertStack[1] = 7;
			}
		}
		else {
			SoundManager.Instance.PlaySE(2);
		}
	}

	// ログインボーナス閉じる
	public void hideLoginBonus() {
		loginBonusObj.SetActive(false);
	}

	// コンフィグ読み込み
	private void configLoad() {
		// "cfg" must hold at least three characters, or Substring throws; digits outside the known
		// values leave that setting as it was.
		if(PlayerPrefs.HasKey("cfg")) {
			var cfgStrA = PlayerPrefs.GetString("cfg").Substring(0, 1);
			var cfgStrB = PlayerPrefs.GetString("cfg").Substring(1, 1);
			var cfgStrC = PlayerPrefs.GetString("cfg").Substring(2, 1);
			
			if(cfgStrA == "0") {
				config.supportVoice = 0;
				configVoice.text = "ボイスなし";
			}
			else if(cfgStrA == "1") {
				config.supportVoice = 1;
				configVoice.text = "女性１";	
			}
			else if(cfgStrA == "2") {
				config.supportVoice = 2;
				configVoice.text = "男性１";	
			}
			else if(cfgStrA == "3") {
				config.supportVoice = 3;
				configVoice.text = "女性２";	
			}
			else if(cfgStrA == "4") {
				config.supportVoice = 4;
				configVoice.text = "男性２";
			}
			else if(cfgStrA == "5") {
				config.supportVoice = 5;
				configVoice.text = "女性３";
			}
				
			if(cfgStrB == "0") {
				config.graphicQuality = 0;
				if(config.gameLang == 0) {
					configGraphic.text = "超低負荷設定";
				}
				else {
					configGraphic.text = "Extra simple";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(cfgStrB == "1") {
				config.graphicQuality = 1;
				if(config.gameLang == 0) {
					configGraphic.text = "妥協(低負荷)";	
				}
				else {
					configGraphic.text = "Simple";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 0;
				config.simpleRacingColor	= true;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(cfgStrB == "2") {
				config.graphicQuality = 2;	
				if(config.gameLang == 0) {
					configGraphic.text = "普通(中負荷)";
				}
				else {
					configGraphic.text = "Normal";	
				}
				config.breakEffect			= false;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= false;
				config.frameRateLimiter		= true;
				Application.targetFrameRate = 45;
			}
			else if(cfgStrB == "3") {
				config.graphicQuality = 3;
				if(config.gameLang == 0) {
					configGraphic.text = "美(高負荷)";
				}
				else {
					configGraphic.text = "Beautiful";	
				}
				config.breakEffect			= true;
				config.effectQuality		= 1;
				config.simpleRacingColor	= false;
				config.lightnessEffect		= true;
				config.frameRateLimiter		= false;
				Application.targetFrameRate = -1;
			}
			else if(cfgStrB == "4") {
				config.graphicQuality = 4;
				if(config.gameLang == 0) {
					configGraphic.text = "詳細設定";
				}
				else {
					configGraphic.text = "Custom";	
				}
				// With no custom settings saved yet, "10010" gives effect quality 1, break effect
				// off, simple color off, limiter on and lightness effect off.
				var cfgStrD = PlayerPrefs.GetString("cfgGra", "10010");	// 決定前は詳細設定の初期値
				
				config.effectQuality		= int.Parse(cfgStrD.Substring(0, 1));
				if(cfgStrD.Substring(1, 1) == "0") {
					config.breakEffect		= false;
				}
				else {
					config.breakEffect		= true;
				}
				if(cfgStrD.Substring(2, 1) == "0") {
					config.simpleRacingColor= false;
				}
				else {
					config.simpleRacingColor= true;
				}
				if(cfgStrD.Substring(3, 1) == "0") {
					config.frameRateLimiter	= false;
					Application.targetFrameRate = -1;
				}
				else {
					config.frameRateLimiter	= true;
					Application.targetFrameRate = 45;
				}
				if(cfgStrD.Substring(4, 1) == "0") {
					config.lightnessEffect	= false;
				}
				else {
					config.lightnessEffect	= true;
				}
			}
			
			if(cfgStrC == "0") {
				config.chgPlat = 0;
				if(config.gameLang == 0) {
					configControl.text = "ゲームパッド";
				}
				else {
					configControl.text = "Gamepad";					
				}
				// Custom key bindings key01 to key05 are loaded only in gamepad mode, and only
				// when key01 has been saved.
				if(PlayerPrefs.HasKey("key01")) {
					config.myKeyLarm		= PlayerPrefs.GetInt("key01");
					config.myKeyRarm		= PlayerPrefs.GetInt("key02");
					config.myKeyAssist		= PlayerPrefs.GetInt("key03");
					config.myKeyOR			= PlayerPrefs.GetInt("key04");
					config.myKeySelfBreak	= PlayerPrefs.GetInt("key05");
				}
			}
			else if(cfgStrC == "1") {
				config.chgPlat = 1;
				if(config.gameLang == 0) {
					configControl.text = "仮想パッド";
				}
				else {
					configControl.text = "Virtual Gamepad";	
				}					
			}
		}
		if(PlayerPrefs.HasKey("cfg2")) {
			// int.Parse throws if the stored "cfg2" value is not an integer.
			config.assistLevel = int.Parse(PlayerPrefs.GetString("cfg2"));
			if(config.gameLang == 0) {
				if(config.assistLevel == 0) {
					configAssist.text = "低";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "中";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "高";	
				}
			}else {
				if(config.assistLevel == 0) {
					configAssist.text = "Low";
				}
				else if(config.assistLevel == 1) {
					configAssist.text = "Middle";	
				}
				else if(config.assistLevel == 2) {
					configAssist.text = "High";	
				}			
			}
		}
	}

	// 録画機能の有効無効
	public void epSwitchingRecords() {
		SoundManager.Instance.PlaySE(1);

		// This flips btlUImanage.recordGamePlay, which Start reads the next time the menu loads to
		// show the recording status.
		if(btlUImanage.recordGamePlay) {
			btlUImanage.recordGamePlay = false;
			if(config.gameLang == 0) {
	    		epCurrentStatus.text = "無効";
			}
			else {
	    		epCurrentStatus.text = "Disabled";
			}
	    }
	    else {
			btlUImanage.recordGamePlay = true;
			if(config.gameLang == 0) {
		    	epCurrentStatus.text = "有効";
			}
			else {
		    	epCurrentStatus.text = "Enabled";
			}
	    }
	}

	// 録画機能メインメニュー
	public void epShowMainMenu() {
		SoundManager.Instance.PlaySE(1);
		Everyplay.Show();
	}

	// より多くのゲームを遊ぶ機能、デフォルトオフ
	public void showMoreApps() {
	}
}
