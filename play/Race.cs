// The race's prefabs under Resources: the player's machine "Player" (inner, weapons, cameras, rank trigger), bullets and
// grenades under "bullet/", the courses under "course/" with their numbered checkpoints and their ground, and the scene
// views "gameSys"/"gameSysRace" that photonPrefabLoader spawns.
using System.Linq;
using UnityEngine;

public static class Race
{
	// the race scene (3): gameSys starts the race, the HUD and countdown that connects
	// shows, the failure sign of the missions and the result panel that racingManage opens at the finish
	public static readonly string[] Scene =
	{
		"gameSys:connects,PhotonView,-scManager,-racingManage,-UISc",
		"keyManage:keyManage",
		"photonPrefabLoader:photonPrefabLoader",
		"!UIROOT",
		"!UICOUNT",
		"UICOUNT/UIt01",
		"UICOUNT/UIt02",
		"UICOUNT/UIt03",
		"!failedUI",
		"!testSettings",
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

	// battle arena (6) and tower (10) are built into the race scene instead of loaded by connects
	public static void SceneMap()
	{
		if (btlUImanage.mapName == "course/stage04" || btlUImanage.mapName == "course/stage04a" || btlUImanage.mapName == "course/stage07")
			Object.Instantiate(Resources.Load(btlUImanage.mapName)).name = "course";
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
			w[i].backunitMouse = Host.Child(a, "mouse");
		}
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
	}

	// greNN: the blast of a rocket or grenade; starrain: a spread of small bullets; the rest fly and hit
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
