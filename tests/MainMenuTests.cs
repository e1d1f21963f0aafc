/*
 * Loads the main menu with the player state a test puts into varMan and the Kii stubs, then calls
 * mainMenu's button methods or clicks through Host.Run and checks labels, varMan, config,
 * PlayerPrefs and the saved buckets. Open fixes the last login and the server clock that the
 * menu's first frame compares. Relaunch rebuilds the statics around the same PlayerPrefs file and
 * cloud data, which lets tests show that settings and purchases outlast a restart.
 */
using System.Collections.Generic;
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

// The main menu (scene 6) as play/ builds it: what each of its parts does, then the rules that they rest on.
public class MainMenuTests
{
	/// <summary>
	/// Server times are strings of year, month, day, hour and minute digits; Open uses Day for both
	/// the last login and the clock, so no time has passed.
	/// </summary>
	const string Day = "201603101200";

	// the menu of the player as the test set it, on a server clock at `now`, its first frame run
	static mainMenu Open(string lastLogin = Day, string now = Day)
	{
		varMan.bonusData = lastLogin;
		Engine.LoadScene(6);
		// The server clock is set after LoadScene and before the frame runs, so the menu's first
		// frame compares it with bonusData.
		varMan.bonusDataServer = now;
		TestGame.Frames(1);
		return TestGame.Find<mainMenu>();
	}

	static mainMenu Menu() { TestGame.Fresh(); return Open(); }

	// the next launch on this device: the game's statics as at launch, PlayerPrefs read again from their file, the cloud kept
	static mainMenu Relaunch()
	{
		string device = Application.persistentDataPath;
		// The bucket dictionary and the user are taken before Fresh and put back after it, and
		// persistentDataPath is restored so PlayerPrefs are read from the same file.
		Dictionary<string, KiiBucket> cloud = new Dictionary<string, KiiBucket>(Kii.buckets);
		KiiUser user = KiiUser.CurrentUser;
		TestGame.Fresh();
		Application.persistentDataPath = device;
		Kii.buckets = cloud;
		KiiUser.CurrentUser = user;
		Host.Setup();
		return Open();
	}

	/// <summary>
	/// Null when the message panel is hidden, so a test can tell no message from an empty one.
	/// </summary>
	static string Shown(mainMenu m) { return m.messageGoMain.activeSelf ? m.messageGo.text : null; }
	static paintBtn Paint(string colour) { return Object.FindObjectsOfType<paintBtn>().Single(p => p.name == colour); }
	static KiiObject Saved(string bucket = "myBasicData") { return KiiUser.CurrentUser.Bucket(bucket).Query(new KiiQuery()).Single(); }

	static void Player(string id, object seasonMoney)
	{
		// Adds a record to the shared userData bucket that the ranking is taken from; seasonMoney
		// is an object so a non-number can be stored.
		KiiObject o = Kii.Bucket("userData").NewKiiObject();
		o["userID"] = id;
		o["name"] = id;
		o["smoney"] = seasonMoney;
		o.Save();
	}

