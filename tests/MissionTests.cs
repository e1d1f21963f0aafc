/*
 * Drives the mission select, pre-race load and lobby scenes through the TestGame, Engine and Host
 * helpers, then checks the static varMan, preLoadSc and PhotonNetwork state and the labels those
 * scenes leave behind. Every test starts from TestGame.Fresh, so static values from an earlier
 * test cannot leak in. PreLoad and Lobby write the varMan fields before they load a scene, because
 * the scene reads them on load.
 */
using System.Linq;
using ExitGames.Client.Photon;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

// Mission select (rsSalve in the pre-race load, menuSingle in the main menu), the pre-race load and the lobby.
public class MissionTests
{
	// the pre-race load of a single mission (after TestGame.Fresh), its data loaded and the salvage panel open
	static rsSalve PreLoad(int level)
	{
		varMan.playMode = 1;
		varMan.playerLv = level;
		// Scene 12 is the pre-race load. The same scene is used for time attack when playMode is
		// 2.
		Engine.LoadScene(12);
		TestGame.Seconds(1f);
		return Host.Live<rsSalve>();
	}

	// the lobby of the given mode; the scene that it loads next is only recorded
	static lobbyMain Lobby(int mode, string map)
	{
		varMan.playMode = mode;
		varMan.selectMapCode = map;
		Engine.LoadScene(1);
		// The loader is replaced only after scene 1 has loaded, so the lobby scene itself still
		// goes through the real loader.
		Engine.SceneLoader = n => { };
		return TestGame.Find<lobbyMain>();
	}

