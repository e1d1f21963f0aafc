/*
 * Drives a computer-controlled drone: Awake picks a difficulty level and Start scales speed,
 * cornering, health, damage and range by that level's coefficient. FixedUpdate pushes it forward
 * once btlUImanage.raceStart is set, steers it toward the next numbered waypoint (or random
 * numbered points on map "6"), holds it to the ground with a downward raycast, sidesteps shots
 * seen ahead, and, with atkMode on, aims with lead and fires at the player. A collision only
 * records the hitting object, and the next Update applies the damage. At zero health the drone
 * breaks once and is destroyed three seconds later, while static flags on btlUImanage and
 * scManager tell other code about hits and breaks.
 */
using UnityEngine;

public class basicDrone : MonoBehaviour {

	public float maxSpeed;
	public float health;
	public float cornering;
	public float acceleration;
	private Rigidbody myRigid;
	private GameObject currentTouchTrigger;
	private GameObject astTmpObj;
	private Vector3 astTargetPos;
	private triggerReturn trSc;
	private int randomMoveState;
	private float randomMoveTimer;
	private float randomMoveTmp;
	private GameObject movePosObj;
	private int spMoveTargetNum;
	private bool spMoveRunningSw;
	private GameObject dodgeObject;
	private bool dodgeLeftRight;
	private bool jumpSw;
	private float jumpTimer;
	private bool atkDamSw;
	private GameObject atkDamGo;
	private float bdamTemp;
	public bool atkMode;
	public float fireRate;
	public float fireDam;
	public float fireSpeed;
	public int bulletType;
	public float fireRange;
	public Transform fireMouse;
	public GameObject gunObj;
	private float fireTimer;
	public float aimLevel;
	private Vector3 tmpVec;
	private float marginDist;
	private float tmpRng;
	private Vector3[] posLog = new Vector3[2];
	private float breakTimer;
	public PhotonPlayer myPhotonPlayer;
	public bool isTurret;
	public float turretDisable;
	private float turretDisableTimer;
	public bool fireOnly;
	private GameObject playerObject;
	private float vanishTimer;
	public int cpuLevel = 1;
	public bool wallSw;
	private float wallTimer;
	public bool rpcSendThrough;
	private bool endlessDamageFlag;
	/// <summary>
	/// Indexed by cpuLevel, so cpuLevel must be 0 to 15. Level 0 gives 0, which zeroes health and
	/// fire damage, and the fire-interval test in FixedUpdate then never passes for a positive
	/// fireRate.
	/// </summary>
	private float[] cpuLevelCoe = new float[]{
		0f,	//0
		0.5f,	//1
		0.6f,	//2
		0.7f,	//3
		0.8f,	//4
		0.85f,	//5
		0.9f,	//6
		0.95f,	//7
		1f,	//8
		1.05f,	//9
		1.1f,	//10
		1.15f,	//11
		1.2f,	//12
		1.25f,	//13
		1.35f,	//14
		1.45f	//15
	};


	/// <summary>
	/// Awake runs before Start, so the level is fixed before Start scales stats. Mode 99 forces
	/// level 7 (0.95); any other mode overrides the inspector default with the player's selected
	/// class.
	/// </summary>
	void Awake () {
		if(varMan.playMode == 99) {
			cpuLevel = 7;
		} else {
			cpuLevel = varMan.snglSelectClass;
		}
	}


