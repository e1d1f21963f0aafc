using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

// The mission controllers that scManager adds for varMan.singleModeSelected (by kind, each won and lost), the CPU
// drones and the boss they spawn, and the time attack.
public class MissionControllerTests
{
	static T None<T>(T o) where T : Object
	{
		Object.DestroyImmediate(o is Component ? ((Component)(Object)o).gameObject : o);
		return o;
	}

	// the race scene as connects leaves it after the count: the map's points "01".."99" (rank triggers of the course),
	// the player (its rank trigger), gameSys with scManager enabled; single mode, class 8, a 120 s limit
	static scManager Race(int mode, string map = "1", int playMode = 1)
	{
		TestGame.Fresh();
		btlUImanage.initilizeVariable();
		config.gameLang = config.wpLock = 0;
		config.noRespawn = config.moveStop = false;
		varMan.tutorialFlag[0] = "0";
		varMan.playMode = playMode;
		varMan.singleModeSelected = mode;
		varMan.selectMapCode = map;
		varMan.snglSelectClass = 8;
		varMan.snglTimeLimit = 120f;
		btlUImanage.maxLap = 99;
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("single", true, true, 1, new Hashtable(), null);
		Engine.SceneLoader = level =>
		{
			if (level != 3) { Host.Build(level); return; }
			GameObject course = new GameObject("course");
			for (int i = 1; i < 100; i++)
			{
				GameObject p = new GameObject(i.ToString("00"), typeof(BoxCollider));
				p.tag = "rankTrigger";
				p.transform.SetParent(course.transform, false);
				p.transform.position = new Vector3(i * 10f, 25f, 100f);
			}
			GameObject me = new GameObject("Player1", typeof(Rigidbody));
			me.tag = "myPlayer";
			me.AddComponent<PhotonView>().ownerId = 1;
			new GameObject("fireTarget").transform.SetParent(me.transform, false);
			GameObject rank = new GameObject("rankTrigger");
			rank.transform.SetParent(me.transform, false);
			rank.AddComponent<raceNowRank>().npasSc = None(new GameObject("none").AddComponent<ntPlayerAnimState>());
			GameObject sys = new GameObject("gameSys", typeof(scManager), typeof(PhotonView), typeof(UISc));
			sys.GetComponent<scManager>().failedUI = new GameObject("failedUI");
			sys.GetComponent<scManager>().failedUI.SetActive(false);
		};
		Engine.LoadScene(3);
		btlUImanage.raceStart = true;
		btlUImanage.sHealth = btlUImanage.sMaxHealth = 8000f;
		TestGame.Frames(3);
		return TestGame.Find<scManager>();
	}

