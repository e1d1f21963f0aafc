using System;
using System.Linq;
using ExitGames.Client.Photon;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The race scenes (2 online, 3 single and time attack) from the start that the lobby leaves: a room with the player's
// properties, the mode, course and mission chosen. Checkpoints and hits are sent as the physics would send them.
public class RaceTests
{
	// what lobbyMain sets before it loads the race scene; online joins an in-process room and plays scene 2
	static void Race(int mode, string map = "1", int mission = 0, int maxLap = 3, bool fresh = true)
	{
		if (fresh) TestGame.Fresh();
		else { PhotonNetwork.Disconnect(); btlUImanage.initilizeVariable(); }
		varMan.playMode = mode;
		varMan.selectMapCode = map;
		varMan.singleModeSelected = mission;
		varMan.snglTimeLimit = 300f;
		btlUImanage.mapName = map == "6" ? "course/stage04" : "course/stage01";
		btlUImanage.maxLap = maxLap;
		PhotonNetwork.SetPlayerCustomProperties(new Hashtable { { "ready", "0" }, { "pID", "1" }, { "ping", "0" }, { "time", "00" }, { "rank", "0" }, { "parts", varMan.prtsCode }, { "col", varMan.prtsColor } });
		if (mode == 0)
		{
			PhotonNetwork.ConnectUsingSettings(config.gameVer);
			TestGame.Frames(1);
		}
		else PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("race", true, true, 5, new Hashtable { { "map", map } }, null);
		TestGame.Frames(1);
		Engine.LoadScene(mode == 0 ? 2 : 3);
	}

	static void Started(int mode, string map = "1", int mission = 0, int maxLap = 3, bool fresh = true)
	{
		Race(mode, map, mission, maxLap, fresh);
		for (int i = 0; i < 600 && !btlUImanage.raceStart; i++) TestGame.Frames(1);
		Assert.True(btlUImanage.raceStart);
	}

	static GameObject Me() { return GameObject.FindGameObjectWithTag("myPlayer"); }
	static playerStatus Status() { return Me().GetComponentInChildren<playerStatus>(); }

	// the rank trigger of a machine touches the course's checkpoints, one a frame
	static void Pass(GameObject machine, params int[] points)
	{
		raceNowRank r = machine.transform.FindChild("rankTrigger").GetComponent<raceNowRank>();
		foreach (int p in points)
		{
			GameObject cp = GameObject.Find(p.ToString("00"));
			Engine.Send(r, "OnTriggerEnter", cp.GetComponent<Collider>() ?? cp.AddComponent<BoxCollider>());
			TestGame.Frames(1);
		}
	}

	static readonly int[] Lap = Enumerable.Range(0, 17).Select(k => 11 + k * 10).Concat(new[] { 1 }).ToArray();

	static void Hit(GameObject by, string name, int layer, string tag)
	{
		by.name = name; by.layer = layer; by.tag = tag;
		Me().SendMessage("OnCollisionEnter", new Collision { gameObject = by });
		TestGame.Frames(2);
	}

	static GameObject Shot(float pow)
	{
		GameObject b = new GameObject("shot");
		b.AddComponent<bullet>().pow = pow;
		b.GetComponent<bullet>().lifeTime = 99999f;
		return b;
	}