	[Fact]
	public void PreRaceLoadReadsTheMissionsAndSwitchesSlots()
	{
		TestGame.Fresh();
		varMan.slotMachineName[1] = "Second";
		rsSalve s = PreLoad(1);
		preLoadSc p = TestGame.Find<preLoadSc>();
		// Row 5 of singleData holds mission 5's 13 columns. Its 1500 and 150 are the base prize
		// and exp that the mission select tests scale.
		Assert.Equal(new[] { "Mission 05", "1", "1500", "150", "5", "180", "b05", "l05", "k05", "w05", "s05", "jkr", "Mission 05" },
			Enumerable.Range(0, 13).Select(i => preLoadSc.singleData[5, i]));
		Assert.True(s.gameObject.activeSelf);
		Assert.Equal("[Body] Body 01\n[Leg] Leg 01\n[Back] Back 01\n[L-Arm] Weapon 01\n[R-Arm] Weapon 01\n[Assist] Assist 01", p.machineSelectDetail.text);

		// The code splits into four-character part codes: 0300, 0200, 0400, 0500, 0600, 0700.
		// These become Body 03, Leg 02, Back 04, L-Arm 05, R-Arm 06 and Assist 07, and the first
		// one lands in prtsBody.
		varMan.slotPartsCode[1] = "030002000400050006000700";
		p.changeSlotUp();
		Assert.Equal(2, varMan.selectedMachineNum);
		Assert.Equal("Second", p.machineName01.text);
		Assert.Equal("0300", varMan.prtsBody);
		Assert.Equal("[Body] Body 03\n[Leg] Leg 02\n[Back] Back 04\n[L-Arm] Weapon 05\n[R-Arm] Weapon 06\n[Assist] Assist 07", p.machineSelectDetail.text);
		// From slot 2, moving up wraps back to slot 1. From slot 1, moving down wraps to slot 2.
		p.changeSlotUp();
		Assert.Equal(1, varMan.selectedMachineNum);
		p.changeSlotDown();
		Assert.Equal(2, varMan.selectedMachineNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MissionSelectSetsTheMissionRewardsAndTimeLimit()
	{
		TestGame.Fresh();
		rsSalve s = PreLoad(5);
		string first = s.leftCardLabel[0].text;
		// At level 5 only classes up to 2 are open, so card 3 stays locked and the left cards keep
		// their labels.
		Host.Run("click UIButton.OnClick classCard3");	// a locked class
		Assert.Equal(first, s.leftCardLabel[0].text);
		Host.Run("click UIButton.OnClick classCard1");
		TestGame.Seconds(0.3f);
		Assert.Equal("Mission 04", s.missionTitle.text);
		Assert.Equal(new[] { "Mission 04", "Mission 05", "Mission 06" }, s.leftCardLabel.Take(3).Select(l => l.text));
		Assert.False(s.leftCard[3].activeSelf);

		Host.Run("click UIButton.OnClick leftCard1");
		Assert.Equal("Mission 05", s.missionTitle.text);
		Assert.Equal("c05", s.mapImage.spriteName);
		Assert.Equal("course - Fly me to the sky[MRR]", s.mapName.text);
		// Choosing class card 1 leaves snglSelectClass at 2, so prize and exp come out as twice
		// mission 5's base of 1500 and 150.
		Assert.Equal(1500 * 2, varMan.snglPrizeVal);
		Assert.Equal(150 * 2, varMan.snglExpVal);
		Assert.Equal("5", varMan.selectMapCode);
		Assert.Equal(new[] { "b05", "l05", "k05", "w05", "s05" }, varMan.snglDropParts);

		s.playForSingle();
		Assert.Equal(5, varMan.singleModeSelected);
		Assert.Equal(180f, varMan.snglTimeLimit);
		Assert.Equal(2, varMan.snglSelectClass);
		Assert.Equal(1, varMan.playMode);
		Assert.True(s.machineSelectGo.activeSelf);
		// While machine select is open, the return button is disabled.
		Assert.False(s.returnButton.isEnabled);
		s.pg2PlayGame();
		TestGame.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(7, false, 3)]
	[InlineData(40, true, 15)]
	public void ClassesOpenEveryTwoLevels(int level, bool jkr, int lastOpen)
	{
		TestGame.Fresh();
		varMan.openJKR = jkr;
		rsSalve s = PreLoad(level);
		// Only cards 1 to 15 are checked. Level 7 without JKR opens up to card 3, and level 40
		// with openJKR opens every card.
		for (int i = 1; i < 16; i++)
		{
			Assert.Equal(i <= lastOpen, s.classCard[i].isEnabled);
			Assert.Equal(i > lastOpen, s.classLockObj[i].activeSelf);
		}
	}

	[Theory]
	[InlineData(5, "000000", "5パーツ中 0パーツサルベージ完了\nレアパーツサルベージ 未達成")]
	[InlineData(5, "110101", "5パーツ中 3パーツサルベージ完了\nレアパーツサルベージ 達成済み")]
	[InlineData(73, "111111", "")]
	public void MissionReportCountsTheSalvagedParts(int mission, string flags, string report)
	{
		TestGame.Fresh();
		rsSalve s = PreLoad(1);
		// The flags sit at index mission - 1. Missions from 73 on get no flag written, and their
		// report is empty. In "110101", three of the first five characters are 1, giving 3 of 5
		// parts salvaged, and the sixth character marks the rare part as achieved.
		if (mission < 73) varMan.scenarioFlag[mission - 1] = flags;
		rsSalve.currentSelectNum = mission;
		s.refreshCardDetail();
		Assert.Equal(report == "" ? "" : "サルベージ達成率\n" + report, s.missionReport.text);
	}

	[Theory]
	[InlineData("0", 1500, 150, 8, 39, 39)]	// every mission, the 39th too
	[InlineData("1", 500, 50, 5, 25, 37)]	// each rank's last three wait for level 6 to 8: the rows close up
	public void MissionListShowsTheMissionsAndDecidesOne(string flag, int prize, int exp, int level, int rows, int last)
	{
		TestGame.Fresh();
		varMan.playerLv = level;
		// Index 4 is mission 5's flag. With "0" the row pays 1500 and 150; with "1" it pays 500
		// and 50.
		varMan.scenarioFlag[4] = flag;
		Engine.LoadScene(6);
		TestGame.Frames(1);
		menuSingle m = TestGame.Find<menuSingle>();
		m.loadData();
		TestGame.Seconds(4f);
		Assert.Equal(Enumerable.Range(1, rows).Select(n => n.ToString()), m.GetComponentsInChildren<singleBtn>().Select(b => b.name));
		Assert.Equal("★5　Mission " + last, m.transform.Find(rows + "/name").GetComponent<UILabel>().text);
		Transform row = m.transform.Find("5");
		Assert.Equal("★1　Mission 05", row.Find("name").GetComponent<UILabel>().text);

		// A real click would run both handlers, so both are called here before the info panel is
		// read.
		row.GetComponent<singleBtn>().btnAction();
		row.GetComponent<UIButton>().OnClick();
		Assert.Equal("Mission 05", m.infoTitle.text);
		Assert.Equal("獲得資金　＃　" + prize + "\n獲得経験値　＃　" + exp, m.prizeLabel.text);
		m.decideMission();
		Assert.Equal(5, varMan.singleModeSelected);
		Assert.Equal(prize, varMan.snglPrizeVal);
		Assert.Equal(exp, varMan.snglExpVal);
		Assert.Equal(180f, varMan.snglTimeLimit);
		TestGame.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimeAttackLoadRanksTheRecords()
	{
		TestGame.Fresh();
		for (int i = 0; i < 12; i++)
			foreach (string course in new[] { "1", "2" })
			{
				// Each of courses 1 and 2 gets 12 rival times, 50 to 61 seconds.
				KiiObject o = Kii.Bucket("timeAttack").NewKiiObject();
				o["course"] = course;
				o["userID"] = "rival" + i;
				o["time"] = 50f + i;
				o.Save();
			}
		// A time of 45 beats every rival on course 1, giving rank 1. A time of 100 is slower than
		// all of them, so course 2's record holds the deviation 16.64 plus 90000. Course 3 has no
		// records at all and stays 0.
		varMan.c01myTime = "45";
		varMan.c02myTime = "100";
		varMan.c10myTime = "30";
		varMan.playMode = 2;
		Engine.LoadScene(12);
		TestGame.Seconds(1f);
		Assert.Equal(1f, preLoadSc.currentSeazonRecord[1]);
		Assert.Equal(90000f + 16.64f, preLoadSc.currentSeazonRecord[2], 0.01f);
		Assert.Equal(0f, preLoadSc.currentSeazonRecord[3]);
		Assert.Equal(1f, preLoadSc.currentSeazonRecord[11]);

		rsOnline r = TestGame.Find<rsOnline>();
		r.btacCourse02();
		Assert.Contains("[シーズン偏差値]\n16.64", r.pg2detail.text);
		r.btacCourse01();
		Assert.Contains("[シーズン順位]\n1位", r.pg2detail.text);
		r.pg2decide();
		TestGame.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, "4", 5, "course/stage03", 99)]
	[InlineData(1, "2", 69, "course/stage02a", 99)]
	[InlineData(2, "11", 0, "course/stage11", 3)]
	public void OfflineLobbyMakesALocalRoomAndStartsTheRace(int mode, string map, int mission, string mapName, int laps)
	{
		TestGame.Fresh();
		varMan.singleModeSelected = mission;
		Lobby(mode, map);
		TestGame.Frames(1);
		Assert.True(PhotonNetwork.offlineMode);
		// Modes 1 and 2 run offline. Missions 5 and 69 pick different stages for their maps and
		// get 99 laps, while mode 2 gets 3.
		Assert.Equal(map, PhotonNetwork.room.customProperties["map"]);
		Assert.Equal(varMan.prtsCode, PhotonNetwork.player.customProperties["parts"]);
		Assert.Equal(mapName, btlUImanage.mapName);
		Assert.Equal(laps, btlUImanage.maxLap);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlineLobbyCreatesARoomAndTheMasterStartsTheRace()
	{
		TestGame.Fresh();
		lobbyMain l = Lobby(0, "4");
		TestGame.Seconds(1.5f);
		Assert.Equal(PeerState.Joined, PhotonNetwork.connectionStateDetailed);
		// The new room starts with scnMv "0". It stays in scene 1 until that property turns to
		// "1".
		Assert.Equal("1", PhotonNetwork.room.customProperties["limit"]);
		Assert.Equal("0", PhotonNetwork.room.customProperties["scnMv"]);
		Assert.Equal("プレイヤーを待っています 現在：1人", l.mesTextObj.text);
		// With only one player, five more seconds still leave the game in the lobby scene.
		TestGame.Seconds(5f);
		Assert.Equal(1, Application.loadedLevel);

		// Once the master marks scnMv as "1", the room moves on to scene 2 within 3.5 seconds and
		// keeps map "4".
		PhotonNetwork.room.customProperties["scnMv"] = "1";
		TestGame.Seconds(3.5f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("4", varMan.selectMapCode);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("1", true)]
	[InlineData("3", false)]
	public void LobbyJoinsARoomOfItsLevelFirst(string limit, bool suitable)
	{
		TestGame.Fresh();
		// A rival room with limit "1" is joined within 2.5 seconds. With limit "3" it is not
		// joined at first, yet 30 seconds later it is.
		Room rival = new Room { name = "rival", playerCount = 1, maxPlayers = 5 };	// another device's room, in the lobby's list
		rival.SetCustomProperties(new Hashtable { { "map", "2" }, { "limit", limit }, { "scnMv", "0" } });
		PhotonNetwork.rooms.Add(rival);
		lobbyMain l = Lobby(0, "4");
		TestGame.Seconds(2.5f);
		Assert.Equal(suitable ? "rival" : null, PhotonNetwork.room?.name);
		TestGame.Seconds(30f);
		Assert.Equal("rival", PhotonNetwork.room.name);
		// Leaving the lobby disconnects from Photon and loads scene 6.
		l.exitLobbyBtn();
		TestGame.Frames(1);
		Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
		Assert.Equal(6, Application.loadedLevel);
	}
}