	// Use this for initialization
	void Start () {

		// Only 40% of the coefficient's deviation is applied. For maxSpeed 100 at level 15 (1.45):
		// (145 - 100) * 0.4 + 100 = 118. fireRange below is scaled the same way.
		maxSpeed = (maxSpeed * cpuLevelCoe[cpuLevel] - maxSpeed) * 0.4f  + maxSpeed;
		// Cornering gets an additive bump, for example 0.5 + 1.45 * 0.1 = 0.645.
		cornering = cpuLevelCoe[cpuLevel] * 0.1f + cornering;
		health *= cpuLevelCoe[cpuLevel];
		fireDam *= cpuLevelCoe[cpuLevel];
		fireRange = (fireRange * cpuLevelCoe[cpuLevel] - fireRange) * 0.4f + fireRange;

		if(varMan.playMode == 0) {
			fireDam = 4000f;
		}

		myRigid =  GetComponent<Rigidbody>();
		randomMoveState = 0;
		randomMoveTimer = 0;
		randomMoveTmp = 0;
		movePosObj = this.gameObject;
		spMoveTargetNum = 1;
		spMoveRunningSw = false;
		jumpSw = false;
		jumpTimer = 0;
		// Requires a child named "triggerRet" with a triggerReturn. stearingAssist reads its
		// currentTouchTrigger each physics step.
		trSc = this.transform.FindChild("triggerRet").gameObject.GetComponent<triggerReturn >();
		if(PhotonNetwork.offlineMode == true) {
			// Offline, the name becomes a random number, which gunFire later stamps on each bullet
			// as bulletOwnerName.
			this.gameObject.name = Random.Range(5000, 99999).ToString();
		}
		atkDamSw = false;
		bdamTemp = 0;
		breakTimer = 0;
		vanishTimer = 0;
		fireTimer = 0;
		turretDisableTimer = 0;
		wallTimer = 0;
		rpcSendThrough = false;
		if(varMan.playMode == 0) {
			this.transform.FindChild("miniMap_other").gameObject.SetActive(false);
		}
		endlessDamageFlag = false;
	}
	
	// Update is called once per frame
	void Update () {

		// The target is looked up again every frame until found. Map "10" targets the object
		// tagged "boss", and other maps target "myPlayer".
		if(playerObject == null) {
			if(varMan.selectMapCode == "10") {
				playerObject = GameObject.FindGameObjectWithTag("boss").gameObject;
			} else if(GameObject.FindGameObjectWithTag("myPlayer") != null) {
				playerObject = GameObject.FindGameObjectWithTag("myPlayer").gameObject;
			}
		}

		if(!fireOnly) {
			// This is deferred damage: OnCollisionEnter only stores the object, atkDam turns it
			// into bdamTemp here, and health is clamped at 0.
			if(atkDamSw == true) {
				atkDamSw = false;
				atkDam(atkDamGo);
				health -= bdamTemp;
				if(health < 0) health = 0;
				bdamTemp = 0;
			}
			
			if(health <= 0 ) {
				// A breakTimer of 0 marks the first frame at zero health, so breakMe and the
				// network break flag run once. The timer then grows until the object is destroyed
				// at 3 s.
				if(breakTimer == 0) {
					breakMe();
					if(varMan.playMode == 3 && !rpcSendThrough) {
						scManager.sendDroneBreak = true;
					}
				} else if(breakTimer >= 3) {
					Destroy(this.gameObject);
				}
				breakTimer += Time.deltaTime;
			}
	
			// isTurret....
			if(isTurret && turretDisable < 100f) {
				turretDisableTimer += Time.deltaTime;
				if(turretDisable < turretDisableTimer) Destroy(this.gameObject);
			}
		}

		if(varMan.playMode == 0) {
			// !!!!basic無敵ボット削除!!!!
			if(varMan.selectMapCode == "6" || varMan.selectMapCode == "10") {
				vanishTimer += Time.deltaTime;
				if(vanishTimer > 25f) {
					Destroy(this.gameObject);
				}
			}
		}

		// Once wallSw is set, the object moves to layer 25 after 0.6 s. That is one of the layers
		// OnCollisionEnter reacts to.
		if(wallSw) {
			wallTimer += Time.deltaTime;
			if(wallTimer > 0.6f) {
				this.gameObject.layer = 25;
			}
		}

		if(endlessDamageFlag) {
			// The drain is 120 health per second. It stops once health reaches 0, and the break
			// logic above then takes over.
			health -= Time.deltaTime * 120f;
			if(health <= 0f) {
				endlessDamageFlag = false;
			}
		}
	}
	
