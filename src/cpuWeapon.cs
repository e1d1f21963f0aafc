/*
 * Drives one computer-controlled racer's weapon: every physics step, once a reload time scaled by
 * the racer's level has passed, it decides by weapon type, side and the owner's state whether to
 * fire. Each shot aims at a predicted target point from distLoger and spawns a bullet through
 * fireBullet, which may also start a three-stage blade dash run from FixedUpdate. Update handles
 * effects that time themselves: hiding the racer's minimap and firing at a named object while a
 * nine-second window is open. It reads and writes shared state on the owning basicCPU (energy,
 * weapon lock, animator, boost flag).
 */
using UnityEngine;

public class cpuWeapon : MonoBehaviour {
	
	public basicCPU mainSc;
	public Rigidbody myRigid;
	
	public bool assistWep;
	public bool leftWep;
	public bool rightWep;

	public float wPow;
	public float wRate;
	public float wUsage;
	public float BulletSpeed;

	public string wBulletName;

	public int AssistAmmoCount;
	public float grenadeNo;

	public int wType;

	float trapTimer;
	float randomTime;
	float reloadTimer;
	float mixBltSpd;

	public Transform mousePos;

	Vector3[] posLog = new Vector3[2];
	
	float fireDelayTimer = 0f;
	bool fireDelayFire = false;

	public float selfDamValue;
	public bool powReverse;
	public bool shortRangeWep;
	public bool selfTargetWep;
	public bool spTrapVelo; // velocitrap

	public bool spTrapSanc; // sanctuary
	public GameObject cpuMinimap;
	float diadustTimer = 0f;
	bool diadustSw = false;

	bool csEnabled = false;

	float bladeTimer;
	int bladeState;

	public bool IsJkrWeapon;

	/// <summary>
	/// Multiplier per CPU level, indexed by mainSc.cpuLevel (0 to 16); it scales both shot power in
	/// Start and reload speed in FixedUpdate, so level 0 gives zero power and a reload that never
	/// completes while wRate is positive.
	/// </summary>
	float[] fireRateLevel = new float[] {0.0f,
		0.4f,
		0.4f,
		0.4f,

		0.5f,
		0.5f,

		0.6f,
		0.6f,

		0.7f,
		0.8f,

		0.9f,
		0.9f,

		1.0f,
		1.0f,

		1.1f,
		1.2f,
		1.2f};
	// Use this for initialization
	void Start () {
		reloadTimer = 0f;
		fireDelayTimer = 0f;
		trapTimer = 0f;
		randomTime = 1f;
		fireDelayFire = false;
		diadustTimer = 0f;
		diadustSw = false;
		csEnabled = false;
		bladeState = 0;
		bladeTimer = 0f;
		// Assist weapons first take the owner's assist coefficient (divided when powReverse is
		// set, multiplied otherwise), then the level multiplier; the bst map overrides both with
		// zero power.
		if (assistWep)
		{
			if (powReverse) 
			{
				wPow = wPow / mainSc.assistCoe;
			}
			else 
			{
				wPow = wPow * mainSc.assistCoe;
			}
		}

		wPow = wPow * fireRateLevel[mainSc.cpuLevel];

		// Main weapons aim from their own transform; assist weapons keep the mousePos assigned in
		// the Inspector.
		if (!assistWep)
		{
			mousePos = transform;
		}
		if (varMan.singleModeSelected == (int)varMan.scrambleMapList.bst)
		{
			wPow = 0f;
		}
	}
	void Update()
	{
		// Keeps the minimap hidden for 9 seconds after an assist shot of type diaDust, then shows
		// it again.
		if (diadustSw)
		{
			diadustTimer += Time.deltaTime;
			cpuMinimap.SetActive(false);
			if (diadustTimer > 9f)
			{
				diadustSw = false;
				diadustTimer = 0f;
				cpuMinimap.SetActive(true);
			}
		}

		// A pending csPow is used up in one shot: it becomes wPow, is cleared, and a bullet is
		// fired toward the object named csName; the fire window stays open for 9 seconds from when
		// FixedUpdate opened it.
		if (mainSc.csPow > 0f && wType == (int)varMan.woiType.csGen && csEnabled)
		{
			string t_parentName = string.Empty;
			if (mainSc.csName.Substring(0,1) == "P")
			{
				t_parentName = "123456";
			}
			else 
			{
				t_parentName = mainSc.csName;
			}
			wPow = mainSc.csPow;
			mainSc.csPow = 0f;
			Vector3 t_trVec = GameObject.Find(mainSc.csName).transform.position;
			fireBullet((t_trVec - transform.position).normalized, int.Parse(t_parentName), grenadeNo);
			Debug.Log("#fireCS#");
		}
		if (csEnabled)
		{
			trapTimer += Time.deltaTime;
			if (trapTimer > 9f)
			{
				trapTimer = 0f;
				csEnabled = false;
			}
		}
	}
	
