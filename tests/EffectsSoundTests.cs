using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The race's effects and cameras, each on objects of its own with what it reads, the race state set as the race sets it;
// the race screen's break message; the sound player.
public class EffectsSoundTests
{
	static GameObject Obj(string name, params Type[] types) { return new GameObject(name, types); }
	static GameObject Obj(GameObject parent, string name, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.SetParent(parent.transform, false);
		return g;
	}
	// a script that the effect reads, kept from running itself
	static T Idle<T>(GameObject g) where T : Behaviour { T c = g.AddComponent<T>(); c.enabled = false; return c; }
	static AudioSource Played(int source) { return SoundManager.Instance.GetComponents<AudioSource>()[source]; }

	[Fact]
	public void CamerasFollowTheRaceState()
	{
		TestGame.Fresh();
		PhotonNetwork.offlineMode = true;
		config.effectQuality = 1;
		GameObject player = Obj("player", typeof(Rigidbody));
		player.GetComponent<Rigidbody>().isKinematic = true;
		player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 10f, 0f);
		GameObject cam = Obj("Main Camera", typeof(Camera), typeof(PhotonView));
		mainCamManage m = cam.AddComponent<mainCamManage>();
		m.mainCam = true;
		m.myRigid = player.GetComponent<Rigidbody>();
		m.pmSc = Idle<playerMove>(player);
		m.camPivot = Obj("cameraPivot");
		m.jsSunshaft = Obj(cam, "sunshaft", typeof(AudioListener)).GetComponent<AudioListener>();
		m.jsVignet = Obj(cam, "vignet", typeof(AudioListener)).GetComponent<AudioListener>();
		CameraShake shake = cam.AddComponent<CameraShake>();
		shake.myPV = cam.GetComponent<PhotonView>();
		camMirror mirror = Obj(cam, "mirror", typeof(Camera), typeof(camMirror)).GetComponent<camMirror>();
		Obj("preRaceCamera", typeof(preRaceCamManage));
		TestGame.Frames(1);
		Assert.False(RenderSettings.fog);
		Assert.Null(cam.GetComponentInChildren<AudioListener>());

		m.pmSc.bstSw = true;
		btlUImanage.runningSpeed = 350;
		TestGame.Frames(10);
		Assert.Equal(56f, cam.GetComponent<Camera>().fieldOfView, 3);
		m.pmSc.bstSw = false;
		TestGame.Frames(10);
		Assert.True(cam.GetComponent<Camera>().fieldOfView <= 52f);
		Assert.InRange(m.camPivot.transform.localEulerAngles.y, 35f, 40f);

		Vector3 at = cam.transform.localPosition;
		CameraShake.shake = 0.5f;
		TestGame.Frames(1);
		Assert.NotEqual(at, cam.transform.localPosition);
		TestGame.Seconds(0.6f);
		Assert.Equal(at, cam.transform.localPosition);

		cam.GetComponent<Camera>().enabled = false;
		TestGame.Frames(1);
		Assert.False(mirror.GetComponent<Camera>().enabled);

