using System;
using System.Globalization;
using System.Linq;
using ExitGames.Client.Photon;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The race scene (3) from the start that the lobby leaves: a room (offline, or online in the in-process lobby) with the
// player's properties, the mode, course and mission chosen. Checkpoints and hits are sent as the physics would send them.
public class RaceTests
{
	// what lobbyMain sets before it loads the race scene: online (mode 0) joins a room of the in-process lobby
	internal static void Race(int mode, string map = "1", int mission = 0, int maxLap = 3, bool fresh = true, string course = "course/stage01")
	{
		// A fresh start resets varMan, so a test that sets parts or options does it after Race and
		// before Go; the machine is only built once the scene has run a few seconds.
		if (fresh) TestGame.Fresh();
		varMan.playMode = mode;
		varMan.selectMapCode = map;
		varMan.singleModeSelected = mission;
		varMan.snglTimeLimit = 300f;
		btlUImanage.mapName = course;
		btlUImanage.maxLap = maxLap;
		PhotonNetwork.playerName = varMan.playerName;
		// These are the properties the race scene reads for each player; "parts" and "col" are
		// taken from varMan now, so a later change to varMan does not reach them.
		PhotonNetwork.SetPlayerCustomProperties(new Hashtable { { "ready", "0" }, { "pID", "1" }, { "ping", "0" }, { "time", "00" }, { "rank", "0" }, { "parts", varMan.prtsCode }, { "col", varMan.prtsColor } });
		if (mode == 0)
		{
			// Online play needs a connection before CreateRoom; offline mode lets CreateRoom
			// succeed without one.
			PhotonNetwork.ConnectUsingSettings(config.gameVer);
			TestGame.Frames(1);
		}
		else PhotonNetwork.offlineMode = true;
		PhotonNetwork.CreateRoom("race", true, true, 5, new Hashtable { { "map", map } }, null);
		TestGame.Frames(1);
		Engine.LoadScene(3);
	}

	// the countdown; a new player's first battle then opens with the tutorial's messages, which the player steps through
	internal static void Go()
	{
		// This waits up to 600 frames for the countdown, then fails if the race has still not
		// started.
		for (int i = 0; i < 600 && !btlUImanage.raceStart; i++) TestGame.Frames(1);
		Assert.True(btlUImanage.raceStart);
		TestGame.Messages();
	}

	static void Started(int mode, string map = "1", int mission = 0, int maxLap = 3, bool fresh = true)
	{
		Race(mode, map, mission, maxLap, fresh);
		Go();
	}

	// a weapon key held for a moment: one bullet, owned by this player's machine
	static bullet Fire(KeyCode key)
	{
		Input.SetKey(key, true);
		TestGame.Frames(3);
		Input.SetKey(key, false);
		// Single fails if the key made no bullet or more than one.
		bullet shot = UnityEngine.Object.FindObjectsOfType<bullet>().Single();
		Assert.Equal("Player1", shot.name);
		Assert.Same(PhotonNetwork.player, shot.bulletOwner);
		return shot;
	}

	static void Finish(int laps)
	{
		for (int l = 0; l < laps; l++) Pass(Me(), Lap);
		// The result screen opens 3.5 s after the finish line, not at once.
		TestGame.Seconds(3.5f);
	}