	void FixedUpdate () {
		if (btlUImanage.raceStart && mainSc.playerGo != null) {
			reloadTimer += Time.deltaTime;
			// Example: at level 4 (factor 0.5) with wRate 1, reloadTimer must reach 2 seconds
			// before any branch below may fire.
			if (reloadTimer * fireRateLevel[mainSc.cpuLevel] >= wRate) {
				string parentID = mainSc.playerGo.transform.parent.name;
				// Owner names starting with "P" are replaced by a fixed numeric ID so that
				// int.Parse succeeds.
				if (parentID.Substring(0,1) == "P")
				{
					parentID = "123456";
				}

				mixBltSpd = myRigid.velocity.magnitude + BulletSpeed;

				// Called once per ready step, so the target history used for lead prediction is
				// only sampled while a shot is possible.
				Vector3 toVec = distLoger();
				if (!mainSc.wepLock)
				{
					// The left weapon fires only after the left input has been held for more than
					// 0.4 seconds of ready steps.
					if (leftWep && mainSc.usingLeft && wType != 8 && wType != (int)varMan.woiType.csGen) {
						fireDelayTimer += Time.deltaTime;
						if (fireDelayTimer > 0.4f)
						{
							fireDelayFire = true;
						}
					}

					// Releasing the input resets the delay; a short-range weapon keeps its charged
					// state while the target is 140 units or farther away.
					if (leftWep && !mainSc.usingLeft) {
						if (shortRangeWep) {
							if (mainSc.targetRange < 140f) {
								fireDelayFire = false;
								fireDelayTimer = 0f;
							}
						}
						else {
							fireDelayFire = false;
							fireDelayTimer = 0f;
						}
					}
				
					if (fireDelayFire)
					{
						reloadTimer = 0f;

						if (IsJkrWeapon)
						{
							if (mainSc.jkrSw)
							{
								fireBullet(toVec, int.Parse(parentID), grenadeNo);
							}
						}
						else 
						{
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
						}




						if (!config.bstInfinity)
						{
							mainSc.currentEnergy -= wUsage;
						}
					}

					// The right weapon fires at once; a short-range one only when the target is
					// closer than 140 units.
					if (rightWep && mainSc.usingRight && wType != 8 && wType != (int)varMan.woiType.csGen) {
						if (shortRangeWep) {
							if (mainSc.targetRange < 140f) {
								reloadTimer = 0f;
								
								fireBullet(toVec, int.Parse(parentID), grenadeNo);
								if (!config.bstInfinity)
								{
									mainSc.currentEnergy -= wUsage;
								}
							}
						}
						else {
							reloadTimer = 0f;
							if (IsJkrWeapon)
							{
								if (mainSc.jkrSw)
								{
									fireBullet(toVec, int.Parse(parentID), grenadeNo);
								}
							}
							else 
							{
								fireBullet(toVec, int.Parse(parentID), grenadeNo);
							}


							if (!config.bstInfinity)
							{
								mainSc.currentEnergy -= wUsage;
							}
						}
					}

					if (wType == (int)varMan.woiType.csGen)
					{
						csEnabled = true;
						reloadTimer = 0f;
					}

					// Fires whenever reload allows during the first 3 seconds of each 6-second
					// cycle, and only while the racer's rank is 0.
					if (wType == 8 && mainSc.myCurrentRank == 0)
					{
						trapTimer += Time.deltaTime;
						if (trapTimer > 3f)
						{
							if (trapTimer > 6f)
							{
								trapTimer = 0f;
							}
						}
						else if (trapTimer > 0f)
						{
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
							reloadTimer = 0f;
						}
					}

					// Each assist shot uses one ammo; a diaDust shot spawns no bullet and only
					// starts the minimap blackout in Update.
					if (assistWep && mainSc.usingAssist && AssistAmmoCount > 0 && wType != 3 && wType != 4 && wType != (int)varMan.woiType.missile)
					{
						if (wType == (int)varMan.woiType.diaDust)
						{
							diadustSw = true;
						}
						else 
						{
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
						}
						reloadTimer = 0f;
						AssistAmmoCount --;
					}

					// trapTimer is not reset here, so once past 18 seconds this fires on each
					// ready step until ammo runs out.
					if (assistWep && AssistAmmoCount > 0 && wType == 3 && mainSc.myCurrentRank != 0) {
						trapTimer += Time.deltaTime;
						if (trapTimer > 18f) {
							reloadTimer = 0f;
							
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
							
							AssistAmmoCount -= 1;
						}
					}

					if (assistWep && AssistAmmoCount > 0 && wType == (int)varMan.woiType.sanc && mainSc.myCurrentRank != 0) {
						trapTimer += Time.deltaTime;
						if (trapTimer > 18f) {
							reloadTimer = 0f;
							
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
							
							AssistAmmoCount -= 1;
						}
					}

					// Fires at random intervals of 0.5 to 7 seconds; each shot draws the next
					// interval.
					if (assistWep && AssistAmmoCount > 0 && wType == 4) {
						trapTimer += Time.deltaTime;
						if (trapTimer > randomTime) {
							randomTime = Random.Range(0.5f, 7.0f);
							trapTimer = 0f;
							reloadTimer = 0f;
							AssistAmmoCount -= 1;
							fireBullet(toVec, int.Parse(parentID), grenadeNo);
						}
					}

					// Main weapons of type 4 fire at random 0.5 to 5 second intervals, but only
					// while energy is above half of the maximum.
					if (wType == 4 && mainSc.myCurrentRank != 99)
					{
						if (rightWep || leftWep)
						{
							if (mainSc.currentEnergy > mainSc.maxEnergy * 0.5f)
							{
								trapTimer += Time.deltaTime;
								if (trapTimer > randomTime) {
									randomTime = Random.Range(0.5f, 5.0f);
									trapTimer = 0f;
									reloadTimer = 0f;
									fireBullet(toVec, int.Parse(parentID), grenadeNo);
									if (!config.bstInfinity)
									{
										mainSc.currentEnergy -= wUsage;
									}
								}
							}
						}
					}

					if (wType == (int)varMan.woiType.nuGen && mainSc.currentEnergy > mainSc.maxEnergy * 0.5f)
					{
						reloadTimer = 0f;
						fireBullet(toVec, int.Parse(parentID), grenadeNo);
					}
				}
			}
			// Blade dash: on its first step, stage 1 pushes the racer toward the player at
			// BulletSpeed, then plays the animation for 1.5 seconds; stage 2 cuts speed to 20%;
			// stage 3 holds the racer still for 2 seconds, then frees the weapon lock.
			if (bladeState == 1)
			{
				if (bladeTimer == 0f)
				{
					Vector3 t_trVect = (mainSc.playerGo.transform.position - mainSc.gameObject.transform.position).normalized;
					mainSc.gameObject.GetComponent<Rigidbody>().AddForce(t_trVect * BulletSpeed, ForceMode.VelocityChange);
				}
				bladeTimer += Time.deltaTime;
				mainSc.bstSw = true;
				mainSc.myAnim.SetLayerWeight(2, 1f);
				mainSc.myAnim.SetInteger("graSelect", 1);
				if (rightWep)
				{
					mainSc.myAnim.SetFloat("graLR", 1f);
				}
				else 
				{
					mainSc.myAnim.SetFloat("graLR", 0f);
				}
				if (bladeTimer > 1.5f)
				{
					bladeTimer = 0f;
					bladeState = 2;
				}
			}
			else if (bladeState == 2)
			{
				bladeState = 3;
				mainSc.gameObject.GetComponent<Rigidbody>().velocity *= 0.2f;
				mainSc.myAnim.SetInteger("graSelect", 0);
			}
			else if (bladeState == 3)
			{
				bladeTimer += Time.deltaTime;
				mainSc.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				if (bladeTimer > 2f)
				{
					bladeTimer = 0f;
					bladeState = 0;
					mainSc.bstSw = false;
					mainSc.wepLock = false;
					mainSc.myAnim.SetLayerWeight(2, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Predicts where the target will be when the bullet arrives. Example: a move of (0.1,0,0)
	/// between samples, times 21, gives (2.1,0,0); at range 100 and speed 50, flight time is 2, so
	/// the aim point is 4.2 units ahead in x and 1 unit lower.
	/// </summary>
	Vector3 distLoger()
	{
		posLog[1] = posLog[0];
		posLog[0] = mainSc.targetVector;

		Vector3 posVelo = (posLog[0] - posLog[1]) * 21f;
		
		float time = mainSc.targetRange / mixBltSpd;
		Vector3 dist = posVelo * time + posLog[0];
		dist = new Vector3(dist.x, dist.y - 1f, dist.z);
		return dist; 
	}

	/// <summary>
	/// Spawns the prefab named wBulletName at this weapon and sets the bullet's power, target and
	/// owner; wType then picks extra setup, and a velocity change along the aim direction launches
	/// it.
	/// </summary>
	void fireBullet(Vector3 enemyPos, int enID, float grNo)
	{
		GameObject bulletObj = Instantiate(Resources.Load("bullet/" + wBulletName), transform.position, transform.rotation) as GameObject;
		bullet bltSc = bulletObj.GetComponent<bullet>();
		bltSc.pow = wPow;
		bltSc.localHit = false;
		// Self-target weapons aim the bullet at their own racer, whose object name must parse as
		// an integer.
		if (selfTargetWep)
		{
			bltSc.targetID = int.Parse(mainSc.gameObject.name);
		}
		else 
		{
			bltSc.targetID = enID;
		}
		bltSc.bulletOwnerName = mainSc.gameObject.name;
		if (wType != 4) {
			// Every type except 4 scales its homing limit by the owner's lockon range and takes
			// the combined speed.
			bltSc.howmingLimit = bltSc.howmingLimit * mainSc.lockonRange * 0.8f;
			bltSc.bulletSpd = mixBltSpd;
		}
		if (wType == (int)varMan.woiType.missile) {
			bltSc.param01 = grNo;
		}
		else if (wType == (int)varMan.woiType.phase) {
			bltSc.sniperBullet = false;
		}
		else if (wType == 6)
		{
			bulletObj.transform.rotation = Quaternion.identity;
			// Type 6 attaches the bullet to the weapon's parent and locks weapons, which starts
			// the blade stage machine in FixedUpdate.
			bulletObj.transform.parent = transform.parent.gameObject.transform;
			bulletObj.transform.localScale = new Vector3(1f, 1f, 1f);
			mainSc.wepLock = true;
			bladeState = 1;
		}
		else if (wType == (int)varMan.woiType.ran)
		{
			bulletObj.name = Random.Range(10000,999999).ToString();
		}




		bulletObj.layer = 8; // cpuBullet
		// These fixed names are set after the random name, so they take its place.
		if (spTrapSanc)
		{
            bulletObj.name = "sanctuary";
		}
		if (spTrapVelo)
		{
			bulletObj.name = "velocitrap";
		}
		if (IsJkrWeapon)
		{
			bltSc.bulletCategory = (int)varMan.fireMode.jokerMissile;
		}

		Vector3 shotVec = (enemyPos - mousePos.position).normalized;
		Vector3 bulletVec = mixBltSpd * shotVec;
		// Trap bullets are pushed opposite the aim direction, away from the target.
		if (wType == (int)varMan.woiType.trap) {
			bulletObj.GetComponent<Rigidbody>().AddForce(-bulletVec, ForceMode.VelocityChange);
		}
		else {
			bulletObj.GetComponent<Rigidbody>().AddForce(bulletVec, ForceMode.VelocityChange);
		}
	}
}
