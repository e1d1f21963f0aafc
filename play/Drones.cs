// The prefabs under Resources "cpu/" that the mission controllers load: CPU racers (cpuNN), drones (droneNN, droneLNN,
// turret01) and bosses (bsNN), with the stats, children and components that their scripts read.
using UnityEngine;

/// <summary>
/// Sets up the "cpu" prefabs by adding their components, children and fixed stats; its scripts read
/// these as if they were set in the editor.
/// </summary>
public static class Drones
{
	public static void Register()
	{
		// Picks a builder by name prefix: "cpu" for racers, "bs" for bosses, and any other name
		// (drone, droneL, turret) for drones.
		Engine.Register("cpu", g => { if (g.name.StartsWith("cpu")) Cpu(g); else if (g.name.StartsWith("bs")) Boss(g); else Drone(g); });
	}

	static GameObject Hidden(GameObject g, string name)
	{
		// The child starts inactive; Boss uses this for its break particle and option objects.
		GameObject c = Host.Child(g, name);
		c.SetActive(false);
		return c;
	}

	// a reference the prefab leaves empty (None): it reads as null in the scripts
	static T None<T>(T o) where T : Object
	{
		// For a component, its whole throwaway GameObject is destroyed, so no "none" object is
		// left in the scene.
		Object.DestroyImmediate(o is Component ? ((Component)(Object)o).gameObject : o);
		return o;
	}

	/// <summary>
	/// Gives a CPU racer or a droneL drone a rank trigger in CPU mode, with its player-state and
	/// touched-trigger links left empty.
	/// </summary>
	static void Ranked(GameObject g)
	{
		raceNowRank r = Host.Child(g, "rankTrigger").AddComponent<raceNowRank>();
		r.cpuMode = true;
		r.npasSc = None(new GameObject("none").AddComponent<ntPlayerAnimState>());
		r.gameObject.AddComponent<triggerReturn>().currentTouchTrigger = None(new GameObject("none"));
	}

	static void Cpu(GameObject g)
	{
		g.tag = "Player";
		g.AddComponent<Rigidbody>();
		g.AddComponent<Animator>();
		g.AddComponent<AudioSource>();
		// The racer's name is its prefab name, e.g. "cpu03".
		basicCPU c = g.AddComponent<basicCPU>();
		c.cpuName = g.name;
		c.maxHealth = 8000f; c.maxEnergy = 100f; c.energyReg = 1f;
		c.maxSpeed = 60f; c.bstAccel = 80f; c.bstCoe = 90f; c.bstUsage = 0.5f; c.bstPretime = 0.3f;
		c.cornering = 0.5f; c.acceleration = 1f; c.shockAbsorbCoe = 1f; c.lockonRange = 150f; c.lockTime = 1f;
		c.playerGo = None(new GameObject("none"));
		Ranked(g);
		Host.Child(g, "fireTarget");
		// Runs twice: true builds armL as the left weapon, false builds armR as the right.
		foreach (bool left in new[] { true, false })
		{
			cpuWeapon w = Host.Child(g, left ? "armL" : "armR").AddComponent<cpuWeapon>();
			w.leftWep = left; w.rightWep = !left;
			w.wPow = 300f; w.wRate = 0.5f; w.wUsage = 5f; w.BulletSpeed = 200f; w.wBulletName = "bullet01";
		}
	}

	static void Drone(GameObject g)
	{
		g.tag = "drone";
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		basicDrone d = g.AddComponent<basicDrone>();
		d.health = 3000f; d.maxSpeed = 30f; d.cornering = 0.5f; d.acceleration = 1f;
		// Only drone01 and drone02 have attack mode off; every other drone attacks.
		d.atkMode = g.name != "drone01" && g.name != "drone02";
		d.fireRate = 2f; d.fireDam = 300f; d.fireSpeed = 150f; d.fireRange = 120f; d.aimLevel = 0.5f;
		d.isTurret = g.name.StartsWith("turret");
		d.turretDisable = 20f;
		d.gunObj = Host.Child(g, "gun");
		// The muzzle "mouse" is a child of "gun", so gunObj must exist first.
		d.fireMouse = Host.Child(d.gunObj, "mouse").transform;
		Host.Child(g, "triggerRet").AddComponent<triggerReturn>().currentTouchTrigger = None(new GameObject("none"));
		Host.Child(g, "miniMap_other");
		Host.Child(g, "breakParticle", typeof(ParticleSystem), typeof(droneParticle)).GetComponent<droneParticle>().controlObj = g;
		// Turrets have no rotor.
		if (!d.isTurret) Host.Child(g, "rotor", typeof(droneRotor));
		if (g.name.StartsWith("droneL")) Ranked(g);
		Host.Child(g, "fireTarget");
		GameObject body = Host.Child(g, "body");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<MeshExploder>();
		body.AddComponent<cpuExprode>().controlObj = g;
	}

	static void Boss(GameObject g)
	{
		g.tag = "boss";
		g.AddComponent<Rigidbody>();
		g.AddComponent<Animator>();
		g.AddComponent<AudioSource>();
		g.AddComponent<PhotonView>();
		// Bosses also get a PhotonView, which racers and drones here do not.
		bossCPU b = g.AddComponent<bossCPU>();
		b.battleMode = true;
		// bs01 is type 0; any other boss name is type 1.
		b.cpuType = g.name == "bs01" ? 0 : 1;
		b.cpuName = g.name;
		Host.Child(g, "fireTarget");
		b.def = 100f; b.maxEnergy = 100f; b.energyReg = 1f;
		b.maxSpeed = 60f; b.bstAccel = 100f; b.bstCoe = 120f; b.bstUsage = 1f;
		b.cornering = 0.5f; b.acceleration = 1f; b.shockAbsorbCoe = 1f; b.lockonRange = 300f; b.lockTime = 1f;
		bossWeapon[] w = new bossWeapon[4];
		for (int i = 0; i < 4; i++)
		{
			w[i] = Host.Child(g, "wep0" + (i + 1)).AddComponent<bossWeapon>();
			// wep01 is left and wep02 right; wep03 and wep04 are assist weapons.
			w[i].leftWep = i == 0; w[i].rightWep = i == 1; w[i].assistWep = i > 1;
			w[i].wPow = 400f; w[i].wRate = 1.5f; w[i].wUsage = 5f; w[i].wSpd = 200f; w[i].wNofA = 10;
			// Only wep03 is type 3 and fires "trap01"; the other three fire "bullet01".
			w[i].wType = i == 2 ? 3 : 0;
			w[i].wBulletName = i == 2 ? "trap01" : "bullet01";
		}
		// The same four weapons are linked both as scripts and as GameObjects.
		b.wep01 = w[0]; b.wep02 = w[1]; b.wep03 = w[2]; b.wep04 = w[3];
		b.droneWep1 = w[0].gameObject; b.droneWep2 = w[1].gameObject;
		b.droneWep3 = w[2].gameObject; b.droneWep4 = w[3].gameObject;
		b.particleObj = Hidden(g, "breakParticle");
		b.optionalObj01 = Hidden(g, "option01"); b.optionalObj02 = Hidden(g, "option02");
		b.optionalObj03 = Hidden(g, "option03"); b.optionalObj04 = Hidden(g, "option04");
		GameObject body = Host.Child(g, "body");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<MeshExploder>();
		body.AddComponent<bossExplode>().mainSc = b;
	}
}