	// another player's machine, as PUN makes it from that player's instantiation: its views are that player's
	static GameObject Remote(int owner, string posState)
	{
		GameObject prefab = (GameObject)Resources.Load("Player");
		PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
		// The prefab asset is shared, so its views are given this owner only for this clone. They
		// are set back to 0 so a later instantiation, this player's own machine included, is not
		// taken for that player's.
		foreach (PhotonView v in views) v.ownerId = owner;
		// Each remote machine is placed 4 units per owner along x, so machines of different owners
		// never start on top of each other.
		GameObject g = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(owner * 4f, 0f, 0f), Quaternion.identity);
		foreach (PhotonView v in views) v.ownerId = 0;
		TestGame.Frames(1);
		Receive(g, 1, posState);
		TestGame.Frames(8);
		return g;
	}

	// what that player's view sends each time: its move state, and its lap and checkpoint
	static void Receive(GameObject g, int moveState, string posState)
	{
		// A reading stream: the view takes these values as if they had come from that player's
		// machine.
		PhotonStream s = new PhotonStream(false);
		s.SendNext(moveState);
		s.SendNext(posState);
		Engine.Send(g.GetComponentInChildren<ntPlayerAnimState>(), "OnPhotonSerializeView", s, new PhotonMessageInfo());
	}

	static GameObject Me() { return GameObject.FindGameObjectWithTag("myPlayer"); }
	static playerStatus Status() { return Me().GetComponentInChildren<playerStatus>(); }

	// the rank trigger of a machine touches the course's checkpoints, one a frame
	static void Pass(GameObject machine, params int[] points)
	{
		foreach (int p in points)
		{
			// The course names its checkpoints with at least two digits, so checkpoint 1 is found
			// as "01" and 171 as "171".
			Host.Touch(machine.transform.FindChild("rankTrigger").gameObject, GameObject.Find(p.ToString("00")));
			TestGame.Frames(1);
		}
		// One more frame after the last touch so the lap and rank the touches change are counted
		// before the caller reads them.
		TestGame.Frames(1);
	}

	/// <summary>
	/// Eighteen checkpoints make one lap: 11, 21, … 171 in steps of 10, then 1, which closes it.
	/// </summary>
	static readonly int[] Lap = Enumerable.Range(0, 17).Select(k => 11 + k * 10).Concat(new[] { 1 }).ToArray();

	static void Hit(GameObject by, string name, int layer, string tag)
	{
		by.name = name; by.layer = layer; by.tag = tag;
		Host.Touch(Me(), by);
		TestGame.Frames(2);
	}

	static GameObject Shot(float pow)
	{
		GameObject b = new GameObject("shot");
		new GameObject("blt", typeof(MeshRenderer)).transform.SetParent(b.transform, false);
		b.AddComponent<bullet>().pow = pow;
		b.GetComponent<bullet>().lifeTime = 99999f;
		return b;
	}

	/// <summary>
	/// The controller named for each mode and mission must be on gameSys once the race starts.
	/// </summary>
	[Theory]
	[InlineData(1, 2, "LapLimitRaceScene")]
	[InlineData(2, 0, "scTimeatk")]
	[InlineData(99, 0, "sc00testPlay")]
	public void RaceStartsAfterTheCountdown(int mode, int mission, string controller)
	{
		Race(mode, "1", mission);
		connects c = TestGame.Find<connects>();
		// At 2.5 s the course is there but the machine is not; by 4 s it is.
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
		Assert.True(c.UICOUNT.activeSelf);
		Assert.False(btlUImanage.raceStart);
		// The countdown takes about 8 s more after the machine appears.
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
		Assert.Empty(Engine.Errors);
	}

	// a friend match from the main menu: the lobby makes the room, whose master moves it on to the race on the room's
	// course, started online; back in the menu, a second match makes the room again
	[Fact]
	public void OnlineRoomMovesOnToTheRace()
	{
		TestGame.Start(6);
		TestGame.Frames(1);
		foreach (string course in new[] { "course/stage03", "course/stage01" })
		{
			// btacCourse04fr leads to course/stage03, as the mapName assertion below requires.
			if (course == "course/stage03") TestGame.Find<mainMenu>().btacCourse04fr();
			else TestGame.Find<mainMenu>().btacCourse01fr();
			// This waits up to 10 frames for the lobby scene (2) before the room is checked.
			for (int i = 0; i < 10 && Application.loadedLevel != 2; i++) TestGame.Frames(1);
			TestGame.Frames(1);
			Assert.NotNull(TestGame.Find<roomMain>());
			Go();
			Assert.Equal(3, Application.loadedLevel);
			Assert.Equal(course, btlUImanage.mapName);
			Assert.Equal(PeerState.Joined, PhotonNetwork.connectionStateDetailed);
			Assert.Equal("1", PhotonNetwork.player.customProperties["ready"]);
			Assert.True(Status().maxHealth > 0f && Status().LarmSc.pow > 0f);
			// Returning goes to the menu, so the next pass of the loop makes a new room.
			Host.Live<raceResult>().returnBtn();
			TestGame.Frames(1);
		}
		Assert.Empty(Engine.Errors);
	}

	// the tutorial race's guidance, stepped through at the start and on laps 2 and 3, ends the first battle; back in the
	// main menu comes the next step, whose messages give the worn leg
	[Fact]
	public void TheFirstBattlesGuidanceLeadsToTheMenusNextStep()
	{
		Started(1, "1", 1);
		Assert.False(config.moveStop);
		for (int lap = 0; lap < 3; lap++)
		{
			Pass(Me(), Lap);
			TestGame.Messages();
		}
		Assert.Equal("1", varMan.tutorialFlag[0]);
		TestGame.Seconds(3.5f);
		Host.Live<raceResult>().returnBtn();
		TestGame.Frames(2);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("Message 34", TestGame.Message());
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
		// The speed gained with no key held over one second is the baseline. The up key must add
		// more than 10 on top of it.
		float cruise = rb.velocity.magnitude;
		TestGame.Seconds(1);
		float gain = rb.velocity.magnitude - cruise;
		float before = rb.velocity.magnitude;
		Input.SetKey(KeyCode.UpArrow, true);
		TestGame.Seconds(1);
		Assert.True(Me().GetComponentInChildren<backLight>().mainGo.activeSelf);
		Input.SetKey(KeyCode.UpArrow, false);
		Assert.True(rb.velocity.magnitude - before > gain + 10f);
		Assert.True(btlUImanage.sBoost < st.maxBoost);

		Input.SetKey(KeyCode.DownArrow, true);
		TestGame.Seconds(1);
		Input.SetKey(KeyCode.DownArrow, false);
		Assert.True(rb.velocity.magnitude < cruise);

		float boost = st.boost;
		bullet shot = Fire(KeyCode.Z);
		Assert.Equal(st.LarmSc.pow, shot.pow);
		Assert.True(st.boost < boost);
		Assert.True(btlUImanage.LarmReload < 1f);

		// the assist's missiles fly only at a machine held in the lock-on marker, and home on it
		GameObject cpu = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("cpu/drone01"), Vector3.zero, Quaternion.identity);
		// The drone is named "5000" so that the missile fired at it can be found by targetID 5000
		// below.
		cpu.name = "5000";
		cpu.GetComponent<basicDrone>().enabled = false;
		int ammo = st.numAmmo;
		Input.SetKey(KeyCode.C, true);
		TestGame.Frames(3);
		// No bullet is used while nothing is held in the marker.
		Assert.Equal(ammo, st.numAmmo);
		for (int i = 0; i < 45; i++)
		{
			// The drone is kept 40 units ahead every frame for 45 frames, so the lock-on has time
			// to complete.
			cpu.transform.position = Me().transform.position + Me().transform.forward * 40f;
			TestGame.Frames(1);
		}
		Input.SetKey(KeyCode.C, false);
		Assert.True(btlUImanage.lockoned);
		Assert.Same(cpu, btlUImanage.lockTargetGo);
		Assert.Equal(ammo - 1, st.numAmmo);
		Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<bullet>().Single(b => b.targetID == 5000).missileType);

		// someone else's bullet hits: the damage, the energy it takes and the HUD
		float health = st.health;
		Hit(Shot(700f), "Player7", 11, "bullet");
		Assert.Equal(health - 700f, st.health);
		Assert.Equal(st.health, btlUImanage.sHealth);
		Assert.Equal(1, btlUImanage.myBreakReason);
		Assert.True(btlUImanage.hitMeSw);
		// a hit far stronger than the speed stops the machine instead of throwing it back
		Vector3 v = rb.velocity;
		Hit(Shot(6000f), "Player7", 11, "bullet");
		// A non-negative dot product means the machine is not thrown backwards; under half the old
		// speed means it was stopped.
		Assert.True(Vector3.Dot(rb.velocity, v) >= 0f && rb.velocity.magnitude < v.magnitude * 0.5f);

		// the override key on a full gauge: the override lights the machine until its limit runs out
		btlUImanage.ORcount = 1f;
		Input.SetKey(KeyCode.Space, true);
		TestGame.Frames(2);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(btlUImanage.preORSw && btlUImanage.ORSw);
		Assert.True(Me().GetComponentInChildren<backLight>().orGo.activeSelf);
		// The override is still on one second before ORlimit and off half a second after it.
		TestGame.Seconds(st.ORlimit - 1f);
		Assert.True(btlUImanage.ORSw);
		TestGame.Seconds(1.5f);
		Assert.False(btlUImanage.preORSw || btlUImanage.ORSw);
		Assert.False(Me().GetComponentInChildren<backLight>().orGo.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// at 0 health, or on the self-break key, the machine breaks and 8 s later comes back whole at the last checkpoint it
	// touched, or where it broke if it has touched none
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheMachineBreaksAndComesBackAtTheLastCheckpoint(bool selfBreak)
	{
		Started(1, "1", 2);
		if (!selfBreak) Pass(Me(), 11, 21);
		Rigidbody rb = Me().GetComponent<Rigidbody>();
		// JoystickButton1 is the self-break key. It is only held in the self-break case.
		Input.SetKey(KeyCode.JoystickButton1, selfBreak);
		if (!selfBreak) Hit(Shot(99999f), "Player7", 11, "bullet");
		TestGame.Frames(2);
		Input.SetKey(KeyCode.JoystickButton1, false);
		Vector3 brokeAt = Me().transform.position;
		Assert.Equal(0f, btlUImanage.sHealth);
		Assert.True(rb.isKinematic);
		Assert.Equal(9, Me().GetComponentInChildren<ntPlayerAnimState>().moveStateFour);
		Assert.Equal("player ブレイク！", TestGame.Find<UISc>().breakLabel.text);
		// At 7.5 s the machine is still broken; the loop then waits up to 30 frames for the 8 s
		// return.
		TestGame.Seconds(7.5f);
		Assert.True(rb.isKinematic);
		for (int i = 0; i < 30 && rb.isKinematic; i++) TestGame.Frames(1);
		// After a self-break no checkpoint was touched, so the machine comes back where it broke;
		// otherwise it comes back at 21, the last checkpoint passed.
		Assert.Equal(selfBreak ? brokeAt : GameObject.Find("21").transform.position, Me().transform.position);
		TestGame.Frames(2);
		Assert.Equal(Status().maxHealth, btlUImanage.sHealth);
		Assert.Equal(0, Me().GetComponentInChildren<ntPlayerAnimState>().moveStateFour);
		Assert.Empty(Engine.Errors);
	}

	// the sniper's scope takes the view from the machine's camera while it aims; a break gives the view back
	[Fact]
	public void ABreakWhileAimingTheSniperGivesTheViewBack()
	{
		Race(1, "1", 3);
		// The sniper is set between Race and Go because Race resets varMan and the machine is
		// built later.
		varMan.prtsLarm = "4300";
		Go();
		TestGame.Seconds(2.5f);
		Camera view = Me().transform.Find("inner/cameraPivot/Main Camera").GetComponent<Camera>();
		Input.SetKey(KeyCode.Z, true);
		TestGame.Frames(3);
		Input.SetKey(KeyCode.Z, false);
		TestGame.Seconds(1.5f);
		Assert.True(btlUImanage.zoomScope);
		Assert.False(view.enabled);
		Hit(Shot(99999f), "Player7", 11, "bullet");
		TestGame.Frames(2);
		Assert.True(view.enabled);
		Assert.False(btlUImanage.zoomScope);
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
		// Touching 30 after 31 runs the course backwards.
		Pass(Me(), 30);
		Assert.True(btlUImanage.reverseRun);
		Pass(cpu, 11, 21, 31, 41, 51);
		TestGame.Frames(3);
		Assert.Equal(1, btlUImanage.nowRank);

		// The first three checkpoints of the lap were passed above, so only the rest are passed
		// here.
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
		// Money goes from the fresh 10000 to 11500, and the 100 exp raises the level to 2.
		varMan.snglPrizeVal = 1500;
		varMan.snglExpVal = 100;
		varMan.snglSelectClass = 2;
		for (int l = 0; l < 3; l++) Pass(Me(), Lap);
		Assert.Null(TestGame.Find<raceResult>());
		TestGame.Seconds(3.5f);
		raceResult r = TestGame.Find<raceResult>();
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
		// The ad flag is set on return to the menu and cleared two frames later.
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
		Finish(3);
		// This is set only after the finish, so the ad path runs when the menu loads.
		Advertisement.isSupported = true;
		TestGame.Find<raceResult>().returnBtn();
		TestGame.Frames(2);
		adsController ads = TestGame.Find<adsController>();
		Assert.True(Advertisement.isInitialized);
		Assert.False(ads.mainUI.activeSelf);
		Assert.False(ads.machineFrame.activeSelf);
		TestGame.Frames(2);
		Assert.True(ads.mainUI.activeSelf);
		Assert.True(ads.machineFrame.activeSelf);
		Assert.True(ads.mainGameSys.activeSelf);
		Assert.False(btlUImanage.showAdsFlag);
		Assert.Null(TestGame.Find<adsController>());
	}

	[Fact]
	public void PlayersStaySyncedThroughTheirViewsAndRpcs()
	{
		Race(0);
		// This overrides the colour property that Race took from varMan, before the machine that
		// reads it is built.
		PhotonNetwork.player.customProperties["col"] = "0204061";
		Go();
		Assert.Equal("1", PhotonNetwork.player.customProperties["ready"]);
		// The "time" property holds "00" followed by the machine's maximum health.
		Assert.Equal("00" + Status().maxHealth, PhotonNetwork.player.customProperties["time"]);
		PhotonView scene = GameObject.Find("gameSysRace(Clone)").GetComponent<PhotonView>();
		Assert.Equal(0, scene.ownerId);
		Assert.True(scene.viewID > 0 && scene.isMine);

		GameObject me = Me();
		Assert.Equal("Player1", me.name);
		Assert.Equal(new[] { "c04", "c02", "c06", "lc01" }, me.GetComponentInChildren<MeshRenderer>().sharedMaterials.Select(m => m.name));
		// a part fitted right under the machine's frame takes the colours too
		MeshRenderer part = new GameObject("part", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		part.sharedMaterials = new[] { new Material { name = "col1" } };
		part.transform.SetParent(me.transform.Find("inner"), false);
		part.gameObject.AddComponent<colorChange>();
		TestGame.Seconds(2.5f);
		Assert.Equal("c04", part.sharedMaterials[0].name);
		Fire(KeyCode.X);

		Pass(me, 11);
		TestGame.Frames(4);
		// A writing stream: the view writes what it would send, and the test reads it back in the
		// same order.
		PhotonStream sent = new PhotonStream(true);
		Engine.Send(me.GetComponentInChildren<ntPlayerAnimState>(), "OnPhotonSerializeView", sent, new PhotonMessageInfo());
		Assert.IsType<int>(sent.ReceiveNext());
		// After checkpoint 11 on the first lap the position reads "01011": lap "01", then
		// checkpoint "011".
		Assert.Equal("01011", sent.ReceiveNext());

		config.simpleRacingColor = true;
		// The other machine is sent as lap 01 at checkpoint 050, ahead of 011, so this player
		// falls to rank 1. At "01005" it is behind, and the rank goes back to 0.
		GameObject other = Remote(2, "01050");
		Assert.Equal("Player2", other.name);
		Assert.Equal("Player", other.tag);
		Assert.Null(other.GetComponent<playerMove>());
		Assert.Equal(1, other.GetComponentInChildren<ntPlayerAnimState>().moveStateOne);
		Assert.Equal(1, btlUImanage.nowRank);
		Receive(other, 0, "01005");
		TestGame.Frames(5);
		Assert.Equal(0, btlUImanage.nowRank);

		// my marking missile and a plain shot hit it in the same frame: its own machine keeps the hits, mine keeps it locked on
		GameObject mine = Shot(300f), plain = Shot(300f);
		mine.GetComponent<bullet>().missileType = 5;
		mine.name = plain.name = "Player1"; mine.layer = plain.layer = 11; mine.tag = plain.tag = "bullet";
		Host.Touch(other, mine);
		Host.Touch(other, plain);
		TestGame.Frames(2);
		Assert.True(btlUImanage.alwaysLockonFlag);
		Assert.Same(other, btlUImanage.alwaysLockonTarget);

		// it breaks: no longer a target, and its body bursts
		Receive(other, 9000, "01005");
		TestGame.Seconds(1);
		Assert.Equal("Untagged", other.tag);
		Assert.False(other.GetComponentInChildren<explode>().GetComponent<MeshRenderer>().enabled);

		// a shot aimed at the machine of a player who has left (its view, as PUN numbers player 3's, is gone) flies on unguided
		bullet late = Shot(300f).GetComponent<bullet>();
		// PUN numbers a view as its owner times 1000 plus a count, so 3001 is the first view of
		// player 3, who has no machine here.
		late.targetID = 3001;
		late.bulletHorming = true;
		TestGame.Frames(2);
		Assert.False(late.bulletHorming);
		Assert.Empty(Engine.Errors);
	}

	// the options fitted raise the machine's status as the race loads it; a load past the leg's limit lowers the boost's
	// thrust; a device that writes decimals with a comma reads the parts' figures alike
	[Fact]
	public void OptionsRaiseTheMachinesStatus()
	{
		Started(1, "1", 3);
		float health = Status().maxHealth, boost = Status().maxBoost;
		playerStatus st = Status();
		float range = st.lockonRange, usage = st.RarmSc.usage, thrust = st.bstPow, rate = st.LarmSc.rate, bstTime = st.bstTime;
		// Race resets varMan, so the options are set after it.
		Race(1, "1", 3);
		varMan.prtsOpt[0] = 21;
		varMan.prtsOpt[1] = 6;
		Go();
		Assert.Equal(health + 3000f, Status().maxHealth);
		Assert.Equal(boost + 25f, Status().maxBoost);
		Assert.Equal(health + 3000f, btlUImanage.sMaxHealth);

		Race(1, "1", 3);
		varMan.prtsOpt[0] = 20;
		varMan.prtsOpt[1] = 25;
		varMan.prtsLarm = "7300";
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is restored in finally so that later tests do not parse with a comma, even
		// if Go fails.
		CultureInfo.CurrentCulture = TestGame.CommaDecimals();
		try { Go(); }
		finally { CultureInfo.CurrentCulture = culture; }
		st = Status();
		Assert.Equal(range + 150f, st.lockonRange);
		Assert.Equal(usage * 0.25f, st.LarmSc.usage);
		Assert.Equal(usage * 0.25f, st.RarmSc.usage);
		Assert.Equal(thrust * 0.7f, st.bstPow);
		Assert.Equal(rate, st.LarmSc.rate);
		Assert.Equal(bstTime, st.bstTime);
		Assert.Empty(Engine.Errors);
	}

	// online: the share by the rank at the finish (machines ahead), no exp at the level cap, more with the boost plan
	[Theory]
	[InlineData(0, 1, "0", 2200, 220, "1st")]
	[InlineData(1, 1, "0", 1900, 190, "2nd")]
	[InlineData(2, 1, "0", 1600, 160, "3rd")]
	[InlineData(3, 1, "0", 1000, 100, "-")]
	[InlineData(0, 40, "0", 2200, 0, "1st")]
	[InlineData(0, 1, "20991231", 2860, 286, "1st")]
	public void PrizeAndExpFollowTheRankAndLevel(int ahead, int level, string plan, int prize, int exp, string rank)
	{
		Started(0, maxLap: 1);
		varMan.playerLv = level;
		varMan.bstPlanDate = plan;
		config.simpleRacingColor = true;
		// Each remote machine is sent as lap 05 at checkpoint 050, so each one counts as ahead at
		// the finish.
		for (int i = 0; i < ahead; i++) Remote(2 + i, "05050");
		Finish(1);
		raceResult r = TestGame.Find<raceResult>();
		Assert.Equal(rank, r.myRaceRank.text);
		Assert.Equal(prize.ToString(), r.prizeUI.text);
		// A fresh player starts with 10000.
		Assert.Equal(10000 + prize, varMan.playerMoney);
		Assert.Equal(exp, varMan.playerExp);
		Assert.True(r.onlineUI.activeSelf);
	}

	[Theory]
	[InlineData("1", "c01", "120bm")]
	[InlineData("11", "c011", "180bm")]
	public void TimeAttackKeepsTheBestTime(string map, string key, string prize)
	{
		float[] times = new float[3];
		for (int run = 0; run < 3; run++)
		{
			// In-memory times are cleared before each run, so the best time can only come from
			// PlayerPrefs. Only the first run is fresh, so the PlayerPrefs survive between runs.
			varMan.c01myTime = varMan.c10myTime = "0";	// a new launch: only PlayerPrefs remember
			Started(2, map, fresh: run == 0);
			// Waiting 3 s, then 6 s, then 0 s makes run 2 slower and run 3 faster than run 1.
			TestGame.Seconds(new[] { 3f, 6f, 0f }[run]);
			Finish(3);
			raceResult r = TestGame.Find<raceResult>();
			times[run] = float.Parse(r.tatkFinal.text.Replace("sec", ""));
			// The saved time must be the best so far, compared to one decimal place.
			Assert.Equal(times.Take(run + 1).Min(), float.Parse(PlayerPrefs.GetString(key)), 1);
			Assert.Equal(prize, r.tatkPrize.text);
			r.returnBtn();
			TestGame.Frames(2);
		}
		Assert.True(times[1] > times[0] && times[2] < times[0]);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(0, false)]
	public void AMissionMayDropAPartThatIsSaved(int noDrop, bool dropped)
	{
		Started(1, "1", 2);
		// Every candidate is "b05", so any drop is the same body. noDropNum alone decides whether
		// a drop happens.
		config.dropAddRate = 0f;
		varMan.noDropNum = noDrop;
		varMan.snglDropParts = new[] { "b05", "b05", "b05", "b05", "b05" };
		Finish(3);
		raceResult r = TestGame.Find<raceResult>();
		KiiObject body = KiiUser.CurrentUser.Bucket("myPartsData").Query(new KiiQuery(KiiClause.Equals("name", "body"))).SingleOrDefault();
		Assert.Equal(dropped ? "Body 05[BODY]" : "なし", r.snglBonus.text);
		// A drop resets noDropNum to 0; no drop raises it by one.
		Assert.Equal(dropped ? 0 : 1, varMan.noDropNum);
		Assert.Equal(dropped, body != null && (string)body["5"] == "00");
		Assert.Equal(dropped, varMan.scenarioFlag[1].Substring(0, 5).Contains("1"));
	}

	// the boss mission drops a part of any kind: a body drop is named and saved as a body
	[Fact]
	public void TheBossMissionDropsBodiesToo()
	{
		string drop = "";
		// The boss drop is random, so the mission is run up to 80 times until a body drops.
		for (int i = 0; i < 80 && drop != "Body 05[BODY]"; i++)
		{
			Started(1, "1", 2);
			varMan.singleModeSelected = 73;
			varMan.noDropNum = 5;
			// Only main code "05" is offered, so a body drop is Body 05.
			shopSalve.prtsMainCode = new[] { "05" };
			Finish(3);
			drop = TestGame.Find<raceResult>().snglBonus.text;
		}
		Assert.Equal("Body 05[BODY]", drop);
		Assert.Equal("00", KiiUser.CurrentUser.Bucket("myPartsData").Query(new KiiQuery(KiiClause.Equals("name", "body"))).Single()["5"]);
	}

	[Fact]
	public void EachRaceWearsTheEquippedPartsUntilTheyBreak()
	{
		Race(1, "1", 2);
		varMan.prtsBody = "0595";
		varMan.prtsLeg = "0290";
		// One class-3 race moves both parts' wear by 5: the leg goes from 90 to 95, and the body
		// at 95 breaks to "bk".
		varMan.snglSelectClass = 3;
		Go();
		Finish(3);
		Assert.Equal("05bk", varMan.prtsBody);
		Assert.True(varMan.chkBrkBody);
		Assert.Equal("0295", varMan.prtsLeg);
		Assert.False(varMan.chkBrkLeg);
		// The back part that was not set stays at the default "0100".
		Assert.Equal("0100", varMan.prtsBack);
		KiiObject body = KiiUser.CurrentUser.Bucket("myPartsData").Query(new KiiQuery(KiiClause.Equals("name", "body"))).Single();
		Assert.Equal("bk", body["5"]);
	}

	// another player's lightning strikes this machine, not that player's own; Crazy Mother caps it as it caps a hit
	[Theory]
	[InlineData("0100", 3000f, 3000f)]
	[InlineData("1700", 12000f, 9000f)]
	public void AnotherPlayersLightningStrikesThisMachine(string body, float pow, float damage)
	{
		Race(0);
		varMan.prtsBody = body;
		Go();
		GameObject other = Remote(2, "01050");
		playerStatus its = other.GetComponentInChildren<playerStatus>();
		float health = Status().health, itsHealth = its.health;
		// The RPC arrives on the other player's assist, as it would from that player's machine.
		Engine.Send(other.transform.Find("inner/assist").GetComponent<weaponSc>(), "ikazuchiRPC", pow);
		TestGame.Frames(2);
		Assert.Equal(health - damage, Status().health);
		Assert.Equal(itsHealth, its.health);
		Assert.Equal(11, btlUImanage.myBreakReason);
	}

	// a hit's damage as the parts change it: Crazy Mother caps it, Hitzkampfer shrugs off small ones,
	// Burst collector softens traps; a grenade's blast always hurts and counts as a press
	[Theory]
	[InlineData("0100", "0100", "0100", 700f, 0, false, 700f)]
	[InlineData("1700", "0100", "0100", 12000f, 0, false, 9000f)]
	[InlineData("0100", "0100", "1700", 1200f, 0, false, 0f)]
	[InlineData("0100", "1700", "0100", 1000f, 1, false, 700f)]
	[InlineData("0100", "0100", "0100", 800f, 0, true, 800f)]
	public void HitsDamageTheMachineAsItsPartsAllow(string body, string leg, string back, float pow, int trap, bool bomb, float damage)
	{
		Race(1, "1", 3);
		varMan.prtsBody = body;
		varMan.prtsLeg = leg;
		varMan.prtsBack = back;
		Go();
		playerStatus st = Status();
		float health = st.health;
		GameObject by = new GameObject("blast");
		if (bomb) by.AddComponent<grenade>().pow = pow;
		else { bullet b = by.AddComponent<bullet>(); b.pow = pow; b.trapType = trap; b.lifeTime = 99999f; }
		Hit(by, "Player7", 11, bomb ? "bomb" : "bullet");
		// Rows: 1700 on the body caps 12000 at 9000. 1700 on the back takes a 1200 hit to 0. 1700
		// on the leg takes a trap hit of 1000 to 700. The grenade's 800 is not reduced.
		Assert.Equal(health - damage, st.health, 1);
		// The break reason is 4 for a grenade blast and 1 for a bullet.
		Assert.Equal(bomb ? 4 : 1, btlUImanage.myBreakReason);
	}
}
