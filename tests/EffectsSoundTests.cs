using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

// The race's effects and cameras where the host's scenes and prefabs hold them: the race (scene 3) started offline as the
// lobby starts it, the machines from PhotonNetwork.Instantiate and Resources; the garage, the main menu and the glossary
// from the scene table. The race screen's break message; the sound player.
public class EffectsSoundTests
{
	/// <summary>
	/// Index 0 plays sound effects, 1 voices and 2 the music, as the clips "se2", "voice3" and
	/// "bgm0" below show.
	/// </summary>
	static AudioSource Played(int source) { return SoundManager.Instance.GetComponents<AudioSource>()[source]; }

	// what lobbyMain sets before it loads the race scene, then the countdown and the two seconds before the machine answers
	// its controls: the player's machine
	static GameObject Race(int mode, int mission, string map, string code = "1")
	{
		RaceTests.Race(mode, code, mission, fresh: false, course: map);
		// The camera over the course stays until the countdown is done and two more seconds have
		// passed.
		Assert.NotNull(GameObject.Find("preRaceCamera"));
		RaceTests.Go();
		TestGame.Seconds(2);
		Assert.Null(GameObject.Find("preRaceCamera"));
		return GameObject.FindGameObjectWithTag("myPlayer");
	}

	// the camera over the course gives way to the machine's; tutorials in space have fog and a black sky; the arena and
	// the tower are the race scene's own; the minimap is scaled to the course; the lowest quality has no smoke or glow,
	// the highest a trail
	[Theory]
	[InlineData(3, "1", "course/stage01", 0, false, null)]
	[InlineData(72, "1", "course/stage04a", 2, true, "stg04a")]
	[InlineData(10, "10", "course/stage07", 1, false, "stg07")]
	public void TheCourseAndTheQualitySetTheSkyTheStageAndTheEffects(int mission, string code, string map, int quality, bool space, string stage)
	{
		TestGame.Fresh();
		config.effectQuality = quality;
		GameObject me = Race(1, mission, map, code);
		Assert.Equal(quality > 0, me.transform.Find("smoke").GetComponent<ParticleSystem>().enableEmission);
		Assert.Equal(quality > 0, me.transform.Find("around") != null);
		Assert.Equal(quality == 2, me.GetComponentInChildren<graphicQualityTrailChanger>().myTrail.enabled);
		Assert.Equal(space, RenderSettings.fog);
		// A space course's sky is black; any other keeps a red of 0.039.
		Assert.Equal(space ? 0f : 0.039f, Camera.main.backgroundColor.r);
		courseSelecter c = TestGame.Find<courseSelecter>();
		// At most one stage object is active. Stage "stg04a" expects false, true, false; a null
		// stage expects all three off.
		Assert.Equal(new[] { "stg04", "stg04a", "stg07" }.Select(n => n == stage), new[] { c.stg04, c.stg04a, c.stg07 }.Select(g => g.activeSelf));
		// Only stage 07's minimap is widened, to 140; every other course has 130.
		Assert.Equal(stage == "stg07" ? 140f : 130f, TestGame.Find<minimapScaler>().transform.localScale.x);
		Assert.Empty(Engine.Errors);
	}