	[Theory]
	[InlineData(1, 2, "LapLimitRaceScene")]
	[InlineData(2, 0, "scTimeatk")]
	[InlineData(99, 0, "sc00testPlay")]
	[InlineData(0, 0, null)]
	public void RaceStartsAfterTheCountdown(int mode, int mission, string controller)
	{
		Race(mode, "1", mission);
		connects c = TestGame.Find<connects>();
		TestGame.Seconds(2.5f);
		Assert.NotNull(GameObject.Find("stage01(Clone)/01"));
		Assert.Null(Me());
		TestGame.Seconds(1.5f);
		GameObject me = Me();
		Assert.Equal("Player1", me.name);
		Assert.True(me.GetComponent<PhotonView>().isMine);
		Assert.True(me.GetComponent<playerMove>().enabled);
		Assert.False(me.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("2", PhotonNetwork.player.customProperties["ready"]);
		Console.WriteLine("mode " + mode + " st=" + c.startTimer + " " + c.UICOUNT.activeSelf + " " + c.UICOUNT.GetHashCode() + " " + GameObject.Find("UICOUNT") + " players=" + string.Join(",", PhotonNetwork.playerList.Select(p => p.customProperties["ready"])) + " raceStart=" + btlUImanage.raceStart + " enabled=" + c.enabled + " dt=" + Time.deltaTime + " errs=" + string.Join("|", Engine.Errors.Select(e => e.Message + (e.StackTrace ?? "").Split('\n')[0])));
		Assert.True(c.UICOUNT.activeSelf);
		Assert.False(btlUImanage.raceStart);
		TestGame.Seconds(8);
		Assert.True(btlUImanage.raceStart);
		Assert.True(c.UIROOT.activeSelf);
		Assert.False(c.UICOUNT.activeSelf);
		Assert.Null(TestGame.Find<connects>());
		GameObject sys = GameObject.Find("gameSys");
		Assert.True(sys.GetComponent<racingManage>().enabled);
		Assert.True(sys.GetComponent<UISc>().enabled);
		Assert.Equal(controller != null, sys.GetComponent<scManager>() != null);
		if (controller != null) Assert.NotNull(sys.GetComponent(controller));
		if (mode == 0) Assert.Equal("1", PhotonNetwork.player.customProperties["ready"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KeysFlyTheMachineAndFireItsWeapons()
	{
		Started(1, "1", 3);
		config.chgPlat = 0;
		TestGame.Seconds(2.5f);
		Rigidbody rb = Me().GetComponent<Rigidbody>();
		playerStatus st = Status();
		Assert.Equal(st.maxHealth, btlUImanage.sHealth);
		float cruise = rb.velocity.magnitude;
		Assert.True(cruise > 10f);

		Input.SetKey(KeyCode.UpArrow, true);
		TestGame.Seconds(1);
		Input.SetKey(KeyCode.UpArrow, false);
		Assert.True(rb.velocity.magnitude > cruise + 20f);
		Assert.True(btlUImanage.sBoost < st.maxBoost);

		Input.SetKey(KeyCode.DownArrow, true);
		TestGame.Seconds(1);
		Input.SetKey(KeyCode.DownArrow, false);
		Assert.True(rb.velocity.magnitude < cruise);

		btlUImanage.ORcount = 1f;
		Input.SetKey(KeyCode.Space, true);
		TestGame.Frames(1);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(btlUImanage.preORSw);

		float boost = st.boost;
		Input.SetKey(KeyCode.Z, true);
		TestGame.Frames(3);
		Input.SetKey(KeyCode.Z, false);
		bullet shot = UnityEngine.Object.FindObjectsOfType<bullet>().Single();
		Assert.Equal("Player1", shot.name);
		Assert.Same(PhotonNetwork.player, shot.bulletOwner);
		Assert.Equal(st.LarmSc.pow, shot.pow);
		Assert.True(st.boost < boost);
		Assert.True(btlUImanage.LarmReload < 1f);

		int ammo = st.numAmmo;
		btlUImanage.lockTargetGo = null;
		Input.SetKey(KeyCode.C, true);
		TestGame.Frames(3);
		Input.SetKey(KeyCode.C, false);
		Assert.Equal(ammo - 1, st.numAmmo);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<bullet>(), b => b.missileType == 1);

		// someone else's bullet hits: the damage, the energy it takes and the HUD
		float health = st.health;
		Hit(Shot(700f), "Player7", 11, "bullet");
		Assert.Equal(health - 700f, st.health);
		Assert.Equal(st.health, btlUImanage.sHealth);
		Assert.Equal(1, btlUImanage.myBreakReason);
		Assert.True(btlUImanage.hitMeSw);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CheckpointsCountLapsAndRankAgainstTheCpus()
	{
		Started(1, "1", 2);
		GameObject cpu = GameObject.FindGameObjectsWithTag("Player").First();
		Pass(Me(), 11, 21, 31);
		Assert.Equal(0, btlUImanage.nowRank);
		Assert.Equal(31f, btlUImanage.nowPos);
		Pass(Me(), 21);
		Assert.True(btlUImanage.reverseRun);
		Pass(cpu, 11, 21, 31, 41, 51);
		TestGame.Frames(3);
		Assert.Equal(1, btlUImanage.nowRank);

		Pass(Me(), Lap.Skip(3).ToArray());
		Assert.Equal(2, btlUImanage.nowLap);
		Assert.Equal(0, btlUImanage.nowRank);
		Pass(Me(), Lap);
		Assert.Equal(3, btlUImanage.nowLap);
		Assert.Equal(2, btlUImanage.messageNumber);
		Assert.False(btlUImanage.raceEnd);
		Pass(Me(), Lap);
		Assert.True(btlUImanage.raceEnd);
		Assert.Equal("1", PhotonNetwork.player.customProperties["rank"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinishingAMissionOpensTheResultAndTheMenuComesBackAfterTheAd()
	{
		Started(1, "1", 2);
		varMan.snglPrizeVal = 1500;
		varMan.snglExpVal = 100;
		varMan.snglSelectClass = 2;
		for (int l = 0; l < 3; l++) Pass(Me(), Lap);
		raceResult r = UnityEngine.Object.FindObjectsOfType<raceResult>().SingleOrDefault();
		Assert.Null(r);
		TestGame.Seconds(3.5f);
		r = TestGame.Find<raceResult>();
		Assert.Equal("1500bm", r.snglPrize.text);
		Assert.Equal("100exp", r.snglExp.text);
		Assert.Equal(11500, varMan.playerMoney);
		Assert.Equal(100, varMan.playerExp);
		Assert.Equal(3, varMan.polutionLv);
		Assert.True(r.singleUI.activeSelf);
		Assert.False(r.loadingUI.activeSelf);
		Assert.Equal(11500, KiiUser.CurrentUser.Bucket("myBasicData").Query(new KiiQuery()).Single().GetInt("playerMoney"));

		r.returnBtn();
		TestGame.Frames(1);
		Assert.Equal(6, Application.loadedLevel);
		Assert.True(btlUImanage.showAdsFlag);
		TestGame.Frames(2);
		Assert.False(btlUImanage.showAdsFlag);
		Assert.True(GameObject.Find("mainUI").activeSelf);
		Assert.Null(TestGame.Find<adsController>());
		Assert.Equal(2, varMan.playerLv);
		Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
	}

	[Fact]
	public void TheAdAfterARaceLetsTheScreenComeBack()
	{
		Started(1, "1", 2);
		varMan.playerLv = 10;
		config.gameLang = 1;
		for (int l = 0; l < 3; l++) Pass(Me(), Lap);
		TestGame.Seconds(3.5f);
		TestGame.Find<raceResult>().returnBtn();
		Advertisement.isSupported = true;
		TestGame.Frames(1);
		Assert.False(GameObject.Find("ads/../mainUI") != null);
		TestGame.Frames(1);
		Assert.True(Advertisement.isInitialized);
		TestGame.Frames(1);
		Assert.NotNull(GameObject.Find("mainUI"));
		Assert.NotNull(GameObject.Find("machineFrame"));
		Assert.False(btlUImanage.showAdsFlag);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void Dbg(int k)
	{
		Race(k, "1", 2);
		connects c = TestGame.Find<connects>();
		Console.WriteLine("run " + k + " " + string.Join(",", Engine.AllObjects().Select(g => g.name))); for (int i = 0; i < 12; i++) { TestGame.Seconds(0.5f); Console.WriteLine(i + " st=" + (c ? c.startTimer : -1) + " cnt=" + (c ? c.UICOUNT.activeSelf + "" : "-") + " me=" + (Me() ? Me().name : "-") + " start=" + btlUImanage.raceStart + " lvl=" + Application.loadedLevel); }
	}
}
