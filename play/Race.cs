// The race's prefabs under Resources: the player's machine "Player" (inner, weapons, cameras, rank trigger, effects),
// bullets and grenades under "bullet/", the courses under "course/" with their numbered checkpoints and their ground, and
// the scene views "gameSys"/"gameSysRace" that photonPrefabLoader spawns.
using System.Linq;
using UnityEngine;

public static class Race
{
	// the race scene (3): gameSys starts the race, the HUD and countdown that connects
	// shows (the stick, the hit flash, the override gauge and button, the boost glow), the camera over the course until
	// the player's machine comes, the minimap, the battle arena and tower that are built into the scene, the failure sign
	// of the missions, the test play's settings and the result panel that racingManage opens at the finish
	public static readonly string[] Scene =
	{
		"gameSys:connects,PhotonView,-scManager,-racingManage,-UISc",
		"keyManage:keyManage",
		"photonPrefabLoader:photonPrefabLoader",
		"!UIROOT",
		"UIROOT/UICamera:Camera",
		"UIROOT/joyStick:joyStickSc",
		"joyStick/innerJoyStick:UISprite",
		"UIROOT/flash:flashEff",
		"!flash/effectGo",
		"!flash/effectGoJKR",
		"UIROOT/orGage:TweenAlpha,orGageFlash",
		"UIROOT/orButton:orDisabled",
		"UIROOT/bstEffect:UISprite,TweenAlpha,bstEffMng",
		"preRaceCamera:Camera,preRaceCamManage",
		"minimap:minimapScaler",
		"stage:courseSelecter",
		"stage/stg04",
		"stage/stg04a",
		"stage/stg07",
		"!UICOUNT",
		"UICOUNT/UIt01",
		"UICOUNT/UIt02",
		"UICOUNT/UIt03",
		"!failedUI",
		"showMessage:showMessage",
		"!messageGo",
		"!testSettings",
		"testSettings/turnTest:Rigidbody,physicsTest",
		"!result:raceResult",
		"!result/loadingUI",
		"!result/singleUI",
		"!result/onlineUI",
		"!result/tatkUI",
		"!result/mane05",
	};

	public static void Register()
	{
		Engine.Register("Player", Player);
		Engine.Register("bullet", Bullet);
		Engine.Register("course", Course);
		Engine.Register("gameSys", g => g.AddComponent<PhotonView>().gameObject.AddComponent<roomMain>());
		Engine.Register("gameSysRace", g => g.AddComponent<PhotonView>());
	}

	// the battle arena (stage04, stage04a) and the tower (stage07) are built into the race scene, not loaded by connects:
	// courseSelecter keeps the one of the course chosen and turns the others off before anything reads them, so only the
	// one kept is given its checkpoints and ground; the tower has its centre point "00" too
	public static void SceneMap()
	{
		courseSelecter c = Host.Live<courseSelecter>();
		foreach (GameObject stage in new[] { c.stg04, c.stg04a, c.stg07 })
			if (btlUImanage.mapName == "course/stage" + stage.name.Substring(3)) Course(stage);
		Host.Child(c.stg07, "00").transform.localPosition = new Vector3(0f, 2.5f, -300f);	// the tower's centre, that the machines face at the start
	}