	[Fact]
	public void SettingsAreSavedAndTheNextMenuRestoresThem()
	{
		mainMenu m = Menu();
		m.configVoiceRight();
		m.configGraLeft();
		m.configAssistRight();
		m.configContRight();
		Assert.Equal(new[] { "男性１", "妥協(低負荷)", "高", "ゲームパッド" }, new[] { m.configVoice.text, m.configGraphic.text, m.configAssist.text, m.configControl.text });
		// The presses are saved as cfg "210" and the gamepad choice as cfg2 "2"; after Relaunch
		// config reads them back as 2, 1, 0, 2.
		Assert.Equal("210", PlayerPrefs.GetString("cfg"));
		Assert.Equal("2", PlayerPrefs.GetString("cfg2"));
		m = Relaunch();
		Assert.Equal(new[] { 2, 1, 0, 2 }, new[] { config.supportVoice, config.graphicQuality, config.chgPlat, config.assistLevel });
		Assert.Equal(new[] { "男性１", "妥協(低負荷)", "高", "ゲームパッド" }, new[] { m.configVoice.text, m.configGraphic.text, m.configAssist.text, m.configControl.text });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KeysAssignedFromTheGamepadAreSavedRestoredAndDriveTheRaceButtons()
	{
		mainMenu m = Menu();
		m.configContRight();
		Assert.True(m.keyAsgnWindow.activeSelf);
		foreach (KeyCode k in new[] { KeyCode.Joystick1Button3, KeyCode.Joystick1Button1, KeyCode.Joystick1Button0, KeyCode.Joystick1Button2, KeyCode.Joystick1Button6 })
		{
			// 0.7 s pass before each button is held for one frame; five presses take assignState
			// to 6 and close the window.
			TestGame.Seconds(0.7f);
			Input.SetKey(k, true);
			TestGame.Frames(1);
			Input.SetKey(k, false);
		}
		TestGame.Frames(1);
		Assert.Equal(6, keyConfig.assignState);
		Assert.False(m.keyAsgnWindow.activeSelf);
		// key01 to key05 hold the joystick button numbers in the order pressed.
		Assert.Equal(new[] { 3, 1, 0, 2, 6 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("key0" + i)));
		Relaunch();
		Assert.Equal(new[] { 3, 1, 0, 2, 6 }, new[] { config.myKeyLarm, config.myKeyRarm, config.myKeyAssist, config.myKeyOR, config.myKeySelfBreak });
		Assert.Empty(Engine.Errors);

		// A fresh gameSys with keyManage maps held buttons onto the race flags: button 3 sets the
		// left arm and 6 self break, and releasing 3 clears only its own flag.
		Host.Setup();
		new GameObject("gameSys").AddComponent<keyManage>();
		Input.SetKey(KeyCode.Joystick1Button3, true);
		Input.SetKey(KeyCode.Joystick1Button6, true);
		TestGame.Frames(1);
		Assert.Equal(new[] { true, false, false, false, true }, new[] { btlUImanage.myGPbtnLarm, btlUImanage.myGPbtnRarm, btlUImanage.myGPbtnAssist, btlUImanage.myGPbtnOR, btlUImanage.myGPbtnSelfBreak });
		Input.SetKey(KeyCode.Joystick1Button3, false);
		TestGame.Frames(1);
		Assert.False(btlUImanage.myGPbtnLarm);
		Assert.True(btlUImanage.myGPbtnSelfBreak);
	}

	[Fact]
	public void PaintBuildsTheColourAndTwoTicketsOpenALightColour()
	{
		TestGame.Fresh();
		varMan.numOfTicket = 3;
		mainMenu m = Open();
		m.btacRoom03();
		Assert.True(m.clkUnlockBtn.isEnabled);
		m.paintSub();
		Paint("03").SelectPaintColor();
		m.paintLight();
		Assert.False(m.basicColObject.activeSelf);
		Paint("4").SelectPaintColor();
		Assert.Equal("0103014", varMan.prtsColor);
		// The window shows the 3 tickets held; an unlock costs 2, so the first click opens the
		// light colour and leaves 1, which turns the button off.
		m.paintUnlockWinOpen();
		Assert.Equal("残り：3枚", m.clkNumLabel.text);
		Host.Run("click UIButton.OnClick clkUnlockBtn");
		Assert.Equal("00100000", varMan.openLight);
		Assert.Equal(1, varMan.numOfTicket);
		Assert.False(m.clkUnlockBtn.isEnabled);
		Host.Run("click UIButton.OnClick clkUnlockBtn");	// short of tickets: the button is off
		Assert.Equal(1, varMan.numOfTicket);
		Assert.False(m.lightLock04.activeSelf);
		Assert.True(m.lightLock05.activeSelf);
		m.btacRoom03return();
		// btacRoom03return copies the colour into slot 0 and saves it together with openLight.
		Assert.Equal("0103014", varMan.slotColor[0]);
		Assert.Equal("00100000", Saved()["openLight"]);
		Assert.Equal("0103014", Saved()["prtsColor"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayerDataShowsTheLevelUpAndTheSeasonRank()
	{
		TestGame.Fresh();
		varMan.playerExp = 40;
		varMan.seazonMoney = 5000;
		mainMenu m = Open();
		// 40 exp raise the player to level 2, and the label shows 6 of the 62 exp the next level
		// needs.
		Assert.Equal(2, varMan.playerLv);
		Assert.Equal("プレイヤーレベル # 2Lv  次のレベルまで # 6/62exp", m.playerInfoLabel.text);
		Assert.Equal("レベルアップしました", Shown(m));
		m.showMyData();
		Assert.Equal("5000bm", m.mydtTotalMoney.text);
		// With 5000 season money the player ranks fourth, shown and stored in myOnlineRanking.
		Assert.Equal("4位", m.mydtRank.text);
		Assert.Equal(4, varMan.myOnlineRanking);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheServersCampaignCodeGivesItsGiftOnceAndAPlayersCodeMakesAFriend()
	{
		mainMenu m = Menu();
		foreach (string[] c in new[] { new[] { "BASC2016", "特典の受け取りに成功しました" }, new[] { "BASC2016", "すでに使用したことのあるコードです" }, new[] { "pilot01", "友だち登録しました！" } })
		{
			// The campaign code is entered twice, the gift once and the refusal the second time;
			// each message is read 1.2 s after enterCode and gone 3.5 s later, before the next
			// code.
			Host.Run("type cdInputCode " + c[0]);
			Host.Run("click mainMenu.enterCode");
			TestGame.Seconds(1.2f);
			Assert.Equal(c[1], Shown(m));
			TestGame.Seconds(3.5f);
		}
		// The one gift adds 5000 to the starting 10000 money and 10 BaCoin, both saved.
		Assert.Equal(new object[] { 15000, 10, 15000, 10 }, new[] { varMan.playerMoney, varMan.numOfTicket, Saved()["playerMoney"], Saved()["numOfTicket"] });
		Assert.Equal("Sora", KiiUser.CurrentUser.Bucket("myFriendData").Query(new KiiQuery()).Single()["friendName"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFirstDayGivesTheLoginBonusAndTheUpdateWindowShowsOnce()
	{
		TestGame.Start(6);
		TestGame.Frames(1);
		mainMenu m = TestGame.Find<mainMenu>();
		Assert.True(m.loginBonusObj.activeSelf);
		Assert.Equal(13000, varMan.playerMoney);
		Assert.Equal(13000, Saved()["playerMoney"]);
		// 13000 is the 10000 start plus a first-day bonus of 3000; the server time is saved as the
		// new bonusData.
		Assert.Equal(varMan.bonusDataServer, Saved()["bonusData"]);
		m.hideLoginBonus();
		Assert.False(m.loginBonusObj.activeSelf);
		m.showUpdate();
		Assert.True(m.updataObj.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("lastUp"));
		m.hideUpdate();
		Assert.False(m.updataObj.activeSelf);
		// showUpdate stores 100 in lastUp, so after hideUpdate a second call keeps the window
		// closed.
		m.showUpdate();
		Assert.False(m.updataObj.activeSelf);
		Assert.Equal(13000, Saved()["playerMoney"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StackedAlertsShowOneAfterAnotherAndTheSeasonWindowCloses()
	{
		TestGame.Fresh();
		// Codes queued in alertStack are shown in turn: 9 gives the friend message, and 6 opens
		// the season reset window once the message has gone.
		varMan.alertStack[0] = 9;
		varMan.alertStack[2] = 6;
		mainMenu m = Open();
		Assert.Equal("友だち登録しました！", Shown(m));
		TestGame.Seconds(3.6f);
		Assert.Null(Shown(m));
		Assert.False(m.seazonResetAlert.activeSelf);
		TestGame.Seconds(2f);
		Assert.True(m.seazonResetAlert.activeSelf);
		m.seazonResetClose();
		Assert.False(m.seazonResetAlert.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("btacCourse03", 1, "0 3 0")]
	[InlineData("btacCourse04fr", 1, "0 4 1")]
	[InlineData("btacOnlineFriend", 1, "0 1 1")]
	[InlineData("btacRoom04", 1, "99 1 0")]
	[InlineData("btacRace02", 12, "1 1 0")]
	[InlineData("btacRoom01", 5, "0 1 0")]
	[InlineData("btacRoom02", 8, "0 1 0")]
	[InlineData("loadDictionary", 10, "0 1 0")]
	public void MenuButtonsLeadToTheirScenes(string button, int scene, string modeMapMatch)
	{
		Menu();
		// Each button sets playMode, selectMapCode and onlineMatchType before loading its scene,
		// e.g. btacRoom04 sets playMode 99.
		Host.Run("click mainMenu." + button);
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(modeMapMatch, varMan.playMode + " " + varMan.selectMapCode + " " + varMan.onlineMatchType);
	}

	[Fact]
	public void RecordingStopsAtTheMenuAndItsSettingSwitches()
	{
		TestGame.Fresh();
		// The menu stops a running recording and clears recordedMovie; the switch sets
		// recordGamePlay, which the next Open shows again.
		Everyplay.StartRecording();
		mainMenu m = Open();
		Assert.False(Everyplay.IsRecording());
		Assert.False(btlUImanage.recordedMovie);
		Assert.True(m.epCurrentSettingBtn.isEnabled);
		Assert.Equal("無効", m.epCurrentStatus.text);
		m.epSwitchingRecords();
		Assert.True(btlUImanage.recordGamePlay);
		Assert.Equal("有効", m.epCurrentStatus.text);
		m = Open();
		Assert.Equal("有効", m.epCurrentStatus.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SingleModeCourseButtonsStayAndQuitEndsTheGame()
	{
		Menu();
		varMan.playMode = 1;
		Host.Run("click mainMenu.btacCourse02");
		Assert.Equal(6, Application.loadedLevel);
		Host.Run("click mainMenu.EndGameDec");
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData(0, "超低負荷設定", 0, false, true, false, true, 45)]
	[InlineData(2, "普通(中負荷)", 1, false, false, false, true, 45)]
	[InlineData(3, "美(高負荷)", 1, true, false, true, false, -1)]
	public void GraphicsPresetsAreTheSameFromTheButtonsAndOnRestore(int quality, string label, int effect, bool breakEffect, bool simpleColor, bool lightness, bool limiter, int fps)
	{
		mainMenu m = Menu();
		m.configGraRight();
		while (config.graphicQuality > quality) m.configGraLeft();
		System.Action check = () => {
			Assert.Equal(label, m.configGraphic.text);
			Assert.Equal(new object[] { effect, breakEffect, simpleColor, lightness, limiter, fps },
				new object[] { config.effectQuality, config.breakEffect, config.simpleRacingColor, config.lightnessEffect, config.frameRateLimiter, Application.targetFrameRate });
		};
		check();
		// Zeroing targetFrameRate makes the restore set it anew, so the value left by the buttons
		// cannot pass the second check.
		Application.targetFrameRate = 0;
		m = Relaunch();
		check();
	}

	[Fact]
	public void CustomGraphicsAreSavedByDecideAndRestored()
	{
		mainMenu m = Menu();
		m.configGraRight();
		m.configGraRight();
		Assert.Equal("詳細設定", m.configGraphic.text);
		m = Relaunch();	// left before the detail was decided
		Assert.Empty(Engine.Errors);
		m.graConfig01right();
		m.graConfig02right();
		m.graConfig04left();
		m.graConfigDecided();
		// graConfigDecided saves the detail as cfgGra "21000", which the next launch reads back as
		// quality 4, effect 2, break effect on and no frame limit.
		Assert.Equal("21000", PlayerPrefs.GetString("cfgGra"));
		m = Relaunch();
		Assert.Equal("詳細設定", m.configGraphic.text);
		Assert.Equal(new object[] { 4, 2, true, false, false, -1 },
			new object[] { config.graphicQuality, config.effectQuality, config.breakEffect, config.simpleRacingColor, config.frameRateLimiter, Application.targetFrameRate });
	}

	// pollution falls by a quarter of the minutes since the last login; a new day gives the login bonus
	[Theory]
	[InlineData("201603101200", "201603101400", 80, 50, false)]
	[InlineData("201603101200", "201603101203", 80, 80, false)]
	[InlineData("201603102300", "201603110100", 90, 60, true)]
	[InlineData("201603312300", "201604010000", 50, 35, true)]
	[InlineData("201603101200", "201603121200", 50, 0, true)]
	[InlineData("201603100000", "201603102359", 50, 0, false)]
	[InlineData("0", "201603101200", 0, 0, true)]
	public void PollutionFallsWithTheTimeSinceTheLastLogin(string last, string now, int before, int after, bool bonus)
	{
		TestGame.Fresh();
		// Two hours are 120 minutes, a quarter of that is 30, so 80 drops to 50; three minutes
		// give less than one and 80 stays; two days take 50 to 0 and no lower; a last login of "0"
		// gives the bonus with pollution 0.
		varMan.polutionLv = before;
		mainMenu m = Open(last, now);
		Assert.Equal(after, varMan.polutionLv);
		Assert.Equal("汚染度 " + after + "%", m.bossBtlLabel.text);
		// The bar is 2.7 wide per percent, rounded: 50 gives 135.
		Assert.Equal(Mathf.RoundToInt(after * 2.7f), m.polutionBar.width);
		Assert.Equal(now, varMan.bonusData);
		Assert.Equal(bonus, m.loginBonusObj.activeSelf);
		Assert.Equal(bonus ? 13000 : 10000, varMan.playerMoney);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(1, false)]
	public void HighPollutionIsCuredForTwoBaCoins(int tickets, bool cured)
	{
		TestGame.Fresh();
		varMan.polutionLv = 95;
		varMan.numOfTicket = tickets;
		mainMenu m = Open();
		// At 95 the menu opens the alert with the coins held; curing costs 2, so 3 coins cure to 0
		// and leave 1, while 1 coin changes nothing.
		Assert.True(m.polutionAlert.activeSelf);
		Assert.Equal("所持Ba-Coin : " + tickets, m.polutionAlertCoinNum.text);
		m.polutionAlertUseCoin();
		Assert.Equal(cured ? 0 : 95, varMan.polutionLv);
		Assert.Equal(cured ? tickets - 2 : tickets, varMan.numOfTicket);
		Assert.Equal(!cured, m.polutionAlert.activeSelf);
	}

	// 10000bm or 2 BaCoin a broken part, refused when short
	[Theory]
	[InlineData(1, 10000, 0, false, true)]
	[InlineData(3, 29999, 6, false, false)]
	[InlineData(3, 0, 6, true, true)]
	[InlineData(2, 50000, 3, true, false)]
	public void RepairCostsPerBrokenPartAndIsRefusedWhenShort(int broken, int money, int tickets, bool coin, bool repaired)
	{
		TestGame.Fresh();
		string[] codes = { "05bk", "06bk", "07bk" };
		varMan.prtsBody = codes[0]; varMan.prtsLeg = codes[1]; varMan.prtsBack = codes[2];
		varMan.chkBrkBody = true; varMan.chkBrkLeg = broken > 1; varMan.chkBrkBack = broken > 2;
		varMan.playerMoney = money;
		varMan.numOfTicket = tickets;
		mainMenu m = Open();
		// The price is 10000 money or 2 BaCoin per broken part: 3 parts cost 30000, so 29999 is
		// refused, and 2 parts cost 4 coins, so 3 are refused. A repair turns "05bk" into "0500".
		Assert.Contains(broken * 10000 + "bm または " + broken * 2 + "BaCoin", m.breakAlertText.text);
		if (coin) m.breakAlertBC(); else m.breakAlertBM();
		Assert.Equal(!repaired, m.breakAlert.activeSelf);
		Assert.Equal(repaired && !coin ? money - broken * 10000 : money, varMan.playerMoney);
		Assert.Equal(repaired && coin ? tickets - broken * 2 : tickets, varMan.numOfTicket);
		Assert.Equal(repaired ? "0500" : "05bk", varMan.prtsBody);
	}

	[Fact]
	public void TheServersMaintenanceFlagSendsTheMenuToTheTitle()
	{
		TestGame.Fresh();
		KiiObject flag = Kii.Bucket("server").NewKiiObject();
		flag["maintenance"] = 1;
		flag.Save();
		Open();
		// A maintenance flag of 1 in the server bucket sends the menu to scene 0 in its first
		// frame.
		Assert.Equal(0, Application.loadedLevel);
	}

	// below the tenth, the standard score of the player's season money among all players'
	[Fact]
	public void MyDataShowsTheStandardScoreBelowTheTenthAndAnErrorWhenTheDataIsBad()
	{
		TestGame.Fresh();
		for (int i = 1; i <= 12; i++) Player("p" + i, i * 1000);
		varMan.seazonMoney = 500;
		mainMenu m = Open();
		m.showMyData();
		Assert.Equal("41.8(偏差値)", m.mydtRank.text);
		// A record whose smoney is not a number makes the ranking fail and shows the error text
		// instead of a score.
		Player("broken", "x");
		m.showMyData();
		Assert.Equal("通信エラー", m.mydtRank.text);
	}
}