	void FixedUpdate () {

		// A turret with fireOnly skips all movement and only runs the attack block below.
		if(isTurret && fireOnly) {
		} else {
			//　前進させる
			if(health > 0 && btlUImanage.raceStart) {
				// The drone accelerates only below maxSpeed. Above it, speed is clamped to twice
				// maxSpeed, so jump or dodge forces can carry it past maxSpeed.
				if(myRigid.velocity.magnitude < maxSpeed) myRigid.AddForce (transform.TransformDirection (Vector3.forward) * 75.0f * acceleration);
				else {
	 				myRigid.velocity = Vector3.ClampMagnitude(myRigid.velocity, maxSpeed * 2f);
				} 
			}

			if(varMan.selectMapCode == "6") {
				// State 0 waits a random 2 to 8 s with movePosObj set to itself, so it does not
				// turn. State 1 lasts 1 s and then picks a waypoint "01" to "13", since the
				// integer Random.Range excludes 14.
				if(randomMoveState == 0) {
					if(randomMoveTmp == 0) {
						randomMoveTmp = Random.Range(2f, 8f);
					}
					randomMoveTimer += Time.deltaTime;
					if(randomMoveTimer > randomMoveTmp) {
						randomMoveTimer = 0;
						randomMoveState = 1;
						randomMoveTmp = 0;
						movePosObj = this.gameObject;
					}
				} else if(randomMoveState == 1) {
					randomMoveTimer += Time.deltaTime;
					if(randomMoveTimer > 1) {
						randomMoveTimer = 0;
						randomMoveState = 0;
						int movePosCode = Random.Range(1, 14);
						if(movePosCode < 10) {
							movePosObj = GameObject.Find("0" + movePosCode).gameObject;
						} else {
							movePosObj = GameObject.Find(movePosCode.ToString ()).gameObject;
						}
					}
				}
				if(movePosObj != this.gameObject) transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(movePosObj.transform.position - this.transform.position), 0.7f);
			} else {
				// 旋回させる
				stearingAssist();
			}
			

			
			if(jumpSw) {
				jumpTimer += Time.deltaTime;
				// For 0.2 s, every physics step adds an upward velocity change of 68.
				myRigid.AddForce(Vector3.up * 68f, ForceMode.VelocityChange);
				if(jumpTimer > 0.2f) {
					jumpTimer = 0;
					jumpSw = false;
				}
			}
			
			Vector3 tmpAngular = myRigid.angularVelocity;
			// Pitch and roll spin are removed, and only yaw rotation survives.
			myRigid.angularVelocity = new Vector3(0f, tmpAngular.y, 0f);
			
			Vector3 dirRay = -transform.up;
			RaycastHit hit;
			// On "gnd", the down ray and its reflection are compared in the XY and ZY planes. On
			// level ground under an upright drone both dots are -1, so nothing happens. A dot
			// above -0.5 means the drone is tilted more than 30 degrees from the surface, and it
			// is snapped upright keeping its yaw. The pull toward the ground grows with height: 10
			// units up gives a force of 120.
			if (Physics.Raycast(this.transform.position, dirRay, out hit, 240)) {
				Vector3 hitlDir = hit.point - this.transform.position;
				hitlDir = hitlDir.normalized;
				Vector3 refrectLDir = Vector3.Reflect(hitlDir, hit.normal);
				refrectLDir = refrectLDir.normalized;
				
				float tmpRotaY = transform.localRotation.eulerAngles.y;
				
				if(hit.collider.tag == "gnd") {
					
					Vector2 vec2_a = new Vector2(hitlDir.x, hitlDir.y);
					Vector2 vec2_b = new Vector2(refrectLDir.x, refrectLDir.y);
					float rad1 = Vector2.Dot(vec2_a, vec2_b);
					
					Vector2 vec2_c = new Vector2(hitlDir.z, hitlDir.y);
					Vector2 vec2_d = new Vector2(refrectLDir.z, refrectLDir.y);
					float rad2 = Vector2.Dot(vec2_c, vec2_d);
					
					if(rad1 > -0.5f || rad2 > -0.5f) {
						transform.rotation = Quaternion.Euler(new Vector3(0, tmpRotaY, 0));
					}
					
					Vector3 tmpVecg = transform.TransformDirection(-Vector3.up);
					myRigid.AddForce(tmpVecg * hit.distance * 12f);
				} else {
					transform.rotation = Quaternion.Euler(new Vector3(0, tmpRotaY, 0));
				}
				
				
				Debug.DrawLine(transform.position, hit.point, Color.green);
				Debug.DrawRay(hit.point, refrectLDir, Color.red);
			} else {
				// With no ground within 240 units on maps 6 or 10, the drone is teleported to a
				// random point "01" to "05".
				if(varMan.selectMapCode == "6" || varMan.selectMapCode == "10") {
					this.transform.position = GameObject.Find("0" + Random.Range(1, 6)).gameObject.transform.position;
				}
			}
			
			
			
			// 被弾検知
			if(Physics.Raycast(transform.position, transform.forward, out hit, 70)) {
				// The shot is remembered after it leaves the ray. Dodging continues while it stays
				// within 70 units.
				if(hit.collider.tag == "bullet" || hit.collider.tag == "bomb") {
					dodgeObject = hit.collider.gameObject;
					Debug.Log("seachDodge");
				}
			}
			
			if(dodgeObject != null && Vector3.Distance(dodgeObject.transform.position, transform.position) <= 70) {
				Debug.Log("into dodge area");
				// An obstacle within 35 on the right selects a rightward push. The push on either
				// side is skipped if something is within 8 units that way.
				if(Physics.Raycast(this.transform.position, transform.right, out hit, 35)) {
					dodgeLeftRight = true;
				} else {
					dodgeLeftRight = false;
				}
				if(dodgeLeftRight) {
					if(Physics.Raycast(this.transform.position, transform.right, out hit, 8)) {
					} else {
						myRigid.AddForce ( transform.TransformDirection (Vector3.right) * 120.0f * acceleration );
						Debug.Log("addRight");
					}
				} else {
					if(Physics.Raycast(this.transform.position, -transform.right, out hit, 8)) {
					} else {
						myRigid.AddForce ( transform.TransformDirection (-Vector3.right) * 120.0f * acceleration );
						Debug.Log("addLeft");
					}
				}
			}
		}