	// the stick follows a touch on the left and the camera leans into the turn; the boost glows, the smoke follows the
	// speed and the machine leans back; a hit flashes and shakes the camera; the override gauge flashes when full, its button is off until override
	// is open; the machine glows in its light colour; the mirror follows the camera; the right arm's jack-in is the state sent
	[Fact]
	public void TheCameraTheEffectsAndTheRaceScreenFollowTheMachine()
	{
		TestGame.Fresh();
		GameObject me = Race(1, 3, "course/stage01");
		Assert.Equal(new Color(0f, 0.78f, 1f), me.GetComponentInChildren<aroundEffectManage>().myParticle.startColor);
		GameObject ui = GameObject.Find("UIROOT");
		ui.transform.localScale = Vector3.one * 2f / Screen.height;	// as NGUI's root scales it to the screen
		Assert.False(ui.transform.Find("orButton").gameObject.activeSelf);

		Camera cam = Camera.main;
		// A touch at x 100 is on the left, and two frames push the stick fully left, to -1.
		Input.touches.Add(new Touch { position = new Vector2(100f, 300f) });
		TestGame.Frames(2);
		Assert.Equal(-1f, btlUImanage.Xaxis, 3);
		TestGame.Seconds(1);
		Assert.True(cam.transform.parent.localRotation.y < 0f);
		Input.touches[0] = new Touch { position = new Vector2(100f, 100f) };
		TestGame.Frames(2);
		Assert.Equal(0f, GameObject.Find("innerJoyStick").GetComponent<UISprite>().color.g);
		Input.touches.Clear();
		TestGame.Seconds(1);
		// Once the touch ends, the axis eases back to 0 within a second, hence the two-place
		// tolerance.
		Assert.Equal(0f, btlUImanage.Xaxis, 2);

		UISprite glow = TestGame.Find<bstEffMng>().GetComponent<UISprite>();
		// The fade starts from 0, so an alpha of 1 after 1.2 seconds shows the boost glow was
		// switched on.
		glow.GetComponent<TweenAlpha>().from = 0f;
		btlUImanage.bstBtn = true;
		TestGame.Seconds(1.2f);
		Assert.Equal(1f, glow.alpha);
		// Smoke emission follows speed at 0.2 per unit: a machine at 50 emits 10.
		Assert.Equal(me.GetComponent<Rigidbody>().velocity.magnitude * 0.2f, me.transform.Find("smoke").GetComponent<ParticleSystem>().emissionRate, 1);
		Assert.Equal(-1f, me.transform.Find("inner").GetComponent<Animator>().values["anBleY"]);
		Assert.Equal(1, me.GetComponentInChildren<ntPlayerAnimState>().moveState);
		btlUImanage.bstBtn = false;
		TestGame.Seconds(1.2f);
		Assert.Equal(0f, glow.alpha);

		flashEff flash = TestGame.Find<flashEff>();
		Vector3 at = cam.transform.localPosition;
		flashEff.callEff = true;
		// Both are raised before one frame so the flash and the shake start together. After 0.6
		// seconds both must be over and the camera back exactly where it was.
		CameraShake.shake = 0.5f;
		TestGame.Frames(1);
		Assert.True(flash.effectGo.activeSelf);
		Assert.NotEqual(at, cam.transform.localPosition);
		TestGame.Seconds(0.6f);
		Assert.False(flash.effectGo.activeSelf);
		Assert.Equal(at, cam.transform.localPosition);

		orGageFlash gauge = TestGame.Find<orGageFlash>();
		Assert.False(gauge.myTween.enabled);
		// A count of 1 is a full gauge, which starts the flash tween.
		btlUImanage.ORcount = 1f;
		TestGame.Frames(1);
		Assert.True(gauge.myTween.enabled);

		Camera mirror = cam.GetComponentInChildren<camMirror>().GetComponent<Camera>();
		Assert.True(mirror.enabled);
		// The mirror camera follows the main camera's enabled flag within a frame.
		cam.enabled = false;
		TestGame.Frames(1);
		Assert.False(mirror.enabled);

		btlUImanage.JRSw = true;
		config.wpLock = 2;
		TestGame.Frames(2);
		// The thousands of moveState carry the arm's state: a jacked-in right arm gives 8, as in
		// 8000 to 8999.
		Assert.Equal(8, me.GetComponentInChildren<ntPlayerAnimState>().moveState / 1000);
		Assert.Empty(Engine.Errors);
	}

