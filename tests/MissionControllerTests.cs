/*
 * Builds race scenes for single missions, either by hand (Race: 99 numbered checkpoints, the
 * player and gameSys) or as the game builds them (Lobby), and plays them by sending checkpoint
 * touches, bullet hits, gamepad presses and clock changes. Most mission tests end in AssertWon or
 * AssertFailed: the result panel opened by racingManage, or the FAILED panel and the way back to
 * the menu. Spawn places are compared with the checkpoints by rounded position, so a drone at
 * point 4 is expected at (40, y, 100).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The mission controllers that scManager adds for varMan.singleModeSelected, by kind, each won and lost; the CPU
// drones and the boss that they spawn; the time attack. Hits and checkpoints are sent as the physics would send them.
public class MissionControllerTests
{
	static T None<T>(T o) where T : Object
	{
		// The object is destroyed at once but its reference is returned, so the field it fills
		// holds an object that compares equal to null.
		Object.DestroyImmediate(o is Component ? ((Component)(Object)o).gameObject : o);
		return o;
	}

	// the race scene as connects leaves it after the count: the map's points "01".."99" (the course's rank triggers),
	// the player (its rank trigger), gameSys with scManager, racingManage and UISc enabled, the result panel hidden
	static scManager Race(int mode, string map = "1", int playMode = 1, int cls = 8)
	{
		TestGame.Fresh();
		varMan.playMode = playMode;
		varMan.singleModeSelected = mode;
		varMan.selectMapCode = map;
		varMan.snglSelectClass = cls;
		varMan.snglTimeLimit = 120f;
		btlUImanage.maxLap = 99;
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("single", true, true, 1, new Hashtable(), null);
		PhotonNetwork.player.customProperties["ready"] = "2";
		Engine.SceneLoader = level =>
		{
			// Every level but 3 is built the game's way; scene 3 gets the hand-made race below.
			if (level != 3) { Host.Build(level); return; }
			GameObject course = new GameObject("course");
			for (int i = 1; i < 100; i++)
			{
				GameObject p = new GameObject(i.ToString("00"), typeof(BoxCollider));
				p.tag = "rankTrigger";
				p.GetComponent<BoxCollider>().isTrigger = true;
				p.transform.SetParent(course.transform, false);
				// Point i sits at x = 10 · i, height 25, z 100, e.g. "04" at (40, 25, 100); Points
				// and Spots rely on this layout.
				p.transform.position = new Vector3(i * 10f, 25f, 100f);
			}
			GameObject me = new GameObject("Player1", typeof(Rigidbody));
			me.tag = "myPlayer";
			me.AddComponent<PhotonView>().ownerId = 1;
			new GameObject("fireTarget").transform.SetParent(me.transform, false);
			GameObject rank = new GameObject("rankTrigger");
			rank.transform.SetParent(me.transform, false);
			rank.AddComponent<raceNowRank>().npasSc = None(new GameObject("none").AddComponent<ntPlayerAnimState>());
			GameObject sys = new GameObject("gameSys", typeof(scManager), typeof(racingManage), typeof(PhotonView), typeof(UISc));
			GameObject failed = sys.GetComponent<scManager>().failedUI = new GameObject("failedUI");
			GameObject result = new GameObject("result");
			failed.SetActive(false);
			result.SetActive(false);
			sys.GetComponent<racingManage>().result = result.AddComponent<raceResult>();
		};
		Engine.LoadScene(3);
		btlUImanage.raceStart = true;
		// The race is marked started with 8000 health before three frames let the mission
		// controller start and spawn.
		btlUImanage.sHealth = btlUImanage.sMaxHealth = 8000f;
		TestGame.Frames(3);
		return TestGame.Find<scManager>();
	}

	static GameObject Me() { return GameObject.FindGameObjectWithTag("myPlayer"); }
	static GameObject Point(int n) { return GameObject.Find(n.ToString("00")); }
	static raceNowRank Ranker(GameObject g) { return g.transform.FindChild("rankTrigger").GetComponent<raceNowRank>(); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// Rounding x and y, forcing z to 100 and sorting by x makes spawned objects compare equal to
	/// Points whatever their spawn order or small offsets.
	/// </summary>
	static Vector3[] Spots(GameObject[] g) { return g.Select(x => x.transform.position).Select(p => new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), 100f)).OrderBy(p => p.x).ToArray(); }
	static Vector3[] Points(float y, params int[] n) { return n.Select(i => new Vector3(i * 10f, y, 100f)).ToArray(); }

	static void Until(Func<bool> done, float seconds = 10f)
	{
		// Waits at most seconds · 30 frames, 300 by default, and stops at the first frame where
		// done holds; callers assert afterwards, so a timeout shows as a failed assert.
		for (int i = 0; i < seconds * 30f && !done(); i++) TestGame.Frames(1);
	}

	// passing the course's points 02..12 and back to 01: one lap
	static void Lap(GameObject machine)
	{
		// Range(2, 11) yields 2 to 12; touching 01 last closes the lap, each touch in its own
		// frame.
		foreach (int n in Enumerable.Range(2, 11).Concat(new[] { 1 }))
		{
			Host.Touch(Ranker(machine).gameObject, Point(n));
			TestGame.Frames(1);
		}
	}

	// a player's bullet hitting it
	static void Hit(GameObject target, float pow)
	{
		GameObject shot = new GameObject("shot");
		// The shot is never activated; it reaches the target only through Host.Touch, tagged
		// bullet on layer 10 with the given pow.
		shot.SetActive(false);
		shot.tag = "bullet";
		shot.layer = 10;
		shot.AddComponent<bullet>().pow = pow;
		Host.Touch(target, shot);
		TestGame.Frames(1);
	}

	// failed: FAILED shown and no win, 3.5 s later back to the main menu with the race state reset, the respawn back
	// on and Photon left
	static void AssertFailed(scManager sc)
	{
		TestGame.Frames(3);
		Assert.True(sc.failedUI.activeSelf);
		TestGame.Seconds(3f);
		Assert.Equal(3, Application.loadedLevel);
		// Three seconds after FAILED the scene has not left yet, and the mission's won value of
		// nowLap, 100, is absent; 0.6 s more bring the menu.
		Assert.NotEqual(100, btlUImanage.nowLap);
		Assert.Empty(Engine.Errors);
		TestGame.Seconds(0.6f);
		Assert.Equal(6, Application.loadedLevel);
		Assert.False(btlUImanage.raceStart);
		Assert.False(config.noRespawn);
		Assert.False(PhotonNetwork.offlineMode);
	}

	// won: the race ends first and racingManage opens the result
	static void AssertWon(scManager sc)
	{
		GameObject result = sc.GetComponent<racingManage>().result.gameObject;
		Until(() => result.activeSelf);
		Assert.True(result.activeSelf);
		// A won race has nowRank 0; the lost CPU and drone races show 1.
		Assert.True(btlUImanage.raceEnd);
		Assert.Equal(0, btlUImanage.nowRank);
		Assert.False(sc.failedUI.activeSelf);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	// the race scene as play/ builds it, as the lobby leaves it for a single mission
	static scManager Lobby(int mode)
	{
		TestGame.Start(3);
		varMan.playMode = 1;
		varMan.singleModeSelected = mode;
		varMan.selectMapCode = "1";
		varMan.snglSelectClass = 8;
		varMan.snglTimeLimit = 120f;
		btlUImanage.mapName = "course/stage01";
		btlUImanage.maxLap = 99;
		// The player's properties are set as the lobby leaves them before the offline room is
		// made, and the scene runs until raceStart, up to 15 s.
		PhotonNetwork.SetPlayerCustomProperties(new Hashtable { { "ready", "0" }, { "pID", "1" }, { "time", "00" }, { "rank", "0" }, { "parts", varMan.prtsCode }, { "col", varMan.prtsColor } });
		PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("single", true, true, 1, new Hashtable(), null);
		Until(() => btlUImanage.raceStart, 15f);
		return TestGame.Find<scManager>();
	}

	[Fact]
	public void MissionFromTheLobbyEndsInTheResult()
	{
		scManager sc = Lobby(3);
		Assert.NotNull(sc.GetComponent<TimedBreakRaceScene>());
		GameObject[] drones = Tagged("drone");
		// Drones appear above points 04 to 36, 24 skipped, at height 3; both sides are sorted by
		// x.
		Assert.Equal(new[] { "04", "08", "12", "16", "20", "28", "32", "36" }.Select(n => GameObject.Find(n).transform.position).Select(p => new Vector3(p.x, 3f, p.z)).OrderBy(p => p.x),
			drones.Select(d => d.transform.position).OrderBy(p => p.x));
		foreach (GameObject d in drones) Hit(d, 3000f);
		AssertWon(sc);
		Assert.Equal(100, btlUImanage.nowLap);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TimeLimitMissionIsWonByBreakingEveryDroneInTime(bool win)
	{
		scManager sc = Race(3, cls: 1);
		Assert.NotNull(sc.GetComponent<TimedBreakRaceScene>());
		GameObject[] drones = Tagged("drone");
		Assert.Equal(Points(3f, 4, 8, 12, 16, 20, 28, 32, 36), Spots(drones));
		// Class 1 drones break at 1500, and a loss leaves the first drone whole; messageNumber 4
		// is what a drone break leaves shown.
		foreach (GameObject d in drones.Skip(win ? 0 : 1)) Hit(d, 1500f);
		Assert.Equal(4, btlUImanage.messageNumber);
		// 160 s of run time is not yet a failure with a drone left; 163 s is.
		btlUImanage.runTime = 160f;
		TestGame.Frames(1);
		Assert.False(sc.failedUI.activeSelf);
		if (win)
		{
			AssertWon(sc);
			Assert.Equal(100, btlUImanage.nowLap);
			Assert.All(drones, d => Assert.True(d == null));
		}
		else
		{
			btlUImanage.runTime = 163f;
			TestGame.Frames(1);
			AssertFailed(sc);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BreakMissionCountsTheCpusBrokenAndThePlayersOwnBreaks(bool win)
	{
		scManager sc = Lobby(38);
		GameObject[] cpus = Tagged("Player");
		// The four CPUs stand at points 03 to 06, height 25, with notRaceMode set.
		Assert.Equal(new[] { 3, 4, 5, 6 }.Select(n => Point(n).transform.position).Select(p => new Vector3(p.x, 25f, p.z)), cpus.Select(c => c.transform.position));
		Assert.All(cpus, c => Assert.True(c.GetComponent<basicCPU>().notRaceMode));
		Host.Touch(Ranker(Me()).gameObject, Point(2));
		// Holding JoystickButton1 for two frames breaks the player's own machine, which stays
		// kinematic until it comes back.
		Input.SetKey(KeyCode.JoystickButton1, true);
		TestGame.Frames(2);
		Input.SetKey(KeyCode.JoystickButton1, false);
		Vector3 brokeAt = Me().transform.position;
		Until(() => !Me().GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(brokeAt, Me().transform.position);	// the mission's noRespawn: it comes back where it broke
		TestGame.Frames(2);
		// Coming back restores sHealth to the machine's maxHealth without failing the mission.
		Assert.Equal(Me().GetComponentInChildren<playerStatus>().maxHealth, btlUImanage.sHealth);
		Assert.False(sc.failedUI.activeSelf);
		if (win)
		{
			foreach (GameObject c in cpus) Hit(c, 9000f);
			TestGame.Seconds(2.2f);
			Assert.Empty(Tagged("Player"));
			AssertWon(sc);
			Assert.Equal(100, btlUImanage.nowLap);
		}
		else
		{
			// A second self-break loses the mission.
			Input.SetKey(KeyCode.JoystickButton1, true);
			TestGame.Frames(2);
			Input.SetKey(KeyCode.JoystickButton1, false);
			AssertFailed(sc);
		}
	}

	// the player's machine breaks while the mission's two drones, just hit, break down: the mission stays lost
	[Fact]
	public void TwoDroneMissionStaysLostOnceThePlayerBroke()
	{
		scManager sc = Lobby(72);
		Assert.True(config.noRespawn);
		// Both drones take 9000 and get 1.5 s to break down before the player self-breaks.
		foreach (GameObject c in Tagged("Player")) Hit(c, 9000f);
		TestGame.Seconds(1.5f);
		Input.SetKey(KeyCode.JoystickButton1, true);
		TestGame.Frames(2);
		Input.SetKey(KeyCode.JoystickButton1, false);
		AssertFailed(sc);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CpuRaceIsLostWhenACpuFinishesItsLapsFirst(bool win)
	{
		scManager sc = Race(2);
		// Mode 2 limits the race to 3 laps and sets wpLock 3, which a loss sets back to 0.
		Assert.Equal(3, btlUImanage.maxLap);
		Assert.Equal(3, config.wpLock);
		GameObject[] cpus = Tagged("Player");
		Assert.Equal(2, cpus.Length);
		Assert.All(cpus, c => Assert.False(c.GetComponent<basicCPU>().cpuEnabledAtk));
		// In the win a CPU's single lap does not stop the player's three laps from winning at
		// nowLap 4; in the loss the CPU's three laps end the race with the player on lap 1.
		if (win) Lap(cpus[0]);
		for (int lap = 0; lap < 3; lap++) Lap(win ? Me() : cpus[0]);
		if (win)
		{
			Assert.Equal(4, btlUImanage.nowLap);
			AssertWon(sc);
		}
		else
		{
			Assert.True(btlUImanage.raceEnd);
			Assert.Equal(1, btlUImanage.nowLap);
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
		// The boss spawns only after about 0.6 s, with 60000 health and bossMode 1; the first hit
		// leaves 20000 and shows optionalObj01 and 04.
		Assert.Null(GameObject.FindGameObjectWithTag("boss"));
		TestGame.Seconds(0.6f);
		bossCPU boss = GameObject.FindGameObjectWithTag("boss").GetComponent<bossCPU>();
		Assert.Equal(60000f, btlUImanage.bossHealth);
		Assert.Equal(1, varMan.bossMode);
		Hit(boss.gameObject, 40100f);
		Assert.Equal(20000f, btlUImanage.bossHealth);
		TestGame.Frames(1);
		Assert.True(boss.optionalObj01.activeSelf && boss.optionalObj04.activeSelf);
		if (win)
		{
			Hit(boss.gameObject, 90000f);
			// Health stops at 0; the break shows its label and particles, hides the mesh after 1 s
			// and destroys the boss about 4.2 s after the break.
			Assert.Equal(0f, btlUImanage.bossHealth);
			TestGame.Frames(1);
			Assert.Equal("bs02 ブレイク！", sc.GetComponent<UISc>().breakLabel.text);
			Assert.True(boss.particleObj.activeSelf);
			TestGame.Seconds(1f);
			Assert.False(boss.GetComponentInChildren<MeshRenderer>().enabled);
			TestGame.Seconds(3.2f);
			Assert.True(boss == null);
			AssertWon(sc);
			Assert.Equal(100, btlUImanage.nowLap);
		}
		else
		{
			// With the boss alive, 121 s of run time fails the mission.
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
		// Before the first lap every CPU is disabled, unable to attack and kinematic.
		Assert.All(cpus, c => Assert.False(c.enabled || c.cpuEnabledAtk || !c.GetComponent<Rigidbody>().isKinematic));
		Lap(Me());
		// Lap one shows message 1, sets moveStop and releases the CPUs without weapons; lap two
		// shows message 2 and enables their attacks.
		Assert.Equal(1, showMessage.tmpNum);
		Assert.True(config.moveStop);
		Assert.All(cpus, c => Assert.True(c.enabled && !c.cpuEnabledAtk && !c.GetComponent<Rigidbody>().isKinematic));
		Lap(Me());
		Assert.Equal(2, showMessage.tmpNum);
		Assert.All(cpus, c => Assert.True(c.cpuEnabledAtk));
		if (win)
		{
			Lap(Me());
			AssertWon(sc);
		}
		else
		{
			for (int lap = 0; lap < 3; lap++) Lap(cpus[0].gameObject);
			AssertFailed(sc);
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DroneRaceSpawnsDronesThatRaceForTheRank(bool win)
	{
		scManager sc = Race(55);
		GameObject[] drones = Tagged("drone");
		// Four drones wait at points 12, 31, 52 and 71, height 35, and race 2 laps like the
		// player.
		Assert.Equal(Points(35f, 12, 31, 52, 71), Spots(drones));
		Assert.Equal(2, btlUImanage.maxLap);
		if (win) Lap(drones[0]);
		Lap(win ? Me() : drones[0]);
		Lap(win ? Me() : drones[0]);
		if (win) AssertWon(sc);
		else
		{
			Assert.True(btlUImanage.raceEnd);
			Assert.Equal(1, btlUImanage.nowRank);
			AssertFailed(sc);
		}
	}

	[Fact]
	public void CpusSteerToTheNextPointAttackTheLeaderAndRespawnAfterABreak()
	{
		scManager sc = Race(4);
		GameObject cpu = Tagged("Player").OrderBy(c => c.transform.position.x).First();
		basicCPU ai = cpu.GetComponent<basicCPU>();
		Rigidbody body = cpu.GetComponent<Rigidbody>();
		// Sent on from point 5 the CPU turns with positive yaw; moved to x 300 and sent to point
		// 20 at x 200, it turns the other way.
		Host.Touch(cpu.GetComponentInChildren<triggerReturn>().gameObject, Point(5));
		TestGame.Frames(2);
		Assert.True(body.angularVelocity.y > 0f);
		cpu.transform.position = new Vector3(300f, 2.5f, 0f);
		Host.Touch(cpu.GetComponentInChildren<triggerReturn>().gameObject, Point(20));
		TestGame.Frames(10);
		Assert.True(body.angularVelocity.y < 0f);
		// a point between the numbered checkpoints is none, also where the device writes decimals with a comma
		GameObject half = new GameObject("20.5", typeof(BoxCollider));
		half.tag = "rankTrigger";
		half.GetComponent<BoxCollider>().isTrigger = true;
		half.transform.SetParent(Point(20).transform.parent, false);
		CultureInfo.CurrentCulture = TestGame.CommaDecimals();
		// This touch happens under comma decimals; the later respawn at point 20 shows that "20.5"
		// did not replace it as the CPU's checkpoint.
		Host.Touch(cpu.GetComponentInChildren<triggerReturn>().gameObject, half);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		Until(() =>
		{
			// The player is moved 60 ahead of the CPU each frame, for up to 4 s, until it fires;
			// its target is then the player's fireTarget and its shots carry pow 210, targetID
			// 123456 and layer 8.
			Me().transform.position = cpu.transform.position + cpu.transform.forward * 60f;
			return Object.FindObjectsOfType<bullet>().Any(b => b.bulletOwnerName == cpu.name);
		}, 4f);
		Assert.Equal(Me().transform.FindChild("fireTarget").gameObject, ai.playerGo);
		bullet[] shots = Object.FindObjectsOfType<bullet>().Where(b => b.bulletOwnerName == cpu.name).ToArray();
		Assert.NotEmpty(shots);
		Assert.All(shots, b => Assert.True(b.pow == 210f && b.targetID == 123456 && b.gameObject.layer == 8));

		Hit(cpu, 9000f);
		TestGame.Frames(1);
		// A 9000 hit breaks the CPU with its label and message 3; it stays kinematic past 7.8 s
		// and within 0.5 s more comes back at point 20 with full health.
		Assert.Equal(ai.cpuName + " ブレイク！", sc.GetComponent<UISc>().breakLabel.text);
		Assert.Equal(3, btlUImanage.messageNumber);
		Assert.True(body.isKinematic);
		TestGame.Seconds(7.8f);
		Assert.True(body.isKinematic);
		Until(() => !body.isKinematic, 0.5f);
		Assert.Equal(ai.maxHealth, ai.health);
		Assert.Equal(Point(20).transform.position, cpu.transform.position);
		Assert.False(body.isKinematic);

		// A drone02b placed 30 ahead fires shots of pow 300; a 3000 hit untags it at once and
		// destroys it within 3.1 s.
		GameObject drone = (GameObject)Object.Instantiate(Resources.Load("cpu/drone02b"), cpu.transform.position + new Vector3(0f, 0f, 30f), Quaternion.identity);
		Until(() => Object.FindObjectsOfType<bullet>().Any(b => b.bulletOwnerName == drone.name), 3f);
		Assert.Contains(Object.FindObjectsOfType<bullet>(), b => b.bulletOwnerName == drone.name && b.pow == 300f && b.targetID == 123456);
		Hit(drone, 3000f);
		Assert.Equal("Untagged", drone.tag);
		Assert.Equal(4, btlUImanage.messageNumber);
		TestGame.Seconds(3.1f);
		Assert.True(drone == null);
		Assert.Empty(Engine.Errors);
	}

	// a CPU's weapon of each kind fires on its own timer, the player kept behind it out of its aim: a trailing CPU lays
	// its trap or sanctuary after 18 s, the assist unit and the arm of type 4 (on a CPU ahead) after their first delay of
	// 1 s, and the leader's arm of type 8 fires in bursts with a pause of 3 s
	[Theory]
	[InlineData(3, true, false, 18f, 21f)]
	[InlineData(15, true, false, 18f, 21f)]
	[InlineData(4, true, false, 1f, 4f)]
	[InlineData(4, false, true, 1f, 4f)]
	[InlineData(8, false, true, 0f, 75f)]
	public void CpuWeaponsFireOnTheirTimers(int type, bool assist, bool ahead, float delay, float seconds)
	{
		Race(4);
		GameObject cpu = (GameObject)Object.Instantiate(Resources.Load("cpu/cpu02"), new Vector3(0f, 2.5f, 40f), Quaternion.identity);
		// The name lets its shots be picked out by bulletOwnerName.
		cpu.name = "7000";
		cpuWeapon w = cpu.transform.FindChild("armL").GetComponent<cpuWeapon>();
		// The left arm is set to the kind under test; type 15 is the sanctuary variant of the
		// trap, and trap01 the bullet laid.
		w.wType = type; w.assistWep = assist; w.leftWep = !assist; w.spTrapSanc = type == 15;
		w.AssistAmmoCount = 2; w.wBulletName = "trap01";
		TestGame.Frames(1);
		if (ahead) Host.Touch(Ranker(cpu).gameObject, Point(2));
		float start = Time.time;
		HashSet<bullet> seen = new HashSet<bullet>();
		List<float> shots = new List<float>();
		for (int i = 0; i < seconds * 30f; i++)
		{
			// The player stays 60 behind, out of the CPU's aim; bullet01 clones are left out and
			// the set records each bullet once, at the time first seen.
			Me().transform.position = cpu.transform.position - cpu.transform.forward * 60f;
			TestGame.Frames(1);
			foreach (bullet b in Object.FindObjectsOfType<bullet>().Where(b => b.bulletOwnerName == cpu.name && b.name != "bullet01(Clone)" && seen.Add(b)))
				shots.Add(Time.time - start);
		}
		Assert.NotEmpty(shots);
		// The first shot must come within 3 s after the kind's delay, e.g. 18 to 21 s for a trap;
		// for type 8 some gap between shots must exceed 2.9 s, the burst pause.
		Assert.InRange(shots[0], delay, delay + 3f);
		if (type == 8) Assert.Contains(shots.Skip(1).Zip(shots, (b, a) => b - a), gap => gap > 2.9f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimeAttackCountsTheDronesBrokenUntilTheFinish()
	{
		scManager sc = Race(0, "1", 2);
		Assert.NotNull(sc.GetComponent<scTimeatk>());
		btlUImanage.maxLap = 2;
		GameObject[] drones = Tagged("drone");
		// Time attack spawns eight drones at points 05 to 55, height 3, and sets the class to 3;
		// three breaks at 2100 are counted and the finish keeps the count.
		Assert.Equal(Points(3f, 5, 15, 25, 35, 40, 45, 50, 55), Spots(drones));
		Assert.Equal(3, varMan.snglSelectClass);
		foreach (GameObject d in drones.Take(3)) Hit(d, 2100f);
		TestGame.Frames(3);
		Assert.Equal(3, varMan.tatkBreakCount);
		Lap(Me());
		Lap(Me());
		AssertWon(sc);
		Assert.Equal(3, varMan.tatkBreakCount);
	}

	[Fact]
	public void TimeAttackInTheArenaKeepsFiveDronesAndEndsAfterFifteenBreaks()
	{
		scManager sc = Race(0, "6", 2);
		// The arena's drones appear after about 0.6 s and each break is replaced, keeping five,
		// until the fifteenth ends the race, zeroes the count and sets ready back to "0".
		TestGame.Seconds(0.6f);
		Assert.Equal(5, Tagged("drone").Length);
		for (int i = 0; i < 14; i++)
		{
			Hit(Tagged("drone")[0], 99999f);
			TestGame.Seconds(0.2f);
		}
		Assert.Equal(5, Tagged("drone").Length);
		Assert.Equal(14, varMan.tatkBreakCount);
		Assert.True(btlUImanage.raceStart);
		Hit(Tagged("drone")[0], 99999f);
		TestGame.Seconds(0.2f);
		Assert.True(btlUImanage.raceEnd);
		Assert.False(btlUImanage.raceStart);
		Assert.Equal(0, varMan.tatkBreakCount);
		Assert.Equal("0", PhotonNetwork.player.customProperties["ready"]);
		Until(() => sc.GetComponent<racingManage>().result.gameObject.activeSelf);
		Assert.True(sc.GetComponent<racingManage>().result.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