	static void Player(GameObject g)
	{
		g.tag = "Player";
		g.AddComponent<PhotonView>();
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<AudioListener>().enabled = false;
		g.AddComponent<AudioSource>();
		playerMove move = g.AddComponent<playerMove>();
		g.AddComponent<myNameChange>();
		g.AddComponent<localHitCheck>();
		Host.Child(g, "fireTarget");

		GameObject inner = move.inner = Host.Child(g, "inner");
		inner.AddComponent<PhotonView>();
		inner.AddComponent<Animator>();
		ntPlayerAnimState state = inner.AddComponent<ntPlayerAnimState>();
		playerStatus status = inner.AddComponent<playerStatus>();
		inner.AddComponent<sendUIdata>().enabled = false;
		playerAnim anim = inner.AddComponent<playerAnim>();
		anim.enabled = false;
		GameObject cam = Host.Child(Host.Child(inner, "cameraPivot"), "Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().enabled = false;
		mainCamManage view = cam.AddComponent<mainCamManage>();
		view.mainCam = true;
		view.camPivot = cam.transform.parent.gameObject;
		cam.AddComponent<CameraShake>().camTransform = cam.transform;
		Host.Child(cam, "mirror", typeof(Camera), typeof(camMirror));
		GameObject snipe = Host.Child(cam, "snipeCamera");
		snipe.AddComponent<Camera>().enabled = false;

		weaponSc[] w = new weaponSc[3];
		string[] names = { "armL", "armR", "assist" };
		for (int i = 0; i < 3; i++)
		{
			GameObject a = Host.Child(inner, names[i]);
			a.AddComponent<PhotonView>();
			w[i] = a.AddComponent<weaponSc>();
			w[i].rightLeft = i == 1;
			w[i].backunit = i == 2;
			w[i].player = g;
			w[i].inner = inner;
			w[i].snipeCamGo = snipe;
		}
		Host.Child(Host.Child(w[2].gameObject, "unit"), "mouse", typeof(backMouse));
		status.LarmGo = anim.Lwp = w[0].gameObject; status.LarmSc = w[0];
		status.RarmGo = anim.Rwp = w[1].gameObject; status.RarmSc = w[1];
		status.subWeaponGo = anim.Bwp = w[2].gameObject; status.subWeaponSc = w[2];
		status.pmSc = move;

		GameObject marker = anim.lockMarker = Host.Child(g, "lockMarker");
		marker.AddComponent<PhotonView>();
		marker.AddComponent<markerArea>().inner = inner;

		Host.Child(g, "rankTrigger").AddComponent<raceNowRank>().npasSc = state;

		// the body: its colours from the owner's "col", its break effect, the back light that follows the boost
		GameObject body = Host.Child(Host.Child(inner, "body"), "mesh");
		body.AddComponent<MeshRenderer>().sharedMaterials = new[] { "col1", "col2", "col3", "col4" }.Select(n => new Material { name = n }).ToArray();
		body.AddComponent<colorChange>();
		body.AddComponent<MeshExploder>();
		body.AddComponent<explode>();
		backLight light = Host.Child(body.transform.parent.gameObject, "backLight").AddComponent<backLight>();
		light.mainCam = cam;
		light.mainGo = Host.Child(light.gameObject, "light");
		light.mainGo.AddComponent<MeshRenderer>();
		light.orGo = Host.Child(light.gameObject, "override");

		// the smoke that follows the speed, the burst of a break, the glow around the machine in its light colour, the
		// trail of the higher qualities; bulletDestroy hides the bullets that hit another player's machine
		Host.Child(g, "smoke", typeof(ParticleSystem), typeof(particleMan)).GetComponent<particleMan>().player = g;
		Host.Child(inner, "breakParticle", typeof(ParticleSystem), typeof(particleMan)).GetComponent<particleMan>().normalParticle = false;
		aroundEffectManage around = Host.Child(g, "around", typeof(ParticleSystem), typeof(aroundEffectManage)).GetComponent<aroundEffectManage>();
		around.myParticle = around.GetComponent<ParticleSystem>();
		Host.Child(g, "trail", typeof(TrailRenderer), typeof(graphicQualityTrailChanger)).GetComponent<TrailRenderer>().enabled = false;
		g.AddComponent<bulletDestroy>();
	}

	// greNN: the blast of a rocket or grenade; starrain: a spread of small bullets; the rest fly and hit, their look "blt"
	static void Bullet(GameObject g)
	{
		g.layer = 10;	// the player's own shots: the layer that drones, CPUs and bosses take hits from, and the player does not
		Rigidbody rb = g.AddComponent<Rigidbody>();
		rb.useGravity = false;
		g.AddComponent<AudioSource>();
		if (g.name.StartsWith("gre"))
		{
			g.tag = "bomb";
			g.AddComponent<SphereCollider>();
			g.AddComponent<ParticleSystem>();
			grenade b = g.AddComponent<grenade>();
			b.killTime = 1f;
			b.kleinSw = g.name == "gre09";
			return;
		}
		if (g.name == "starrain")
		{
			g.AddComponent<starRain>();
			for (int i = 0; i < 3; i++) Bullet(Host.Child(g, "bullet"));
			return;
		}
		g.tag = "bullet";
		g.AddComponent<BoxCollider>();
		bullet s = g.AddComponent<bullet>();
		s.lifeTime = 3f;
		s.bladeSw = g.name.StartsWith("blade");
		s.missileType = g.name.StartsWith("missile") ? 1 : 0;
		s.grenadeSw = g.name.StartsWith("rocket") || g.name.StartsWith("bullet02");
		if (s.bladeSw) Host.Child(g, "edge").layer = 10;
		Host.Child(g, "blt", typeof(MeshRenderer));
	}

	// checkpoints "01".."180" around a loop, triggers tagged for raceNowRank, and the ground that holds the machines up
	static void Course(GameObject g)
	{
		for (int i = 1; i <= 180; i++)
		{
			GameObject p = Host.Child(g, i.ToString("00"));
			p.tag = "rankTrigger";
			p.AddComponent<BoxCollider>().isTrigger = true;
			p.transform.localPosition = new Vector3((float)System.Math.Sin(i * System.Math.PI / 90) * 300f, 2.5f, (float)System.Math.Cos(i * System.Math.PI / 90) * 300f - 300f);
		}
		g.AddComponent<Ground>();
	}

	// stands in for the course's ground collider: physics is not rebuilt, so a falling machine stops on the ground
	class Ground : MonoBehaviour
	{
		void LateUpdate()
		{
			foreach (Rigidbody rb in FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic && r.transform.position.y < 0f))
			{
				rb.transform.position = new Vector3(rb.transform.position.x, 0f, rb.transform.position.z);
				if (rb.velocity.y < 0f) rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
			}
		}
	}
}