		Assert.NotNull(GameObject.Find("preRaceCamera"));
		Obj("Player1").tag = "myPlayer";
		TestGame.Seconds(0.6f);
		Assert.Null(GameObject.Find("preRaceCamera"));
		Assert.Equal("se5", Played(0).clip.name);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(true, "10", 50f)]
	[InlineData(false, "10", 140f)]
	public void MinimapIsScaledToTheCourse(bool boss, string map, float scale)
	{
		TestGame.Fresh();
		varMan.selectMapCode = map;
		minimapScaler s = Obj("minimap").AddComponent<minimapScaler>();
		s.bossMap = boss;
		TestGame.Frames(1);
		Assert.Equal(new Vector3(scale, scale, scale), s.transform.localScale);
	}

	[Theory]
	[InlineData(70, 1, true)]
	[InlineData(70, 0, false)]
	[InlineData(12, 1, false)]
	public void TutorialCoursesInSpaceHaveFogAndABlackSky(int mission, int mode, bool space)
	{
		TestGame.Fresh();
		varMan.singleModeSelected = mission;
		varMan.playMode = mode;
		GameObject cam = Obj("Main Camera", typeof(Camera), typeof(mainCamManage));
		TestGame.Frames(1);
		Assert.Equal(space, RenderSettings.fog);
		Assert.Equal(space ? 0f : 0.039f, cam.GetComponent<Camera>().backgroundColor.r);
	}

	[Fact]
	public void ParticlesAndTrailsFollowTheMachinesAndTheQuality()
	{
		TestGame.Fresh();
		PhotonNetwork.offlineMode = true;
		Application.loadedLevel = 3;
		config.effectQuality = 2;
		varMan.prtsColor = "0101013";
		aroundEffectManage.dmgFlash = false;
		GameObject player = Obj("player", typeof(Rigidbody));
		player.GetComponent<Rigidbody>().isKinematic = true;
		player.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 0f);
		particleMan smoke = Obj(player, "smoke", typeof(ParticleSystem), typeof(particleMan)).GetComponent<particleMan>();
		smoke.player = player;
		GameObject inner = Obj(player, "inner");
		ntPlayerAnimState state = Idle<ntPlayerAnimState>(inner);
		particleMan death = Obj(inner, "death", typeof(ParticleSystem), typeof(particleMan)).GetComponent<particleMan>();
		death.normalParticle = false;
		aroundEffectManage around = Obj("around", typeof(ParticleSystem), typeof(aroundEffectManage)).GetComponent<aroundEffectManage>();
		around.myParticle = around.GetComponent<ParticleSystem>();
		graphicQualityTrailChanger trail = Obj("trail", typeof(TrailRenderer), typeof(graphicQualityTrailChanger)).GetComponent<graphicQualityTrailChanger>();
		trail.myTrail = trail.GetComponent<TrailRenderer>();
		trail.myTrail.enabled = false;
		GameObject drone = Obj("drone");
		basicDrone bd = Idle<basicDrone>(drone);
		droneParticle dp = Obj(drone, "burst", typeof(ParticleSystem), typeof(droneParticle)).GetComponent<droneParticle>();
		cpuExprode ce = Obj(drone, "mesh", typeof(MeshRenderer), typeof(cpuExprode)).GetComponent<cpuExprode>();
		dp.controlObj = ce.controlObj = drone;
		bd.health = 100f;
		droneRotor rotor = Obj(drone, "rotor", typeof(droneRotor)).GetComponent<droneRotor>();
		backRolling rolling = Obj("back", typeof(backRolling)).GetComponent<backRolling>();
		TestGame.Frames(2);

		Assert.Equal(2f, smoke.GetComponent<ParticleSystem>().emissionRate, 3);
		Assert.True(trail.myTrail.enabled);
		Assert.Equal(new Color(0.57f, 1f, 0f), around.myParticle.startColor);
		Assert.Equal(320f, rotor.transform.localEulerAngles.y, 2);
		Assert.Equal(0.16f, rolling.transform.localEulerAngles.y, 2);
		TestGame.Seconds(0.2f);
		Assert.Equal(1f, around.myParticle.emissionRate);

		btlUImanage.ORSw = true;
		aroundEffectManage.dmgFlash = true;
		TestGame.Seconds(0.2f);
		Assert.Equal(8f, smoke.GetComponent<ParticleSystem>().emissionRate, 3);
		Assert.Equal(18f, around.myParticle.emissionRate);
		btlUImanage.ORSw = false;
		aroundEffectManage.bstFlash = true;
		TestGame.Seconds(0.5f);
		Assert.Equal(4f, around.myParticle.emissionRate);

		state.moveStateFour = 9;
		TestGame.Seconds(0.5f);
		Assert.False(death.GetComponent<ParticleSystem>().isPlaying);
		TestGame.Seconds(0.3f);
		Assert.True(death.GetComponent<ParticleSystem>().isPlaying);

		Assert.False(dp.GetComponent<ParticleSystem>().isPlaying);
		bd.health = 0f;
		TestGame.Frames(1);
		Assert.True(dp.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(ce.GetComponent<MeshRenderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoEffectsAtTheLowestQuality()
	{
		TestGame.Fresh();
		config.effectQuality = 0;
		GameObject player = Obj("player", typeof(Rigidbody));
		particleMan smoke = Obj(player, "smoke", typeof(ParticleSystem), typeof(particleMan)).GetComponent<particleMan>();
		smoke.player = player;
		graphicQualityTrailChanger trail = Obj("trail", typeof(TrailRenderer), typeof(graphicQualityTrailChanger)).GetComponent<graphicQualityTrailChanger>();
		trail.myTrail = trail.GetComponent<TrailRenderer>();
		trail.myTrail.enabled = false;
		aroundEffectManage around = Obj("around", typeof(ParticleSystem), typeof(aroundEffectManage)).GetComponent<aroundEffectManage>();
		around.myParticle = around.GetComponent<ParticleSystem>();
		around.myPV = around.gameObject.AddComponent<PhotonView>();
		TestGame.Frames(1);
		Assert.False(smoke.GetComponent<ParticleSystem>().enableEmission);
		Assert.False(trail.myTrail.enabled);
		Assert.Null(GameObject.Find("around"));
	}

	// the garage shows the trail of the light colour that the player chose; the race scene keeps it off
	[Fact]
	public void TheTrailOfTheLightColourRuns()
	{
		TestGame.Fresh();
		Application.loadedLevel = 5;
		Application.loadedLevelName = "assemble";
		varMan.prtsColor = "0101013";
		GameObject inner = Obj(Obj("machine"), "inner");
		GameObject mid = Obj(inner, "back");
		offTrail[] trails = new[] { "trail01", "trail03" }.Select(n => Obj(mid, n, typeof(TrailRenderer), typeof(partsAnim), typeof(offTrail)).GetComponent<offTrail>()).ToArray();
		TestGame.Seconds(0.6f);
		Assert.Equal(new[] { false, true }, trails.Select(t => t.GetComponent<partsAnim>().enabled));
		Assert.All(trails, t => Assert.False(t.GetComponent<TrailRenderer>().enabled));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RaceScreenFlashesAndTweensFollowTheRaceState()
	{
		TestGame.Fresh();
		GameObject player = Obj("Player1");
		player.tag = "myPlayer";
		playerMove pm = Idle<playerMove>(player);
		GameObject bst = Obj("bstEffect", typeof(UISprite), typeof(TweenAlpha), typeof(bstEffMng));
		TweenAlpha fade = bst.GetComponent<TweenAlpha>();
		fade.from = 0f;
		fade.to = 1f;
		fade.duration = 0.5f;
		bst.GetComponent<UISprite>().alpha = 0f;
		orGageFlash or = Obj("orGage", typeof(TweenAlpha), typeof(orGageFlash)).GetComponent<orGageFlash>();
		or.myTween = or.GetComponent<TweenAlpha>();
		flashEff flash = Obj("flash", typeof(flashEff)).GetComponent<flashEff>();
		flash.effectGo = Obj("effect");
		flash.effectGoJKR = Obj("effectJKR");
		flash.effectGo.SetActive(false);
		GameObject orBtn = Obj("orButton", typeof(orDisabled));
		TestGame.Frames(1);
		Assert.False(orBtn.activeSelf);

		pm.bstSw = true;
		TestGame.Seconds(0.3f);
		float half = bst.GetComponent<UISprite>().alpha;
		Assert.InRange(half, 0.4f, 0.9f);
		TestGame.Seconds(0.3f);
		Assert.Equal(1f, bst.GetComponent<UISprite>().alpha);
		pm.bstSw = false;
		TestGame.Seconds(0.6f);
		Assert.Equal(0f, bst.GetComponent<UISprite>().alpha);

		Assert.False(or.myTween.enabled);
		btlUImanage.ORcount = 1f;
		TestGame.Frames(1);
		Assert.True(or.myTween.enabled);

		flashEff.callEff = true;
		TestGame.Frames(1);
		Assert.True(flash.effectGo.activeSelf);
		TestGame.Seconds(0.1f);
		Assert.False(flash.effectGo.activeSelf);
		Assert.False(flashEff.callEff);
		Assert.False(flash.effectGoJKR.activeSelf);
		btlUImanage.JRSw = true;
		TestGame.Seconds(0.35f);
		Assert.True(flash.effectGoJKR.activeSelf);
		TestGame.Seconds(0.3f);
		Assert.False(flash.effectGoJKR.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuButtonsAreLockedByTheTutorialAndThePollution()
	{
		TestGame.Fresh();
		varMan.polutionLv = 90;
		ctrlLock c = Obj("lock").AddComponent<ctrlLock>();
		foreach (UIButton[] g in new[] { c.group00, c.group01, c.group02 })
			for (int i = 0; i < g.Length; i++) g[i] = Obj("b" + i, typeof(UIButton)).GetComponent<UIButton>();
		TestGame.Frames(1);
		Assert.Equal(new[] { true, true, false, true, false, false }, c.group00.Select(b => b.isEnabled));
		Assert.Equal(new[] { true, true, false, false, false }, c.group01.Select(b => b.isEnabled));
		Assert.All(c.group02, b => Assert.True(b.isEnabled));
	}

	[Theory]
	[InlineData("course/stage04a", "stg04a")]
	[InlineData("course/stage01", null)]
	public void OnlyTheCoursesOwnStageStays(string map, string kept)
	{
		TestGame.Fresh();
		btlUImanage.mapName = map;
		courseSelecter c = Obj("stage").AddComponent<courseSelecter>();
		c.stg04 = Obj("stg04");
		c.stg04a = Obj("stg04a");
		c.stg07 = Obj("stg07");
		TestGame.Frames(1);
		Assert.Equal(new[] { "stg04", "stg04a", "stg07" }.Select(n => n == kept), new[] { c.stg04, c.stg04a, c.stg07 }.Select(g => g.activeSelf));
	}

	[Fact]
	public void TouchesKeysAndTheMouseDriveTheStickTheCameraAndTheTurn()
	{
		TestGame.Fresh();
		config.chgPlat = 1;
		btlUImanage.raceStart = true;
		GameObject ui = Obj("UI Root");
		ui.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		joyStickSc stick = Obj(ui, "stick", typeof(joyStickSc)).GetComponent<joyStickSc>();
		stick.UIcam = Obj("UICamera", typeof(Camera)).GetComponent<Camera>();
		stick.innerJoyStick = Obj(stick.gameObject, "inner", typeof(UISprite));
		pinchInOut pinch = Obj("pinch", typeof(pinchInOut)).GetComponent<pinchInOut>();
		pinch.myCam = Obj("viewCamera", typeof(Camera)).GetComponent<Camera>();
		pinch.minZoom = 30f;
		pinch.maxZoom = 90f;
		physicsTest turn = Obj("turn", typeof(Rigidbody), typeof(physicsTest)).GetComponent<physicsTest>();
		turn.GetComponent<Rigidbody>().isKinematic = true;
		turn.baseCoe = 2f;
		TestGame.Frames(1);

		Input.touches.Add(new Touch { position = new Vector2(100f, 100f) });
		TestGame.Frames(1);
		Assert.Equal(-1f, btlUImanage.Xaxis, 3);
		Assert.True(btlUImanage.Yaxis < -0.5f);
		TestGame.Frames(1);
		Assert.Equal(0f, stick.innerJoyStick.GetComponent<UISprite>().color.g);
		Input.touches.Clear();
		TestGame.Seconds(1);
		Assert.Equal(0f, btlUImanage.Xaxis, 2);

		Input.touches.Add(new Touch { position = new Vector2(700f, 300f) });
		Input.touches.Add(new Touch { position = new Vector2(900f, 300f) });
		TestGame.Frames(1);
		Input.touches[0] = new Touch { position = new Vector2(750f, 300f) };
		Input.touches[1] = new Touch { position = new Vector2(850f, 300f) };
		TestGame.Seconds(1);
		Assert.InRange(pinch.myCam.fieldOfView, 69f, 71f);
		Input.touches.Clear();
		Input.SetMouseButton(0, true);
		Input.mousePosition = new Vector3(1000f, 300f, 0f);
		Input.SetAxis("Mouse Y", 4f);
		TestGame.Frames(1);
		Assert.Equal(new Vector3(0f, -0.1f, -8f), pinch.myCam.transform.localPosition);

		Input.SetKey(KeyCode.LeftArrow, true);
		TestGame.Frames(3);
		Assert.True(turn.GetComponent<Rigidbody>().angularVelocity.y > 0f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MachinePartsFindTheirWeaponsTriggersAndAnimations()
	{
		TestGame.Fresh();
		Application.loadedLevel = 3;
		GameObject inner = Obj(Obj("Player1"), "inner", typeof(Animator));
		weaponSc assist = Idle<weaponSc>(Obj(inner, "assist"));
		GameObject mouth = Obj(Obj(assist.gameObject, "unit"), "mouse", typeof(backMouse));
		GameObject cpu = Obj("cpu");
		cpuWeapon cw = Idle<cpuWeapon>(cpu);
		GameObject cpuMouth = Obj(Obj(cpu, "unit"), "mouse", typeof(backMouse));
		triggerReturn mine = Obj("rankTrigger", typeof(triggerReturn)).GetComponent<triggerReturn>();
		mine.playerSw = true;
		triggerReturn theirs = Obj("cpuTrigger", typeof(triggerReturn)).GetComponent<triggerReturn>();
		menuPlayerAnim legs = Obj("menuMachine", typeof(Animator), typeof(menuPlayerAnim)).GetComponent<menuPlayerAnim>();
		legs.myAnim = legs.GetComponent<Animator>();
		varMan.prtsLeg = "1000";
		TestGame.Frames(1);
		Assert.Same(mouth, assist.backunitMouse);
		Assert.Same(cpuMouth.transform, cw.mousePos);
		Assert.Equal(0.25f, legs.myAnim.values[2]);

		Collider half = Obj("12.5", typeof(BoxCollider)).GetComponent<Collider>();
		half.gameObject.tag = "rankTrigger";
		Engine.Send(mine, "OnTriggerEnter", half);
		Engine.Send(theirs, "OnTriggerEnter", half);
		Assert.Same(half.gameObject, mine.currentTouchTrigger);
		Assert.Null(theirs.currentTouchTrigger);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePlayersAnimationFollowsBoostAndWeapons()
	{
		TestGame.Fresh();
		GameObject player = Obj("Player1", typeof(PhotonView));
		playerMove pm = Idle<playerMove>(player);
		GameObject inner = Obj(player, "inner", typeof(Animator));
		ntPlayerAnimState state = Idle<ntPlayerAnimState>(inner);
		playerAnim anim = inner.AddComponent<playerAnim>();
		anim.lockMarker = Obj(player, "lockMarker", typeof(PhotonView));
		Idle<markerArea>(anim.lockMarker);
		anim.Lwp = Obj(inner, "armL");
		anim.Rwp = Obj(inner, "armR");
		anim.Bwp = Obj(inner, "assist");
		weaponSc left = Idle<weaponSc>(anim.Lwp);
		Idle<weaponSc>(anim.Rwp);
		Idle<weaponSc>(anim.Bwp);
		pm.bstSw = true;
		TestGame.Seconds(1);
		Assert.Equal(-1f, inner.GetComponent<Animator>().values["anBleY"]);
		Assert.Equal(1, state.moveState);
		left.weaponAnimSw = true;
		TestGame.Frames(1);
		Assert.Equal(51, state.moveState);
		TestGame.Seconds(0.3f);
		Assert.False(left.weaponAnimSw);
		pm.bstSw = false;
		TestGame.Seconds(1);
		Assert.Equal(0, state.moveState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABulletThatHitsAnotherPlayersShieldIsHidden()
	{
		TestGame.Fresh();
		GameObject shield = Obj("shield");
		shield.AddComponent<PhotonView>().ownerId = 2;
		bulletDestroy d = shield.AddComponent<bulletDestroy>();
		GameObject b = Obj("bullet");
		b.tag = "bullet";
		MeshRenderer look = Obj(b, "blt", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		TestGame.Frames(1);
		shield.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
		Assert.False(look.enabled);
		Assert.True(d.enabled);
	}

	[Fact]
	public void BrokenDroneNameIsShownOnTheRaceScreenThenCleared()
	{
		TestGame.Fresh();
		UISc ui = Obj("gameSys").AddComponent<UISc>();
		ui.breakLabel = Obj("breakLabel", typeof(UILabel)).GetComponent<UILabel>();
		TestGame.Frames(1);
		UISc.breakPlayerName = "cpu03";
		UISc.breakMesSw = true;
		TestGame.Frames(1);
		Assert.Equal("cpu03 ブレイク！", ui.breakLabel.text);
		Assert.False(UISc.breakMesSw);
		TestGame.Seconds(2.5f);
		Assert.Equal("cpu03 ブレイク！", ui.breakLabel.text);
		TestGame.Seconds(1);
		Assert.Equal("", ui.breakLabel.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheMenuPlaysItsMusicAndAClickPlaysItsSound()
	{
		TestGame.Start(6);
		TestGame.Frames(1);
		SoundManager sound = SoundManager.Instance;
		Assert.Equal("bgm0", Played(2).clip.name);
		Assert.True(Played(2).isPlaying && Played(2).loop);
		Assert.False(Played(0).isPlaying);
		TestGame.Find<menuFriend>().canselMission();
		Assert.Equal("se2", Played(0).clip.name);
		Assert.True(Played(0).isPlaying);
		TestGame.Find<mainMenu>().loadDictionary();
		TestGame.Frames(2);
		Assert.Equal(10, Application.loadedLevel);
		Assert.Same(sound, SoundManager.Instance);
		Assert.True(Played(2).isPlaying);

		SoundManager.Instance.PlayVoice(3);
		Assert.Equal("voice3", Played(1).clip.name);
		Assert.True(Played(1).isPlaying);
		btlUImanage.tmpBGMnumber = SoundManager.BGMnum;
		SoundManager.Instance.PlayBGM(6);
		Assert.Equal("bgm6", Played(2).clip.name);
		SoundManager.Instance.PlayBGM(btlUImanage.tmpBGMnumber);
		Assert.Equal("bgm0", Played(2).clip.name);
		Assert.True(Played(2).isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