		// 攻撃
		if(atkMode == true && btlUImanage.raceStart && playerObject != null) {
			// 目標へ向ける
			tmpVec = playerObject.transform.FindChild("fireTarget").gameObject.transform.position;
			tmpRng = Vector3.Distance(this.transform.position, tmpVec);
			// Aiming and the fire timer advance only while the target is in range. bulletType 5
			// fires without turning the gun. Fire happens when fireTimer * coefficient reaches
			// fireRate, so at 1.45 with fireRate 1 a shot comes about every 0.69 s.
			if(tmpRng <= fireRange) {
				Vector3 loggingVec = distLoger();
				if(bulletType != 5) {
					gunObj.transform.rotation = Quaternion.Slerp(gunObj.transform.rotation,Quaternion.LookRotation(loggingVec - gunObj.transform.position),aimLevel);
				}
	 			fireTimer += Time.deltaTime;
				if(fireTimer * cpuLevelCoe[cpuLevel] >= fireRate && health > 0) {
					fireTimer = 0;
					gunFire();
				}
			}
		}

		// 共通:落下

		if(varMan.selectMapCode == "7" || varMan.selectMapCode == "8") {
			if(this.transform.position.y <= -100f && varMan.playMode != 2) {
				health = 0;
			}
		} else {
			if(this.transform.position.y <= -6f && varMan.playMode != 2) {
				health = 0;
			}
		}