	// the test play: its drones turn their rotors and burst as they break, its turn test turns on the arrow keys; the
	// assist unit's mouth is the machine's; a bullet that hits another player's machine is hidden
	[Fact]
	public void DronesOtherMachinesAndTheTestPlayHaveTheirEffects()
	{
		TestGame.Fresh();
		GameObject me = Race(99, 0, "course/stage01");
		Assert.Same(me.GetComponentInChildren<backMouse>().gameObject, me.GetComponentsInChildren<weaponSc>().Single(w => w.backunit).backunitMouse);
		Assert.False(me.GetComponent<bulletDestroy>().enabled);

		// Waits up to 300 frames for the first drone, so a drone that never appears fails below
		// instead of hanging.
		for (int i = 0; i < 300 && GameObject.FindGameObjectWithTag("drone") == null; i++) TestGame.Frames(1);
		GameObject drone = GameObject.FindGameObjectWithTag("drone");
		Quaternion turn = drone.GetComponentInChildren<droneRotor>().transform.localRotation;
		TestGame.Frames(1);
		Assert.NotEqual(turn, drone.GetComponentInChildren<droneRotor>().transform.localRotation);
		// Zero health breaks the drone on the next frame.
		drone.GetComponent<basicDrone>().health = 0f;
		TestGame.Frames(1);
		Assert.True(drone.GetComponentInChildren<droneParticle>().GetComponent<ParticleSystem>().isPlaying);
		Assert.False(drone.GetComponentInChildren<cpuExprode>().GetComponent<MeshRenderer>().enabled);

		physicsTest turnTest = TestGame.Find<physicsTest>();
		Input.SetKey(KeyCode.LeftArrow, true);
		TestGame.Frames(3);
		Assert.True(turnTest.GetComponent<Rigidbody>().angularVelocity.y > 0f);

		GameObject prefab = (GameObject)Resources.Load("Player");
		// The owner is set on the prefab so the clone copies it. It is then set back to 0 so what
		// later instantiates the prefab is not owned by player 2.
		foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.ownerId = 2;
		GameObject other = (GameObject)Object.Instantiate(prefab, new Vector3(8f, 0f, 0f), Quaternion.identity);
		foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.ownerId = 0;
		GameObject shot = (GameObject)Object.Instantiate(Resources.Load("bullet/bullet01"));
		Host.Touch(other, shot);
		Assert.False(shot.transform.Find("blt").GetComponent<MeshRenderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	// the garage: the machine's back trails in the light colour chosen burn as its demo boosts, its back unit rolls, a
	// drag moves the view; the main menu: the tutorial and the pollution lock buttons, the machine's legs are posed, and
	// the glossary's machine is posed for the machine shown
	[Fact]
	public void TheGarageAndMenuMachinesShowTheirTrailsAndLegs()
	{
		TestGame.Start(5);
		// The last digit picks the light colour, so 3 lights only trail03.
		varMan.prtsColor = "0101013";
		TestGame.Seconds(2.2f);
		offTrail[] trails = Object.FindObjectsOfType<offTrail>();
		// All eight trails exist; only the chosen one animates and draws.
		Assert.Equal(8, trails.Length);
		Assert.Equal(new[] { "trail03" }, trails.Where(t => t.GetComponent<partsAnim>().enabled).Select(t => t.name));
		Assert.Equal(new[] { "trail03" }, trails.Where(t => t.GetComponent<TrailRenderer>().enabled).Select(t => t.name));
		Quaternion roll = TestGame.Find<backRolling>().transform.localRotation;
		Input.SetMouseButton(0, true);
		Input.mousePosition = new Vector3(1000f, 300f, 0f);
		Input.SetAxis("Mouse Y", 4f);
		TestGame.Frames(1);
		Assert.NotEqual(roll, TestGame.Find<backRolling>().transform.localRotation);
		Assert.Equal(new Vector3(0f, -0.1f, -8f), TestGame.Find<pinchInOut>().myCam.transform.localPosition);

		TestGame.Start(6);
		varMan.polutionLv = 90;
		varMan.prtsLeg = "1000";
		TestGame.Frames(2);
		ctrlLock c = TestGame.Find<ctrlLock>();
		Assert.Equal(new[] { true, true, false, true, false, false }, c.group00.Select(b => b.isEnabled));
		Assert.Equal(new[] { true, true, false, false, false }, c.group01.Select(b => b.isEnabled));
		Assert.All(c.group02, b => Assert.True(b.isEnabled));
		Assert.Equal(0.25f, TestGame.Find<menuPlayerAnim>().myAnim.values[2]);
		TestGame.Find<mainMenu>().loadDictionary();
		TestGame.Frames(2);
		GameObject.Find("11").GetComponent<dicBtn>().dicMachineBtn();
		TestGame.Frames(1);
		Assert.Equal(0.5f, TestGame.Find<menuPlayerAnim>().myAnim.values[2]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BrokenDroneNameIsShownOnTheRaceScreenThenCleared()
	{
		TestGame.Fresh();
		UISc ui = new GameObject("gameSys").AddComponent<UISc>();
		ui.breakLabel = new GameObject("breakLabel", typeof(UILabel)).GetComponent<UILabel>();
		TestGame.Frames(1);
		UISc.breakPlayerName = "cpu03";
		UISc.breakMesSw = true;
		TestGame.Frames(1);
		Assert.Equal("cpu03 ブレイク！", ui.breakLabel.text);
		// The switch is cleared on the frame it is read, so the message is set once and not
		// restarted.
		Assert.False(UISc.breakMesSw);
		// The text stays at least 2.5 seconds after it is shown and is gone by 3.5.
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
		// The sound manager survives the load of scene 10, so the menu music keeps playing.
		Assert.Same(sound, SoundManager.Instance);
		Assert.True(Played(2).isPlaying);

		SoundManager.Instance.PlayVoice(3);
		Assert.Equal("voice3", Played(1).clip.name);
		Assert.True(Played(1).isPlaying);
		// The current music number is kept so it can be played again after bgm6.
		btlUImanage.tmpBGMnumber = SoundManager.BGMnum;
		SoundManager.Instance.PlayBGM(6);
		Assert.Equal("bgm6", Played(2).clip.name);
		SoundManager.Instance.PlayBGM(btlUImanage.tmpBGMnumber);
		Assert.Equal("bgm0", Played(2).clip.name);
		Assert.True(Played(2).isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