	static GameObject Point(int n) { return GameObject.Find(n.ToString("00")); }
	static raceNowRank Ranker(GameObject g) { return g.transform.FindChild("rankTrigger").GetComponent<raceNowRank>(); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	static Vector3[] Spots(GameObject[] g) { return g.Select(x => x.transform.position).Select(p => new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), 100f)).OrderBy(p => p.x).ToArray(); }

	// passing the course's points 02..12 and back to 01: one lap
	static void Lap(raceNowRank r)
	{
		foreach (int n in Enumerable.Range(2, 11).Concat(new[] { 1 }))
		{
			Engine.Send(r, "OnTriggerEnter", Point(n).GetComponent<Collider>());
			TestGame.Frames(1);
		}
	}

	// a player's bullet hitting it
	static void Hit(GameObject target, float pow)
	{
		GameObject shot = new GameObject("shot");
		shot.SetActive(false);
		shot.tag = "bullet";
		shot.layer = 10;
		shot.AddComponent<bullet>().pow = pow;
		target.SendMessage("OnCollisionEnter", new Collision { gameObject = shot });
		TestGame.Frames(1);
	}

	// failed: FAILED shown, 3.5 s later back to the main menu with the race state reset and Photon left
	static void AssertFailed(scManager sc)
	{
		Assert.True(sc.failedUI.activeSelf);
		TestGame.Seconds(3f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
		TestGame.Seconds(0.6f);
		Assert.Equal(6, Application.loadedLevel);
		Assert.False(btlUImanage.raceStart);
		Assert.False(PhotonNetwork.offlineMode);
	}

	static void AssertWon(scManager sc)
	{
		TestGame.Seconds(4f);
		Assert.False(sc.failedUI.activeSelf);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TimeLimitMissionIsWonByBreakingEveryDroneInTime(bool win)
	{
		scManager sc = Race(3);
		Assert.NotNull(sc.GetComponent<TimedBreakRaceScene>());
		GameObject[] drones = Tagged("drone");
		Assert.Equal(new[] { 4, 8, 12, 16, 20, 28, 32, 36 }.Select(n => new Vector3(n * 10f, 3f, 100f)), Spots(drones));
		foreach (GameObject d in drones.Skip(win ? 0 : 1)) Hit(d, 5000f);
		Assert.Equal(4, btlUImanage.messageNumber);
		btlUImanage.runTime = win ? 100f : 121f;
		TestGame.Frames(1);
		if (win)
		{
			TestGame.Seconds(2.5f);
			Assert.Equal(100, btlUImanage.nowLap);
			AssertWon(sc);
			Assert.All(drones, d => Assert.True(d == null));
		}
		else
		{
			AssertFailed(sc);
			Assert.Equal(1, btlUImanage.nowLap);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BreakMissionCountsTheCpusBrokenAndThePlayersOwnBreaks(bool win)
	{
		scManager sc = Race(38);
		GameObject[] cpus = Tagged("Player");
		Assert.Equal(new[] { 3, 4, 5, 6 }.Select(n => new Vector3(n * 10f, 25f, 100f)), Spots(cpus));
		Assert.All(cpus, c => Assert.True(c.GetComponent<basicCPU>().notRaceMode));
		btlUImanage.sHealth = 0f;
		TestGame.Frames(1);
		btlUImanage.sHealth = 8000f;
		TestGame.Frames(1);
		Assert.False(sc.failedUI.activeSelf);
		if (win)
		{
			foreach (GameObject c in cpus) Hit(c, 9000f);
			TestGame.Seconds(2.5f);
			Assert.Empty(Tagged("Player"));
			TestGame.Seconds(2f);
			Assert.Equal(100, btlUImanage.nowLap);
			AssertWon(sc);
		}
		else
		{
			btlUImanage.sHealth = 0f;
			TestGame.Frames(2);
			AssertFailed(sc);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CpuRaceIsLostWhenACpuFinishesItsLapsFirst(bool win)
	{
		scManager sc = Race(2);
		Assert.Equal(3, btlUImanage.maxLap);
		Assert.Equal(3, config.wpLock);
		GameObject[] cpus = Tagged("Player");
		Assert.Equal(2, cpus.Length);
		Assert.All(cpus, c => Assert.False(c.GetComponent<basicCPU>().cpuEnabledAtk));
		raceNowRank me = Ranker(GameObject.FindGameObjectWithTag("myPlayer"));
		raceNowRank cpu = Ranker(cpus[0]);
		for (int lap = 0; lap < 3; lap++) Lap(win ? me : cpu);
		if (win)
		{
			Lap(cpu);
			Assert.Equal(4, btlUImanage.nowLap);
			Assert.False(btlUImanage.raceEnd);
			btlUImanage.raceEnd = true;
			Assert.Equal(0, btlUImanage.nowRank);
			AssertWon(sc);
		}
		else
		{
			Assert.True(btlUImanage.raceEnd);
			Assert.Equal(1, btlUImanage.nowLap);
			TestGame.Frames(3);
			Assert.Equal(1, btlUImanage.nowRank);
			AssertFailed(sc);
			Assert.Equal(0, config.wpLock);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BossMissionIsWonWhenTheBossHealthRunsOut(bool win)
	{
		scManager sc = Race(73, "10");
		Assert.Null(GameObject.FindGameObjectWithTag("boss"));
		TestGame.Seconds(0.6f);
		GameObject boss = GameObject.FindGameObjectWithTag("boss");
		Assert.Equal(60000f, btlUImanage.bossHealth);
		Assert.Equal(1, varMan.bossMode);
		Hit(boss, 40100f);
		Assert.Equal(20000f, btlUImanage.bossHealth);
		if (win)
		{
			Hit(boss, 90000f);
			Assert.Equal(0f, btlUImanage.bossHealth);
			TestGame.Frames(1);
			Assert.EndsWith("bs02 ブレイク！", sc.GetComponent<UISc>().breakLabel.text);
			TestGame.Seconds(4.5f);
			Assert.Null(GameObject.FindGameObjectWithTag("boss"));
			TestGame.Seconds(2f);
			Assert.Equal(100, btlUImanage.nowLap);
			AssertWon(sc);
		}
		else
		{
			btlUImanage.runTime = 121f;
			TestGame.Frames(1);
			AssertFailed(sc);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TutorialReleasesTheCpusOnLapTwoAndTheirWeaponsOnLapThree(bool win)
	{
		scManager sc = Race(1);
		basicCPU[] cpus = Tagged("Player").Select(c => c.GetComponent<basicCPU>()).ToArray();
		Assert.All(cpus, c => Assert.False(c.enabled || c.cpuEnabledAtk || !c.GetComponent<Rigidbody>().isKinematic));
		raceNowRank me = Ranker(GameObject.FindGameObjectWithTag("myPlayer"));
		Lap(me);
		Assert.Equal(1, showMessage.tmpNum);
		Assert.True(config.moveStop);
		Assert.All(cpus, c => Assert.True(c.enabled && !c.cpuEnabledAtk && !c.GetComponent<Rigidbody>().isKinematic));
		Lap(me);
		Assert.Equal(2, showMessage.tmpNum);
		Assert.All(cpus, c => Assert.True(c.cpuEnabledAtk));
		if (win) Lap(me);
		else for (int lap = 0; lap < 3; lap++) Lap(Ranker(cpus[0].gameObject));
		btlUImanage.raceEnd = true;
		TestGame.Frames(3);
		if (win) AssertWon(sc);
		else AssertFailed(sc);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DroneRaceSpawnsDronesThatRaceForTheRank(bool win)
	{
		scManager sc = Race(55);
		GameObject[] drones = Tagged("drone");
		Assert.Equal(new[] { 12, 31, 52, 71 }.Select(n => new Vector3(n * 10f, 35f, 100f)), Spots(drones));
		Assert.Equal(2, btlUImanage.maxLap);
		raceNowRank me = Ranker(GameObject.FindGameObjectWithTag("myPlayer"));
		raceNowRank drone = Ranker(drones[0]);
		Lap(win ? me : drone);
		Lap(win ? me : drone);
		if (win) btlUImanage.raceEnd = true;
		Assert.True(btlUImanage.raceEnd);
		TestGame.Frames(3);
		Assert.Equal(win ? 0 : 1, btlUImanage.nowRank);
		if (win) AssertWon(sc);
		else AssertFailed(sc);
	}
}
