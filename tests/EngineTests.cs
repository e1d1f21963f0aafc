/*
 * Runs the game's own scripts through TestGame and Engine to pin down the frame rules the game
 * depends on: only enabled scripts on active objects update, Find skips inactive objects, Destroy
 * and LoadLevel apply when the frame ends, and Instantiate copies fields and remaps references.
 * Each test starts from TestGame.Fresh or TestGame.Start, so no scene state carries over between
 * tests.
 */
using UnityEngine;
using Xunit;

// The engine's rules that the game rests on, seen through the game's own scripts.
public class EngineTests
{
	[Fact]
	public void StartRunsBeforeUpdatesAndOnlyEnabledActiveScriptsUpdate()
	{
		TestGame.Fresh();
		droneRotor on = new GameObject("on").AddComponent<droneRotor>();
		droneRotor off = new GameObject("off").AddComponent<droneRotor>();
		off.enabled = false;
		droneRotor hidden = new GameObject("hidden").AddComponent<droneRotor>();
		hidden.gameObject.SetActive(false);
		// A plain rotor turns 20 degrees the negative way per frame, so two frames give -40, which
		// eulerAngles reports as 320.
		TestGame.Frames(2);
		Assert.Equal(320f, on.transform.eulerAngles.y, 2);
		Assert.Equal(0f, off.transform.eulerAngles.y, 2);
		Assert.Equal(0f, hidden.transform.eulerAngles.y, 2);
		hidden.gameObject.SetActive(true);
		TestGame.Frames(1);
		Assert.Equal(340f, hidden.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void FindSeesOnlyActiveObjects()
	{
		TestGame.Fresh();
		new GameObject("orGauge").AddComponent<orDisabled>();
		Assert.NotNull(GameObject.Find("orGauge"));
		TestGame.Frames(1);
		Assert.Null(GameObject.Find("orGauge"));
	}

	[Fact]
	public void DestroyTakesEffectAtTheEndOfTheFrame()
	{
		TestGame.Fresh();
		adsController ads = new GameObject("ads").AddComponent<adsController>();
		GameObject game = new GameObject("game");
		game.SetActive(false);
		ads.mainGameSys = game;
		ads.machineFrame = ads.mainUI = new GameObject("ui");
		// In its first frame adsController activates mainGameSys and destroys its own object;
		// after the frame the component compares equal to null through Unity's overloaded ==.
		TestGame.Frames(1);
		Assert.True(game.activeSelf);
		Assert.True(ads == null);
		Assert.Null(GameObject.Find("ads"));
	}

	[Fact]
	public void InstantiateCopiesFieldsAndPointsReferencesAtTheClones()
	{
		TestGame.Fresh();
		Engine.Register("drone/rotor", g =>
		{
			g.AddComponent<droneRotor>().inverseSw = true;
			cpuExprode exp = g.AddComponent<cpuExprode>();
			exp.controlObj = new GameObject("body");
			exp.controlObj.transform.parent = g.transform;
		});
		GameObject a = (GameObject)Object.Instantiate(Resources.Load("drone/rotor"), new Vector3(1, 2, 3), Quaternion.identity);
		Assert.Equal("rotor(Clone)", a.name);
		Assert.Equal(new Vector3(1, 2, 3), a.transform.position);
		Assert.True(a.GetComponent<droneRotor>().inverseSw);
		Assert.Same(a.transform.Find("body").gameObject, a.GetComponent<cpuExprode>().controlObj);
		TestGame.Frames(1);
		// inverseSw turns the rotor the positive way: one frame gives 20, where a plain rotor
		// shows 340.
		Assert.Equal(20f, a.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void LoadLevelReplacesTheSceneAtTheEndOfTheFrameAndKeepsWhatIsNotDestroyedOnLoad()
	{
		TestGame.Start(6);
		mainMenu menu = TestGame.Find<mainMenu>();
		SoundManager sound = SoundManager.Instance;
		menu.loadDictionary();
		Assert.Equal(6, Application.loadedLevel);
		// loadDictionary asks for scene 10, but loadedLevel stays 6 until the frame ends; the
		// SoundManager instance survives the load.
		TestGame.Frames(1);
		Assert.Equal(10, Application.loadedLevel);
		Assert.True(menu == null);
		Assert.NotNull(TestGame.Find<dictionaryMain>());
		Assert.Same(sound, SoundManager.Instance);
	}
}