		if(this.transform.position.y < 0 && varMan.selectMapCode == "6") {
			this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
		}
	}

	void OnCollisionEnter ( Collision col  ){
		if(!fireOnly) {
			// Only the object is recorded here, and damage lands on the next Update.
			if(col.gameObject.layer == 10 || col.gameObject.layer == 11 || col.gameObject.layer == 18 || col.gameObject.layer == 25) {
				Debug.Log("droneHit : " + col.gameObject.name);
				atkDamGo = col.gameObject;
				atkDamSw = true;
			}
		}
	}
	
	void OnTriggerEnter (Collider col) {
		if(col.gameObject.name == "jump") {
			jumpSw = true;
		}
	}

	/// <summary>
	/// Clearing the tag drops the drone from tag-based lookups while it waits to be destroyed. This
	/// needs an AudioSource on the object.
	/// </summary>
	void breakMe() {
		if(!fireOnly) {
			this.gameObject.tag = "Untagged";
			btlUImanage.messageNumber = 4;
			AudioSource sound = GetComponent<AudioSource>();
			myRigid.velocity = Vector3.zero;
			sound.Play();
		}
	}

	void atkDam(GameObject colGo) {
		if(colGo.tag == "bullet" || colGo.layer == 25) { 		// 25 : myRailgun
			// The bullet script may sit on the collider's parent instead of the collider itself.
			bullet bsc = colGo.GetComponent<bullet>();
			if(bsc == null) {
				bsc = colGo.transform.parent.gameObject.GetComponent<bullet>();
			}
			bdamTemp = bsc.pow;
			// Trap types 1 and 2 cut speed to 40% and remove the trap. Traps on layer 11, the
			// layer gunFire gives drone shots, do no damage, so drone-laid traps only slow other
			// drones.
			if(bsc.trapType == 1 || bsc.trapType == 2) {
				myRigid.velocity *= 0.4f;
				Destroy(colGo);
				if(colGo.layer == 11) {
					bdamTemp = 0;
				}
			}
			// Type 5 makes this drone the global lock-on target. Type 8 starts the continuous
			// drain in Update.
			if(bsc.missileType == 5) { 	// sn-missile
				btlUImanage.alwaysLockonFlag = true;
				btlUImanage.alwaysLockonTarget = this.gameObject;
			} else if(bsc.missileType == 8) { 	// endless-damage
				endlessDamageFlag = true;
			}
			if(bdamTemp > 0) {
				btlUImanage.hitEnSw = true;
			}
		} else if(colGo.tag == "bomb") {
			Debug.Log("#hit:bomb#");
			grenade gsc = colGo.GetComponent<grenade>();
			bdamTemp = gsc.pow;
			// Negative bomb power is clamped to 0, but hitEnSw is still set. Bullets, by contrast,
			// set it only for positive damage.
			if(bdamTemp < 0) {
				bdamTemp = 0;
			}
			btlUImanage.hitEnSw = true;
		}
	}

	// 目標方向を見る
	void stearingAssist() {
		if(trSc.currentTouchTrigger != null) {
			// targetState checker
			if(astTmpObj != trSc.currentTouchTrigger) {
				// stateUpdate
				astTmpObj = trSc.currentTouchTrigger;
				// Waypoints are siblings named "01", "02", and so on. The touched trigger's number
				// plus one is the next target: "09" leads to "10". When that name is missing, it
				// wraps to "01". The target is recomputed only when the touched trigger changes,
				// and its height is flattened to 0.
				int tmpNumCode = int.Parse(astTmpObj.name);
				tmpNumCode += 1;
				string tmpSearchName;
				if(tmpNumCode < 10) {
					tmpSearchName = "0" + tmpNumCode.ToString();
				} else {
					tmpSearchName = tmpNumCode.ToString();
				}
				if(astTmpObj.transform.parent.gameObject.transform.FindChild(tmpSearchName) != null) {
					astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild (tmpSearchName).gameObject.transform.position;
				} else {
					astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild ("01").gameObject.transform.position;
				}
				astTargetPos = new Vector3(astTargetPos.x, 0f, astTargetPos.z);
			}

			Vector3 myVelForward = transform.TransformDirection(Vector3.forward);
			Vector3 toTarget = astTargetPos - transform.position;
			// Vector3.Angle is unsigned, so a negative cross.y (target to the left) flips the
			// sign. Torque is the angle * 10 * cornering, and beyond 20 degrees either way speed
			// is damped 2% per step.
			float tmpAngle = Vector3.Angle(myVelForward, toTarget);
			Vector3 cross = Vector3.Cross(myVelForward, toTarget);
			if(cross.y < 0) tmpAngle = - tmpAngle;
			
			myRigid.AddTorque (Vector3.up * tmpAngle * 10f * cornering);
			if(tmpAngle >= 20f || tmpAngle <= -20f) {
				myRigid.velocity *= 0.98f;
			}
			myRigid.angularVelocity *= 0.97f;
			
			// 抵抗force
			Vector3 tmpVecVelo = myRigid.velocity;
			// This removes 9% of the sideways velocity each step to limit drifting.
			myRigid.velocity = tmpVecVelo - (transform.right * Vector3.Dot(tmpVecVelo, transform.right) * 0.09f);
		}
	}

	void gunFire() {
		string fireBulletName = string.Empty;
		if(bulletType == 0 ) {
			fireBulletName = "bullet01";
		} else if(bulletType == 1 ) {
			fireBulletName = "bullet02";
		} else if(bulletType == 2) {
			fireBulletName = "bullet03";
		} else if(bulletType == 3) {
			fireBulletName = "bullet04";
		} else if(bulletType == 4) {
			fireBulletName = "bullet05";
		} else if(bulletType == 5) {
			fireBulletName = "trap01";
		}

		GameObject bullet = Instantiate(Resources.Load ("bullet/" + fireBulletName),  fireMouse.position, Quaternion.identity) as GameObject;

		bullet bsc = bullet.GetComponent<bullet>();
		bsc.pow = fireDam;
		bsc.targetID = 123456;
		// The homing limit is scaled by 80% of this drone's fire range.
		bsc.howmingLimit = bsc.howmingLimit * fireRange * 0.8f;
		bsc.bulletSpd = fireSpeed;
		bsc.bulletOwnerName =  this.gameObject.name;
		if(bulletType == 3) {
			bsc.param01 = 28;
		} else if(bulletType == 4) {
			bsc.sniperBullet = false;
		}
		if(PhotonNetwork.offlineMode == false) {
			bsc.bulletOwner = myPhotonPlayer;
		}
		// Layer 11 marks the shot as drone-fired, which atkDam checks for traps.
		bullet.layer = 11;
		Vector3 dir = fireMouse.TransformDirection(Vector3.forward).normalized;
 		Vector3 force = fireSpeed * dir;
		bullet.GetComponent<Rigidbody>().AddForce(force,ForceMode.VelocityChange);

	}
	
	Vector3 distLoger() {
		// posLog holds the current and previous target positions. The displacement between calls
		// is scaled by 21 and by the flight time range / fireSpeed, then added ahead of the
		// target. For example, a 0.5 move with range 100 and speed 200 gives 0.5 * 21 * 0.5 = 5.25
		// ahead. On the first call posLog[1] is still the zero vector.
		posLog[1] = posLog[0];
		posLog[0] = tmpVec;
		Vector3 my3dAd = (posLog[0] - posLog[1]) * 21.0f;
		float howmil = tmpRng / fireSpeed;
		Vector3 returnVec = my3dAd * howmil + posLog[0];
		// The aim point is lowered by 1 unit.
		returnVec = new Vector3(returnVec.x, returnVec.y - 1, returnVec.z);
		return returnVec;
	}

}
