/*
 * Runs one weapon mount of a player vehicle. Update reads fire input, part-based power and cost
 * adjustments and the reload timer, then publishes reload fractions to btlUImanage. FixedUpdate,
 * for the owning client, picks a target ID, builds a Resources prefab path from type and weaponNo,
 * and spawns and launches that prefab through Photon RPCs. On every client, loadBullet writes the
 * shared myBullet field, and fireBLT, fireBLD, bulletNameSync and sendParam then configure that
 * same object, so they must arrive after it. Scoped weapons step through snipeState, and blades
 * step through actionStater.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

public class weaponSc : Photon.MonoBehaviour
{

	/// <summary>
	/// True routes this mount to right-arm input (X key, right buttons), RarmReload, wpLock value 2
	/// and the R blade prefabs; false uses the left-side equivalents.
	/// </summary>
	public bool rightLeft;
	/// <summary>
	/// Marks a back-mounted unit: it fires with C, spends myStatus.numAmmo instead of boost,
	/// reports to assistReload and spawns at backunitMouse.
	/// </summary>
	public bool backunit;
	/// <summary>
	/// Spawn point used instead of this transform when backunit is true.
	/// </summary>
	public GameObject backunitMouse;
	/// <summary>
	/// Set true after each back-unit shot; this class never clears it.
	/// </summary>
	public bool backunitAnimSw;

	/// <summary>
	/// Latest object spawned on this client by loadBullet or fireDRN. The follow-up RPCs act on
	/// whatever it holds when they arrive, so a second load before them would redirect them to the
	/// newer object.
	/// </summary>
	private GameObject myBullet;

	/// <summary>
	/// Seconds the timer must exceed between shots; timer / rate is also the reload fraction shown
	/// in the UI, e.g. timer 0.5 with rate 2 gives 0.25.
	/// </summary>
	public float rate;
	/// <summary>
	/// Base damage sent with each shot; powAdjuster is added on top in every fire RPC.
	/// </summary>
	public float pow;
	/// <summary>
	/// Boost spent per arm shot; firing is refused while boost is below usage + usgAdjuster.
	/// </summary>
	public float usage;

	/// <summary>
	/// Added to vehicle speed to get launch speed, and used as the push speed of blade dashes.
	/// </summary>
	public float relativeSpeed;
	/// <summary>
	/// Launch speed, recomputed in Update and never below 10, which also keeps the divisor in
	/// lockCalc positive.
	/// </summary>
	private float spd;

	/// <summary>
	/// Selects the firing branch, the prefab-name table and the sound played in fireBLT; the
	/// handled values are 0–7, 9, 10, 20 and 40.
	/// </summary>
	public int type;
	public float bombRange;
	/// <summary>
	/// Resources path of the next projectile; reassigned before each shot, except for type 0/1 with
	/// weaponNo 7 and for unmatched numbers in some tables, where the previous value is reused.
	/// </summary>
	public string bulletName;

	/// <summary>
	/// Duration reused in several places: the blade dash, the weaponEnabledState 1 window, the
	/// second blade slowdown phase, and the param01 sent with fireBLD.
	/// </summary>
	public float bladeTime;
	public int weaponNo;	//ver081846
	
	/// <summary>
	/// True when the trigger is held and the shot is affordable this frame; Update sets it and
	/// FixedUpdate consumes it.
	/// </summary>
	private bool fireSw;
	/// <summary>
	/// Seconds since the last shot, advanced only after the race starts and at double speed while
	/// ORSw is on.
	/// </summary>
	private float timer;

	public GameObject player;
	public GameObject inner;
	private playerStatus myStatus;

	private Vector3 targetPos;
	private GameObject targetGo;
	private float actionTimer;
	/// <summary>
	/// Blade phase: 0 idle, 1 starting, 2 dashing, 3 slowing for one second, 4 crawling for
	/// bladeTime, 5 releasing input, then back to 0.
	/// </summary>
	public int actionStater;

	private Rigidbody myRigid;
	/// <summary>
	/// Velocity and forward direction captured when a blade swing begins; the dash phases build
	/// their velocities from these.
	/// </summary>
	private Vector3 actTmpVec, actCalcVec;
	/// <summary>
	/// Raised by loadBullet and wepAnimSync on every client; this class never lowers it.
	/// </summary>
	public bool weaponAnimSw;

	public GameObject snipeCamGo;
	private Camera snipeCam;
	/// <summary>
	/// Scope phase: 0 idle, 1 aiming, 2 scoped and ready, 3 post-shot delay, 4 releasing locks, 5
	/// restoring the camera.
	/// </summary>
	public int snipeState;
	private Camera tempCam;
	public GameObject snipeTarget;
	private float snipeTimer;
	private Vector3 bladeTagPos;
	private playerMove pmSc;
	private Vector3 targetVec;

	//ver2.01_maltimode
	private int targetID = -1;
	private PhotonView myPV;

	[System.NonSerialized]
	public Vector3[] posLog = new Vector3[4];
	
	/// <summary>
	/// Part bonuses recomputed each Update for the owner. powAdjuster is their sum and is added to
	/// pow in every fire RPC; usgAdjuster is negative when a part lowers the shot cost.
	/// </summary>
	float powAdjuster;
	float powAdjusterBd;
	float powAdjusterBk;
	float powAdjusterLg;
	float usgAdjuster;
	float usgAdjusterBd;
	float usgAdjusterBk;

	/// <summary>
	/// Minimap object shown or hidden by jammerRPC.
	/// </summary>
	public GameObject otherMinimapGo;//2017/11/16_0100
	
	/// <summary>
	/// Counts how long a jammer from weaponNo 41 has been active; when it passes myStatus.ORlimit,
	/// the other clients' minimap is shown again.
	/// </summary>
	private float jammerTimer;
	private bool jammerIsEnabled;

	/// <summary>
	/// Cycle for weapons 70 and 52: state 1 lasts bladeTime, state 2 is a one-second lockout, and
	/// FixedUpdate fires only in state 0.
	/// </summary>
	private float weaponEnabledTimer;
	public int weaponEnabledState;

	private float csTimer;

	void Awake()
	{
	}

	void Start()
	{
		// Caches status, network view and body; player and inner must be assigned in the inspector
		// or these lookups throw.
		myStatus = inner.GetComponent<playerStatus>();
		myPV = PhotonView.Get(this);
		myRigid = player.GetComponent<Rigidbody>();

		// In scenes 4, 5 and 12, and for back units, snipeCam and tempCam stay null.
		if (!backunit && Application.loadedLevel != 5 && Application.loadedLevel != 4 && Application.loadedLevel != 12)
		{
			snipeCam = snipeCamGo.GetComponent<Camera>();
			tempCam = Camera.main;
		}
		pmSc = player.GetComponent<playerMove>();
		
		// Weapons 64 and 65 are skipped by FixedUpdate's firing block; here their side's reload
		// gauge starts full.
		if (weaponNo == 64 || weaponNo == 65)
		{
			if (!rightLeft){
				btlUImanage.LarmReload = 1.0f;
			}else{
				btlUImanage.RarmReload = 1.0f;
			}
		}		
		
		powAdjuster = 0f;
		powAdjusterBd = 0f;
		powAdjusterBk = 0f;
		powAdjusterLg = 0f;
		usgAdjusterBd = 0f;
		usgAdjusterBk = 0f;
		
		jammerTimer = 0f;
		jammerIsEnabled = false;
		
		weaponEnabledTimer = 0f;
		weaponEnabledState = 0;
		
		csTimer = 0f;

		ikazuchiTmp = 0f;
		jkrFireAnim = false;
		jkrSoundTimer = 0f;
	}

	void Update()
	{
		// In scenes 5 and 12, the whole input, adjuster and reload section is skipped.
		if (Application.loadedLevel != 5 && Application.loadedLevel != 12)
		{
			//2017/11/2_2358
			//quickfix
			if(varMan.singleModeSelected ==43 && weaponNo != 0){
				if((weaponNo >= 55 && weaponNo <= 62) && !backunit){
				}else if((weaponNo >= 29 && weaponNo <= 37) && backunit){
				}else{
					Debug.Log("#wepNo_" + weaponNo);
					Destroy(this);
				}
			}else if(varMan.singleModeSelected ==50){
				pow = 0f;
			}else if(varMan.singleModeSelected ==63 && weaponNo != 0){
				if((weaponNo >= 46 && weaponNo <= 54) && !backunit){
				}else{
					Debug.Log("#wepNo_" + weaponNo);
					Destroy(this);
				}
			}
			//2017/11/2_2358

			if (myPV.isMine && !config.keyLock){
				// Substring(0, 2) throws if the part code is shorter than two characters.
				if(varMan.prtsBody.Substring(0, 2) == "09"){
					// For example, sMaxHealth 1000 and sHealth 300 meets the 30% threshold, so pow
					// 200 gains +20. Back weapon 31 gets -20 instead.
					if(btlUImanage.sMaxHealth * 0.3f >= btlUImanage.sHealth){
						powAdjusterBd = pow * 0.1f;
						
						if(backunit && weaponNo == 31){
							powAdjusterBd *= -1;
						}
					}else{
						powAdjusterBd = 0f;
					}
				}else if(varMan.prtsBody.Substring(0, 2) == "10" && !backunit){
					if(btlUImanage.sMaxHealth * 0.5f >= btlUImanage.sHealth){
						powAdjusterBd = pow * 0.08f;
					}else{
						powAdjusterBd = 0f;
					}					
				}else if(varMan.prtsBody.Substring(0, 2) == "19"){
					if(btlUImanage.nowRank >= 2){
						// Setting the adjustment to -usage makes shots cost nothing once nowRank
						// is 2 or higher.
						usgAdjusterBd = -1 * usage;
					}else{
						usgAdjusterBd = 0f;
					}
				}
				if(varMan.prtsLeg.Substring(0, 2) == "22"){
					if(btlUImanage.ORSw){
						powAdjusterLg = pow * 0.15f;
						
						if(backunit && weaponNo == 31){
							powAdjusterLg *= -1;
						}
					}else{
						powAdjusterLg = 0f;
					}
				}
				if(varMan.prtsBack.Substring(0, 2) == "14" && !backunit){
					if(pmSc.bstSw){
						// While pmSc.bstSw is on, this part halves the shot cost, e.g. usage 10
						// becomes 5.
						usgAdjusterBk = -1 * usage * 0.5f;
					}else{
						usgAdjusterBk = 0f;
					}
				}			
				powAdjuster = powAdjusterBd + powAdjusterBk + powAdjusterLg;
				usgAdjuster = usgAdjusterBd + usgAdjusterBk;
				
				// Caps the discount so cost never goes negative: usage 10 with -10 and -5
				// adjustments sums to -15, which is capped to -10 for a cost of 0.
				if(usgAdjuster <= -usage){
					usgAdjuster = -usage;
				}
				
				//2017/10/20_2023カバー替え
				if (!backunit)
				{
					if (!rightLeft)
					{
						// wpLock 0 lets both arms fire, 1 lets only the left arm fire and 2 only
						// the right; back units fire only at 0.
						if (config.wpLock == 1 || config.wpLock == 0)
						{
							if (Input.GetKey(KeyCode.Z) || btlUImanage.myGPbtnLarm || btlUImanage.fireBtnL)
							{
								fireSw = true;

							}
							else
							{
								fireSw = false;
							}
						}
						else
						{
							fireSw = false;
						}
					}
					else
					{
						if (config.wpLock == 2 || config.wpLock == 0)
						{
							if (Input.GetKey(KeyCode.X)  || btlUImanage.myGPbtnRarm || btlUImanage.fireBtnR)
							{
								fireSw = true;

							}
							else
							{
								fireSw = false;
							}
						}
						else
						{
							fireSw = false;
						}
					}
					
					//2017/11/06_2122quickfix
					if (myStatus.boost < (usage + usgAdjuster))
					{
						fireSw = false;
					}					
				}
				else
				{
					if (config.wpLock == 0)
					{
						if (Input.GetKey(KeyCode.C) || btlUImanage.myGPbtnAssist || btlUImanage.fireBtnS)
						{
							fireSw = true;

						}
						else
						{
							fireSw = false;

						}
						// Back units are gated by ammo count instead of boost.
						if (myStatus.numAmmo <= 0)
						{
							fireSw = false;
						}
					}else{
						fireSw = false;
					}
				}
			
				// Launch speed follows the vehicle. For example, speed 3 plus relativeSpeed 4
				// gives 7, which is raised to 10.
				spd = Mathf.Abs(player.GetComponent<Rigidbody>().velocity.magnitude) + relativeSpeed + 0f;
				if (spd < 10)
				{
					spd = 10;
				}
				//while arm weapon reloading timer
				if (btlUImanage.raceStart)
				{
					if (btlUImanage.ORSw)
					{
						timer += Time.deltaTime * 2;
					}
					else
					{
						timer += Time.deltaTime;
					}
					
				//ヴァルターrightarm
					if (btlUImanage.fastReloadFlag && !backunit && rightLeft)
					{
						btlUImanage.fastReloadFlag = false;
						timer = rate;
					}
					
				//ヴァルターleftarm
					if (btlUImanage.fastReloadFlag2 && !backunit && !rightLeft)
					{
						btlUImanage.fastReloadFlag2 = false;
						timer = rate;
					}				
					
				}
				// Not clamped, so the UI fraction keeps rising above 1 while the weapon sits
				// ready.
				float theReload = timer / rate;
				if (!backunit)
				{
					if (rightLeft)
					{
						btlUImanage.RarmReload = theReload;
					}
					else
					{
						btlUImanage.LarmReload = theReload;
					}
				}
				else
				{
					btlUImanage.assistReload = theReload;
				}
				
				if(jammerIsEnabled){
					jammerTimer += Time.deltaTime;
					
					// After ORlimit seconds the jammer ends and the other clients get their
					// minimap back.
					if(jammerTimer > myStatus.ORlimit){
						jammerTimer = 0f;
						jammerIsEnabled = false;
						myPV.RPC("jammerRPC", PhotonTargets.Others, true);
					}
				}
			}
		}
		
		// Runs for every instance, owned or not: near-zero health blocks firing unless ORSw is on.
		if (btlUImanage.sHealth <= 5f && !btlUImanage.ORSw)
		{
			fireSw = false;
		}
		
		// With back part 16, a blade holds kagutsuchiSp on while it is still reloading.
		if (varMan.prtsBack.Substring(0, 2) == "16")
		{
			if (type == 6)
			{
				if (rate > timer)
				{
					pmSc.kagutsuchiSp = true;
				}
				else
				{
					pmSc.kagutsuchiSp = false;
				}
			}
		}
		
		//剣盾kenny
		if (!backunit)
		{
			if(weaponNo == 70 || weaponNo == 52){
				// Weapon 70 also keeps btlUImanage.cSheildEnabled on during state 1. For example,
				// with bladeTime 3 the weapon is active for 3 s, then locked for 1 s before state
				// 0 allows firing again.
				if(weaponEnabledState == 1){
					weaponEnabledTimer += Time.deltaTime;
					
					if(weaponNo == 70){
						btlUImanage.cSheildEnabled = true;
					}
					
					if(weaponEnabledTimer > bladeTime){
						weaponEnabledTimer = 0f;
						
						weaponEnabledState = 2;
						
						if(weaponNo == 70){
							btlUImanage.cSheildEnabled = false;
						}

					}
				}else if(weaponEnabledState == 2){
					weaponEnabledTimer += Time.deltaTime;
					
					if(weaponEnabledTimer > 1f){
						weaponEnabledTimer = 0f;
						
						weaponEnabledState = 0;
					}				
				}
			}
		}

		//クレア2是
		if(weaponNo == 69){
			// Weapon 69 raises clair2enabled every frame; nothing here lowers it. The flag forces
			// homing on shots fired by other weapons.
			btlUImanage.clair2enabled = true;
		}
		
		//雷撃
		if(ikazuchiTmp > 0){
			GameObject.FindGameObjectWithTag("myPlayer").transform.FindChild("inner").GetComponent<playerStatus>().health -= ikazuchiTmp;
			ikazuchiTmp = 0;
		}

		//2017/11/04_2202　kyojinR地震
		if(jkrSoundOnce){
			// Starts after the first weapon 73/74 press and plays sound 22 twice after a
			// one-second delay.
			jkrSoundTimer += Time.deltaTime;
			
			if(jkrSoundTimer > 1){
				SoundManager.Instance.PlaySE(22);
				SoundManager.Instance.PlaySE(22);
				
				jkrSoundOnce = false;
				jkrSoundTimer = 0f;
			}
		}
		//2017/11/04_2202　kyojinR地震
	}

	/// <summary>
	/// Pending lightning damage, already capped at 9000 by ikazuchiRPC.
	/// </summary>
	float ikazuchiTmp;

	/// <summary>
	/// Set when weapon 73/74 fires in JR mode; this class never clears it.
	/// </summary>
	public bool jkrFireAnim;
	bool jkrSoundOnce;float jkrSoundTimer;

	
	void FixedUpdate()
	{
		if (Application.loadedLevel != 5 && Application.loadedLevel != 12)
		{
			// Only the owner fires. Weapons 64–69 and 71 are excluded, and the block also stops
			// while a timed weapon is active or the shield is on.
			if (myPV.isMine && weaponNo != 64 && weaponNo != 65 && weaponNo != 66 && weaponNo != 67 && weaponNo != 68 && weaponNo != 69 && weaponNo != 71 && weaponEnabledState == 0 && btlUImanage.cSheildEnabled == false)
			{
				Vector3 tagPos;

				// Default launch vector: forward tilted slightly upward, normalized, then scaled.
				// At spd 10 it is about 10 forward and 0.04 up.
				tagPos = player.transform.TransformDirection(Vector3.forward) + player.transform.TransformDirection(Vector3.up) * 0.004f;
				tagPos = tagPos.normalized;
				tagPos = tagPos * spd;

				Vector3 tagPosL;
				tagPosL = Vector3.zero;

				// lockCalc runs every physics step for these types, whether or not fire is
				// pressed, which keeps posLog filled at physics rate.
				if (type == 1 || type == 2 || type == 3 || type == 4 || type == 5)
				{
					targetPos = lockCalc();
					
					tagPosL = targetPos;
					tagPosL = tagPosL * spd;
				}else if(type == 6 && weaponNo ==53){
					targetPos = lockCalc();
					
					tagPosL = targetPos;
					tagPosL = tagPosL * spd;					
				}
				
				if (fireSw && myStatus.boost >= (usage + usgAdjuster))//2017/11/06_2122quickfix
				{
					// Once aiming has begun, scope steps run regardless of the reload timer.
					if (timer > rate || snipeState != 0)
					{
						//2017/11/16_1335遅いかもしれない
						targetGo = btlUImanage.lockTargetGo;
	
						if (targetGo != null)
						{
							// Offline or in playMode 3, IDs come from numeric object names, and
							// int.Parse throws on a non-numeric name. Online, they come from
							// PhotonView viewIDs.
							if (PhotonNetwork.offlineMode || varMan.playMode == 3)
							{
								targetID = int.Parse(targetGo.name);

								//クレア2是是
								if (weaponNo == 4 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									if (GameObject.FindGameObjectWithTag("Player") == null || varMan.selectMapCode == "6" || varMan.selectMapCode == "10")
									{
										targetID = -1;
									}
									else
									{
										//2017/09/09quickfix
										foreach (GameObject go in gos)
										{
											int tmpRank = go.gameObject.transform.FindChild("rankTrigger").gameObject.GetComponent<raceNowRank>().nonPlayerNowRank;
											
											if (tmpRank == 0)
											{
												targetGo = go;
												targetID = int.Parse(targetGo.name);
											}
										}
									}
								}
								//ヴァルター
								else if (weaponNo == 6 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									if (GameObject.FindGameObjectWithTag("Player") == null || varMan.selectMapCode == "6" || varMan.selectMapCode == "10")
									{
										targetID = -1;
									}
									else
									{
										//2017/09/09quickfix
										for (int i = 0; i < 5; i++)
										{
											int tmpNum = UnityEngine.Random.Range(0, gos.Length);
											int tmpRank = gos[tmpNum].gameObject.transform.FindChild("rankTrigger").gameObject.GetComponent<raceNowRank>().nonPlayerNowRank;
											
											if (tmpRank == 0 || tmpRank == 1)
											{
												i = 10;
												targetGo = gos[tmpNum];
												targetID = int.Parse(targetGo.name);
											}
										}
									}
								}
								//七式是
								else if (weaponNo == 15 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									if (GameObject.FindGameObjectWithTag("Player") == null || varMan.selectMapCode == "10")
									{
										targetID = -1;
										Debug.Log("#3_seven chkpt 1#");
									}
									else
									{
										int tmpNum = UnityEngine.Random.Range(0, gos.Length + 1);

										if (tmpNum == gos.Length)
										{
											targetGo = GameObject.FindGameObjectWithTag("myPlayer");
											targetID = int.Parse("123456");
										}
										else
										{
											targetGo = gos[tmpNum];
											targetID = int.Parse(targetGo.name);
										}
									}
								}
							}
							else
							{
								//クレア2是是
								if (weaponNo == 4 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									// Online, a current rank of 0 or map codes 6 and 10 give no
									// target.
									if (btlUImanage.nowRank == 0 || varMan.selectMapCode == "6" || varMan.selectMapCode == "10")
									{
										targetID = -1;
									}
									else
									{
										//2017/09/09quickfix
										foreach (GameObject go in gos)
										{
											int tmpRank = go.gameObject.transform.FindChild("rankTrigger").gameObject.GetComponent<raceNowRank>().nonPlayerNowRank;
											
											if (tmpRank == 0)
											{
												targetGo = go;
												PhotonView goPV = PhotonView.Get(targetGo);
												targetID = goPV.viewID;
											}
										}
									}
								}
								//ヴァルター
								else if (weaponNo == 6 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									if (btlUImanage.nowRank == 0 || varMan.selectMapCode == "6" || varMan.selectMapCode == "10")
									{
										targetID = -1;
									}
									else
									{
										//2017/09/09quickfix
										for (int i = 0; i < 5; i++)
										{
											int tmpNum = UnityEngine.Random.Range(0, gos.Length);
											int tmpRank = gos[tmpNum].gameObject.transform.FindChild("rankTrigger").gameObject.GetComponent<raceNowRank>().nonPlayerNowRank;
											
											if (tmpRank == 0 || tmpRank == 1)
											{
												i = 10;
												targetGo = gos[tmpNum];
												PhotonView goPV = PhotonView.Get(targetGo);
												targetID = goPV.viewID;
											}
										}
									}
								}
								//七式是
								else if (weaponNo == 15 && backunit)
								{
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									if (varMan.selectMapCode == "10")
									{
										targetID = -1;
									}
									else
									{
										int tmpNum = UnityEngine.Random.Range(0, gos.Length + 1);
										
										if (tmpNum == gos.Length)
										{
											targetGo = GameObject.FindGameObjectWithTag("myPlayer");
										}
										else
										{
											targetGo = gos[tmpNum];
										}
										PhotonView goPV = PhotonView.Get(targetGo);
										targetID = goPV.viewID;
									}
								}else if(PhotonView.Get(targetGo) != null){
									//2017/11/16_2328test
									PhotonView goPV = PhotonView.Get(targetGo);
									targetID = goPV.viewID;
								}else{
									targetID = int.Parse(targetGo.name);
								}
							}
						}
						else
						{
							targetID = -1;
						}
						
						// Builds the prefab path from type and weaponNo. Some branches leave
						// bulletName unchanged for unlisted numbers.
						if (type == 1 || type == 0)
						{
							if (weaponNo == 4 || weaponNo == 5)
							{
								bulletName = "bullet/bullet01b";
							}
							else if (weaponNo == 7)
							{
							}
							else
							{
								bulletName = "bullet/bullet01";
							}
						}
						else if (type == 2)
						{
							bulletName = "bullet/bullet02";
						}
						else if (type == 3)
						{
							if (weaponNo == 22)
							{
								bulletName = "bullet/bullet03b";
								
							}else if (weaponNo == 23)
							{
								bulletName = "bullet/bullet03e";
							}else if (weaponNo == 24)
							{
								bulletName = "bullet/bullet03d";
								
							}else if (weaponNo == 26)
							{
								bulletName = "bullet/bullet03c";
								
								//2017/10/29_2305
							}else if (weaponNo == 73)
							{
								bulletName = "bullet/bullet03xx";
								
							}else if (weaponNo == 74)
							{
								bulletName = "bullet/bullet03xxx";
								
							}else
							{
								bulletName = "bullet/bullet03";
							}
						}
						else if (type == 4)
						{
							if (weaponNo == 33)
							{
								bulletName = "bullet/bullet04c";
							}
							else
							{
								bulletName = "bullet/bullet04";
							}
						}
						else if (type == 5)
						{
							if (weaponNo == 40)
							{
								bulletName = "bullet/bullet05b";
							}else if (weaponNo == 39)
							{
								bulletName = "bullet/bullet05c";
							}else if (weaponNo == 41)
							{
								bulletName = "bullet/bullet05f";
							}else if (weaponNo == 42)
							{
								bulletName = "bullet/bullet05g";
							}
							
							else if (weaponNo == 43)
							{
								bulletName = "bullet/bullet05d";
							}else if (weaponNo == 44)
							{
								bulletName = "bullet/bullet05e";
							}
							else
							{
								bulletName = "bullet/bullet05";
							}
						}
						else if (type == 6)
						{
							if (weaponNo == 46)
							{
								bulletName = "bullet/blade01";
							}
							else if (weaponNo == 47)
							{
								bulletName = "bullet/blade02";
							}
							else if (weaponNo == 48)
							{
								if (rightLeft)
								{
									bulletName = "bullet/blade03R";
								}
								else
								{
									bulletName = "bullet/blade03L";
								}
							}
							else if (weaponNo == 49)
							{
								bulletName = "bullet/blade04";
							}
							else if (weaponNo == 50)
							{
								bulletName = "bullet/blade05";
							}
							//2017/0916_2305TYTYR
							else if (weaponNo == 51)
							{
								bulletName = "bullet/blade07";
							}
							//strikeFree
							else if (weaponNo == 52)
							{
								if (rightLeft)
								{
									bulletName = "bullet/blade08R";
								}
								else
								{
									bulletName = "bullet/blade08L";
								}
							}
							//AD/OD
							else if (weaponNo == 53)
							{
								bulletName = "bullet/bullet06";
							}
							//2017/11/04_2202　kyojinR地震
							else if (weaponNo == 75)
							{
								bulletName = "bullet/blade06";
							}
						}
						else if (type == 7)
						{
							if (weaponNo == 55)
							{
								bulletName = "bullet/trap01";
							}
							else if (weaponNo == 56)
							{
								bulletName = "bullet/trap02";
							}
							else if (weaponNo == 57)
							{
								bulletName = "bullet/trap04";
							}
							else if (weaponNo == 58)
							{
								bulletName = "cpu/turret01";
							}
							else if (weaponNo == 59)
							{
								bulletName = "bullet/trap06";
							}
							else if (weaponNo == 60)
							{
								bulletName = "bullet/trap14";
							}
							else if (weaponNo == 61)
							{
								bulletName = "bullet/trap15";
							}
							else if (weaponNo == 62)
							{
								bulletName = "bullet/trap13";
							}//2017/09/18_1904ジハード
							else if (weaponNo == 18)
							{
								bulletName = "bullet/bullet02b";
							}
				
						}
						else if (type == 10)
						{
							if (weaponNo == 3)
							{
								bulletName = "bullet/missile03";
							}
							else if (weaponNo == 5)
							{
								bulletName = "bullet/missile04";
							}
							else if (weaponNo == 8)
							{
								bulletName = "bullet/missile05";
							}
							else if (weaponNo == 7 && backunit)
							{
								bulletName = "bullet/missile06";
							}
							else if (weaponNo == 7 && !backunit)
							{
								bulletName = "bullet/missile07";
							}
							else if (weaponNo == 9 || weaponNo == 11)
							{
								bulletName = "bullet/missile09";
							}
							else if (weaponNo == 15 && !backunit)
							{
								bulletName = "bullet/missile08";

							}
							else if (weaponNo == 17)
							{
								bulletName = "bullet/missile10";
							}//とんがりボウ
							else if (weaponNo == 10)
							{
								bulletName = "bullet/missile11";
							}//ロケットランチャー
							else if (weaponNo == 13)
							{
								bulletName = "bullet/missile12";
							}
							else if (weaponNo == 14)
							{
								bulletName = "bullet/missile13";
							}
							else if (weaponNo == 18)
							{
								bulletName = "bullet/missile14";
							}
							else
							{
								bulletName = "bullet/missile01";
							}
						}
						else if (type == 20)
						{
							if (weaponNo == 20 || weaponNo == 21)
							{
								bulletName = "bullet/rocket01";
							}
							else if (weaponNo == 4 || weaponNo == 6 || weaponNo == 15)
							{
								bulletName = "bullet/missile02";
							}
							else if (weaponNo == 29)
							{
								bulletName = "bullet/trap03";
							}
							else if (weaponNo == 22)
							{
								bulletName = "bullet/rocket02";
							}
							else if (weaponNo == 23)
							{
								bulletName = "bullet/rocket03";
							}
							else if (weaponNo == 24)
							{
								bulletName = "bullet/rocket04";
							}
							else if (weaponNo == 25)
							{
								bulletName = "bullet/rocket06";
							}
							else if (weaponNo == 26)
							{
								bulletName = "bullet/rocket05";
							}
							else if (weaponNo == 27)
							{
								bulletName = "bullet/rocket07";
							}
							else if (weaponNo == 28)
							{
								bulletName = "bullet/rocket08";
							}
							else if (weaponNo == 30)
							{
								bulletName = "bullet/trap05";
							}
							else if (weaponNo == 31)
							{
								bulletName = "bullet/trap08";
							}//velocitrap
							else if (weaponNo == 32)
							{
								bulletName = "cpu/drone07";
							}//warrior drone
							else if (weaponNo == 33)
							{
								bulletName = "bullet/trap07";
							}
							else if (weaponNo == 34)
							{
								bulletName = "bullet/trap11";
							}
							else if (weaponNo == 35)
							{
								bulletName = "bullet/trap09";
							}
							else if (weaponNo == 36)
							{
								bulletName = "bullet/trap10";
							}
							else if (weaponNo == 37)
							{
								bulletName = "bullet/trap12";
							}
							//2017/09/10_1255marluk
							else if (weaponNo == 40)
							{
								bulletName = "bullet/bullet04b";
							}
						}
						
						
						// Back units spawn at their mount point, arms at this weapon's transform.
						Vector3 firePos;
						if (backunit)
						{
							firePos = backunitMouse.transform.position;
						}
						else
						{
							firePos = transform.position;
						}
						
						//ドローン系
						if (type == 20)
						{
							if (weaponNo == 32)
							{
								string tmpName = UnityEngine.Random.Range(10000, 999999).ToString();
								// The random name falls between 10000 and 999998. The next lines
								// read myBullet right away, which relies on the All-target RPC
								// having already run fireDRN locally.
								myPV.RPC("fireDRN", PhotonTargets.All, bulletName, firePos, player.transform.rotation, pow + powAdjuster, tmpName);
								
								myBullet.gameObject.GetComponent<basicDrone>().atkMode = false;
								
								//2017/09/01_0142味方
								myBullet.tag = "none";
								
								//2017/09/08_0051
								flashEff.callEff = true;
							}//marluk
							else if (weaponNo == 33)
							{
								// The weapon number is passed as param01 so fireBLT and the bullet
								// can tell weapons apart.
								float enfName = float.Parse(weaponNo.ToString());
								
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								
								myPV.RPC("fireBLT", PhotonTargets.All, firePos, pow + powAdjuster, -1, enfName, 0f, 0f, false);
								
								//ここでターゲットnameが上書きされるのでターゲット選択はfireBLT前でやらないといけない
								myPV.RPC("bulletNameSync", PhotonTargets.All, UnityEngine.Random.Range(10000, 999999).ToString());
								
								//2017/09/08_0051
								flashEff.callEff = true;
							}
							else
							{
								// Other type 20 launchers fire flat forward, without the default
								// upward tilt.
								tagPos = player.transform.TransformDirection(Vector3.forward);
								tagPos = tagPos.normalized;
								tagPos = tagPos * spd;
								
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								//0706
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								//2017/09/07quickfix2142
								if (weaponNo == 4 || weaponNo == 6 || weaponNo == 15)
								{
									//2017/09/08_0051
									flashEff.callEff = true;
									
									// Weapons 4, 6 and 15 send the target chosen above. If that
									// target is this player (its own viewID in playMode 0, or the
									// fixed ID otherwise), returnMe is set on the local copy.
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, targetID, 0f, spd, 0f, false);
									if (varMan.playMode == 0)
									{
										if (targetID == player.GetComponent<PhotonView>().viewID)
										{
											myBullet.GetComponent<bullet>().returnMe = true;
										}
									}
									else
									{
										if (targetID == int.Parse("123456"))
										{
											myBullet.GetComponent<bullet>().returnMe = true;
										}
									}
								}
								else if (weaponNo == 34)
								{
									float wnName = float.Parse(weaponNo.ToString());

									//2017/09/08_0051
									flashEff.callEff = true;
									
									//2017/09/25_1522schoute
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, myPV.viewID, wnName, spd, 0f, false);
									
									myPV.RPC("bulletNameSync", PhotonTargets.All, UnityEngine.Random.Range(10000, 999999).ToString());
								}
								else
								{
									float wnName = float.Parse(weaponNo.ToString());
									
									//2017/09/08_0051
									flashEff.callEff = true;
									
									if (btlUImanage.clair2enabled)
									{
										// While clair2enabled, the shot is forced to home using
										// lockonRange.
										myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, targetID, wnName, spd, myStatus.lockonRange, true);
									}
									else
									{
										myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, -1, wnName, spd, 0f, false);
									}
								}

								//hunterFix
								if (weaponNo == 31)
								{
									//2017/09/02_0001
									myPV.RPC("bulletNameSync", PhotonTargets.All, "velocitrap");
								}
								//new lohengrin
								if (weaponNo == 37)
								{
									//2017/09/02_0001
									myPV.RPC("bulletNameSync", PhotonTargets.All, "sanctuary");
								}
							}
							//うしろ武器
							if (backunit)
							{
								// Each back-unit shot spends one ammo. Weapon 40 also sets health
								// to 0 and records break reason 0.
								myStatus.numAmmo = myStatus.numAmmo - 1;
								backunitAnimSw = true;
								
								//2017/08/30_2200セクトアサルト
								if (weaponNo == 40)
								{
									btlUImanage.myBreakReason = 0;
									myStatus.health = 0f;
								}
							}
						}
						else if (type == 5)
						{
							// Scope flow: a press moves 0→1; the lower block moves 1→2 after
							// release; a press in state 2 fires here and moves to 3.
							if (snipeState == 0 && fireSw)
							{
								snipeState = 1;
								Debug.Log("#state0#");
							}
							else if (snipeState == 1)
							{
								if (rightLeft)
								{
									// Locks input to this arm's own wpLock value and locks boost
									// for the aiming period.
									config.wpLock = 2;
								}
								else
								{
									config.wpLock = 1;
								}
								
								config.bstLock = true;
								
								Debug.Log("#state1#");
							}
							else if (snipeState == 2)
							{
								snipeCam.enabled = false;
								tempCam.enabled = true;
								btlUImanage.zoomScope = false;

								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								// Leg part 21 boosts only the unlocked shot, because the homing
								// branch sends tagPosL.
								if (varMan.prtsLeg.Substring(0, 2) == "21")
								{
									tagPos *= 1.5f;
								}
								//2017/09/25_1507skuad
								if (weaponNo == 44 || (btlUImanage.clair2enabled && weaponNo != 41))
								{
									myPV.RPC("fireBLT", PhotonTargets.All, tagPosL, pow + powAdjuster, targetID, 0f, spd, myStatus.lockonRange, true);
								}
								else
								{
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, targetID, 0f, spd, 0f, false);
								}
								
								snipeState = 3;
								Debug.Log("#state2#");
								
								if (!config.bstInfinity)
								{
									// The boost is charged and timer reset here, because the
									// shared tail below skips the timer reset for type 5 and finds
									// timer already 0.
									myStatus.boost = myStatus.boost - (usage + usgAdjuster);
								}
								timer = 0f;
							}
						}
						else if (type == 7)
						{
							//20150920
							if (weaponNo == 58)
							{

								string tmpName = UnityEngine.Random.Range(10000, 999999).ToString();
								// Weapon 58 spawns through fireDRN like the type 20 drone and is
								// likewise read right after the RPC.
								myPV.RPC("fireDRN", PhotonTargets.All, bulletName, firePos, player.transform.rotation, pow + powAdjuster, tmpName);
								
								myBullet.gameObject.GetComponent<basicDrone>().atkMode = false;

								//2017/09/01_0142味方
								myBullet.tag = "none";
							}//2017/09/02_0201 assist attomic lockon　黒雷
							else if (weaponNo == 60)
							{
								float tmpName = float.Parse(weaponNo.ToString());
								
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								
								// As with weapon 33, the object is renamed right after fireBLT.
								myPV.RPC("fireBLT", PhotonTargets.All, firePos, pow + powAdjuster, -1, tmpName, 0f, 0f, false);
								
								//ここでターゲットnameが上書きされるのでターゲット選択はfireBLT前でやらないといけない
								myPV.RPC("bulletNameSync", PhotonTargets.All, UnityEngine.Random.Range(10000, 999999).ToString());
							}
							else if (weaponNo == 61)
							{
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								float tmpName = float.Parse(weaponNo.ToString());
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								// Weapon 61 targets its own view ID.
								myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, myPV.viewID, tmpName, spd, 0f, false);
							}
							else if (weaponNo == 18)
							{
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
							
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								float tmpName = float.Parse(weaponNo.ToString());
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								//ジハードは斜め下なので逆方向へ飛ばす
								myPV.RPC("fireBLT", PhotonTargets.All, -tagPos, pow + powAdjuster, -1, tmpName, spd, 0f, false);
							}
							else
							{
								float tmpName = float.Parse(weaponNo.ToString());
								
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								
								if (type != 7)
								{
									myPV.RPC("bulletLayer", PhotonTargets.Others);
								}
								
								// The remaining trap numbers carry the current targetID and no
								// launch speed.
								myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, targetID, tmpName, 0f, 0f, false);
							}
							
							//2017/09/08_0051
							flashEff.callEff = true;
							
							//うしろ武器
							if (backunit)
							{
								// Back units spend one ammo per trap.
								myStatus.numAmmo = myStatus.numAmmo - 1;
								backunitAnimSw = true;
							}
							
							
						}//20160930owalfix_flac＋missile

						else if (type == 1 || type == 2 || type == 3 || type == 4)
						{
							float tmpName = float.Parse(weaponNo.ToString());
							
							//2017/11/04_2202　kyojinR地震
							if(weaponNo == 73 || weaponNo == 74){
								// Weapons 73/74 need two presses. The first, when preORSw is on
								// and JR mode is off, only enters JR mode, locks input to the left
								// arm (wpLock 1), saves the BGM number, plays BGM 6 and queues the
								// delayed sound. Later presses fire.
								if(btlUImanage.preORSw == true && btlUImanage.JRSw == false){
									//fire effect
									flashEff.callEff = true;
									fireSw = false;
									
									btlUImanage.JRSw = true;
									config.wpLock = 1;
									jkrSoundOnce = true;
									btlUImanage.tmpBGMnumber = SoundManager.BGMnum;
									SoundManager.Instance.PlayBGM(6);
								}else if(btlUImanage.JRSw == true){
									if (btlUImanage.lockoned)
									{
										myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
										myPV.RPC("bulletLayer", PhotonTargets.Others);
										
										//2017/09/28_0821
										flashEff.callEff = true;
										
										myPV.RPC("fireBLT", PhotonTargets.All, tagPosL, pow + powAdjuster, targetID, tmpName, spd, myStatus.lockonRange, btlUImanage.clair2enabled);
									}
									else
									{
										myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
										myPV.RPC("bulletLayer", PhotonTargets.Others);
										
										//2017/09/28_0821
										flashEff.callEff = true;
										
										myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, -1, tmpName, 0f, 0f, false);
									}
									
									if (btlUImanage.JRSw == true)
									{
										jkrFireAnim = true;
									}
								}
							
							}else if (btlUImanage.lockoned)
							{
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								// A homing shot goes along the predicted lock direction and
								// carries the current clair2enabled value as forceLockon.
								myPV.RPC("fireBLT", PhotonTargets.All, tagPosL, pow + powAdjuster, targetID, tmpName, spd, myStatus.lockonRange, btlUImanage.clair2enabled);
							}
							else
							{
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, -1, tmpName, 0f, 0f, false);
							}
							
							if (backunit)
							{
								myStatus.numAmmo = myStatus.numAmmo - 1;
								backunitAnimSw = true;
							}
							
							//2017/09/14_1320deathhlgtally
							
							if (weaponNo == 6)
							{
								// These weapons cost the shooter health per shot: 500, 200 and
								// 1400. Each also records break reason 11.
								myStatus.health = myStatus.health - 500f;
								
								btlUImanage.myBreakReason = 11;
							}else if (weaponNo == 16)
							{
								myStatus.health = myStatus.health - 200f;

								btlUImanage.myBreakReason = 11;
							}
							else if (weaponNo == 35)
							{
								myStatus.health = myStatus.health - 1400f;
								
								btlUImanage.myBreakReason = 11;
							}
						}
						else if (type == 6 && weaponNo != 64 && weaponNo != 65)
						{
							// Weapon 75 follows the same two-press scheme as 73/74, but locks
							// input to the right arm. Once JR mode is on, it swings like the other
							// blades.
							if (weaponNo == 75)
							{
								//fire effect
								flashEff.callEff = true;
								
								fireSw = false;
								
								if (btlUImanage.JRSw == true)
								{
									myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, Quaternion.identity);
									myPV.RPC("bladeLayer", PhotonTargets.Others);
									myPV.RPC("fireBLD", PhotonTargets.All, pow + powAdjuster, bladeTime);
									
									
									actionStater = 1;
									actTmpVec = myRigid.velocity;
									
									actCalcVec = player.transform.TransformDirection(Vector3.forward);
								}
								else if (btlUImanage.preORSw == true)
								{
									btlUImanage.JRSw = true;
									config.wpLock = 2;
									btlUImanage.tmpBGMnumber = SoundManager.BGMnum;
									SoundManager.Instance.PlayBGM(6);
								}
							}
							else
							{
								// Weapon 53 spawns nothing at the press; its projectile is fired
								// when the dash ends.
								if (weaponNo == 53)
								{
									Debug.Log("using wep 53");
								}
								else
								{
									myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, Quaternion.identity);
									myPV.RPC("bladeLayer", PhotonTargets.Others);
									myPV.RPC("fireBLD", PhotonTargets.All, pow + powAdjuster, bladeTime);
								}
								
								//fire effect
								flashEff.callEff = true;
								
								fireSw = false;
								
								// Weapons 48 and 52 swing without a dash; weapon 52 starts its
								// timed window instead.
								if (weaponNo != 48 && weaponNo != 52)
								{
									actionStater = 1;
									actTmpVec = myRigid.velocity;
									
									actCalcVec = player.transform.TransformDirection(Vector3.forward);
								}
								
								//2017/10/29_2000逆鱗
								if (weaponNo == 52)
								{
									weaponEnabledState = 1;
								}
							}
						}
						else if (type == 10)
						{
							//2017/10/03_2059emiyaTC
							if(btlUImanage.lockoned){
								// Type 10 fires only while locked on. Without a lock, nothing
								// happens, no boost is spent and the timer keeps running.
								float tmpName = float.Parse(weaponNo.ToString());
								
								// A steeper upward tilt than the default.
								tagPos = player.transform.TransformDirection(Vector3.forward) + player.transform.TransformDirection(Vector3.up) * 0.020f;
								tagPos = tagPos.normalized;
								tagPos = tagPos * spd;
							
								myPV.RPC("loadBullet", PhotonTargets.All, bulletName, firePos, player.transform.rotation);
								myPV.RPC("bulletLayer", PhotonTargets.Others);
								
								//2017/09/08_0051
								flashEff.callEff = true;
								
								myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, targetID, tmpName, 0f, 0f, false);
								
								//うしろ武器
								if (backunit)
								{
									myStatus.numAmmo = myStatus.numAmmo - 1;
									backunitAnimSw = true;
									
									if (weaponNo == 16)
									{
										myStatus.health -= 2200f;
										
										btlUImanage.myBreakReason = 11;
									}
								}
							}

						}
						else if (type == 40)
						{
							if (weaponNo == 38)
							{
								// Scales velocity by power × -0.01. For example, power 50 turns
								// velocity v into -0.5v, reversing it and halving its speed.
								myRigid.velocity = myRigid.velocity * (pow + powAdjuster) * (-0.01f);					
							}
							else if (weaponNo == 39)
							{
								// Both flags are consumed by the arms in Update, refilling both
								// reload gauges.
								btlUImanage.fastReloadFlag = true;
								btlUImanage.fastReloadFlag2 = true;
								
								SoundManager.Instance.PlaySE(1);
							}
							else if (weaponNo == 41)
							{
								// Hides the minimap on other clients and starts the jammer timer
								// in Update.
								myPV.RPC("jammerRPC", PhotonTargets.Others, false);
								jammerIsEnabled = true;
							}
							//2017/11/03_2000ikazuchi
							else if (weaponNo == 42)
							{
								// Sent to all clients; each handles the damage in ikazuchiRPC. In
								// playMode 1 or 3, basicCPU racers also lose the unadjusted pow.
								myPV.RPC("ikazuchiRPC", PhotonTargets.All, pow + powAdjuster);
								btlUImanage.myBreakReason = 11;
								
								if(varMan.playMode == 1 || varMan.playMode == 3){
									GameObject[] gos;
									gos = GameObject.FindGameObjectsWithTag("Player");
									
									foreach (GameObject go in gos)
									{
										if(go.GetComponent<basicCPU>() != null){
											go.GetComponent<basicCPU>().health = go.GetComponent<basicCPU>().health - pow;
										}
									}
								}
							}
							
							//2017/09/08_0051
							flashEff.callEff = true;
							
							//うしろ武器
							if (backunit)
							{
								myStatus.numAmmo = myStatus.numAmmo - 1;
								backunitAnimSw = true;
							}
						}
						else if (type == 9)
						{
							// Weapon 70 starts its shield window; the shield shot itself happens
							// in the counter-shield branch below.
							if (weaponNo == 70)
							{
								weaponEnabledState = 1;
							}
						}
						
						//スナイパー系はカウント遅延 || ジ・O使用時はカウント無し
						if (!backunit)
						{
							// Arm boost is charged here, except while aiming, during ORSw, with
							// infinite boost, or on an unlocked type 10. Because the timer > rate
							// check is repeated, a scoped shot, which already reset timer, is not
							// charged twice.
							if (snipeState != 1)
							{
								if (!btlUImanage.ORSw)
								{
									if(type == 10 && !btlUImanage.lockoned){
									}else if (!config.bstInfinity)
									{
										//放電ブースト
										if (timer > rate)
										{
											myStatus.boost = myStatus.boost - (usage + usgAdjuster);
										}
									}
								}
							}
						}
						//最後の射撃時間からカウント
						if(type == 10 && !btlUImanage.lockoned){
						}else if (type != 5)
						{
							timer = 0f;
						}
					}
				}
				
				//2017/09/24_2152スコープ狙撃連射対策　※発射しませんから
				if (type == 5 && btlUImanage.sHealth <= 2.0f)
				{
					config.wpLock = 0;
					snipeState = 0;
					snipeTimer = 0f;
					config.bstLock = false;
					snipeCam.enabled = false;
					tempCam.enabled = true;
					btlUImanage.zoomScope = false;
				}
				//マウス押されてなくて発射準備であるとき
				else if (!fireSw && snipeState == 1)
				{
					// Runs only while fire is released, so holding the trigger keeps the weapon in
					// state 1. After 1.2 s the scope opens, except for weapon 44 or while
					// clair2enabled; weapon 41 always opens it.
					snipeTimer = snipeTimer + Time.deltaTime;
					if (snipeTimer >= 1.2f)
					{
						snipeTimer = 0f;
						snipeState = 2;
						
						if (weaponNo != 44 && !btlUImanage.clair2enabled)
						{
							tempCam.enabled = false;
							snipeCam.enabled = true;
							btlUImanage.zoomScope = true;
						}//skuadスコープ
						if (weaponNo == 41)
						{
							tempCam.enabled = false;
							snipeCam.enabled = true;
							btlUImanage.zoomScope = true;
						}
					}
				}
			
				//発射準備で
				//Spaceまだ押してない
				
				else if (!fireSw && snipeState == 2)
				{
					//敵の体のほうを向く
					snipeCamGo.transform.rotation = Quaternion.Slerp(snipeCamGo.transform.rotation, Quaternion.LookRotation(snipeTarget.transform.position - snipeCamGo.transform.position), 0.1f);
					//bstキャンセルされたら
					if (pmSc.bstSw)
					{
						snipeState = 4;
					}
				}
				else if (snipeState == 3)
				{
					// A 0.9 s delay after the shot before the locks are released.
					snipeTimer = snipeTimer + Time.deltaTime;
					if (snipeTimer >= 0.9f)
					{
						snipeTimer = 0f;
						snipeState = 4;
					}	
				}
				else if (snipeState == 4)
				{
					config.wpLock = 0;
					snipeState = 5;
					config.bstLock = false;
				}
				else if (snipeState == 5)
				{
					// Closes the scope under the same conditions that opened it, then returns to
					// idle.
					if (weaponNo != 44 && !btlUImanage.clair2enabled)
					{
						snipeCam.enabled = false;
						tempCam.enabled = true;
						btlUImanage.zoomScope = false;
					}					
					//skuadスコープ
					if (weaponNo == 41)
					{
						snipeCam.enabled = false;
						tempCam.enabled = true;
						btlUImanage.zoomScope = false;
					}
					snipeState = 0;
				}
			
			
				//ヴァリ
				//20150920
				if (type == 6 && actionStater == 1)
				{
					config.keyLock = true;					
					actionStater = 2;
					
					if(weaponNo == 75){
						SoundManager.Instance.PlaySE(23);
						SoundManager.Instance.PlaySE(23);
					}
					
					//カグツチ時にスプリント
					if (varMan.prtsBack.Substring(0, 2) == "16")
					{
						pmSc.kagutsuchiSp = true;
					}
				}
				//動作中
				else if (type == 6 && actionStater == 2)
				{
					actionTimer += Time.deltaTime;

					// While locked on and more than 5 units from the target, the dash aims at it,
					// offset 0.1 sideways toward this arm's side (weapon 75 gets no offset).
					// Closer than that, the last direction is kept.
					if (btlUImanage.lockoned)
					{
						if (Vector3.Distance(btlUImanage.lockTarget, transform.position) > 5)
						{
							bladeTagPos = (btlUImanage.lockTarget - player.transform.position).normalized;
							
							Vector3 xAllPos = Vector3.zero;
							
							if(weaponNo != 75){
								if (rightLeft)
								{
									xAllPos = player.transform.TransformDirection (Vector3.right);
									bladeTagPos += xAllPos * 0.1f;
								}
								else
								{
									xAllPos = player.transform.TransformDirection (Vector3.right);
									bladeTagPos += xAllPos * -0.1f;
								}
							}
						}
						
						// Dash speed is relativeSpeed plus the speed captured at the swing. For
						// example, 20 + 15 gives 35 along bladeTagPos.
						float tmpSpdM = relativeSpeed + actTmpVec.magnitude;
						
						//2017/10/03_1939emiyaTC
						myRigid.velocity = new Vector3(bladeTagPos.x  * tmpSpdM , bladeTagPos.y  * tmpSpdM, bladeTagPos.z * tmpSpdM);
					}
					else
					{
						// Without a lock, the push is added to the captured velocity along the
						// captured forward direction.
						myRigid.velocity = new Vector3(actTmpVec.x + actCalcVec.x * relativeSpeed, actTmpVec.y + actCalcVec.y * relativeSpeed, actTmpVec.z + actCalcVec.z * relativeSpeed);

					}
					
					//2017/09/28_2229gaiden
					if(btlUImanage.hitWall){
						// On wall contact, the velocity drops to 20%.
						myRigid.velocity = myRigid.velocity * (0.2f);
					}
					
					// After bladeTime the dash ends. Weapon 53 fires its delayed shot, homing when
					// locked. Other blades load a wave, fired with fixed power 4500 with body part
					// 16 or 3000 with option 24.
					if (actionTimer >= bladeTime)
					{
						actionStater = 3;
						
						actionTimer = 0f;
						
						if(weaponNo == 75){
						}else{
							SoundManager.Instance.PlaySE(16);
						}
						
						//20151130
						if (weaponNo == 53)
						{
							Debug.Log("using wep 53");
							myPV.RPC("loadBullet", PhotonTargets.All, bulletName, transform.position, player.transform.rotation);
							myPV.RPC("bulletLayer", PhotonTargets.Others);
							if (btlUImanage.lockoned)
							{
								myPV.RPC("fireBLT", PhotonTargets.All, tagPosL, pow + powAdjuster, targetID, 53f, 0f, 0f, false);
							}
							else
							{
								myPV.RPC("fireBLT", PhotonTargets.All, tagPos, pow + powAdjuster, -1, 53f, 0f, 0f, false);
							}
						}
						else
						{
							
							tagPos = player.transform.TransformDirection(Vector3.forward);
							tagPos = tagPos.normalized;
							tagPos = tagPos * spd;
							
							myPV.RPC("loadBullet", PhotonTargets.All, "bullet/bladeWave", transform.position, player.transform.rotation);
							myPV.RPC("bulletLayer", PhotonTargets.Others);
							if(varMan.prtsBody.Substring(0, 2) == "16")
							{
								if (btlUImanage.lockoned)
								{
									//2017/09/10_2028bengaL
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, 4500f, targetID, 0f, spd * 2, myStatus.lockonRange, false);
								}
								else
								{
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, 4500f, -1, 0f, spd * 2, myStatus.lockonRange, false);
								}
							}else if(varMan.optionUsing[24]){
								//2017/11/06_1514juno
								if (btlUImanage.lockoned)
								{
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, 3000f, targetID, 0f, spd * 2, myStatus.lockonRange, false);
								}
								else
								{
									myPV.RPC("fireBLT", PhotonTargets.All, tagPos, 3000f, -1, 0f, spd * 2, myStatus.lockonRange, false);
								}
							}
						}
					}
				}
				else if (type == 6 && actionStater == 3)
				{
					actionTimer += Time.deltaTime;
					
					// Each phase skips setting velocity on a kinematic body.
					if (myRigid.isKinematic == false)
					{
						// For one second the vehicle keeps 75% of the captured velocity.
						myRigid.velocity = actTmpVec * 0.75f;
					}
					
					//2017/09/28_2229gaiden
					if(btlUImanage.hitWall){
						myRigid.velocity = myRigid.velocity * (0.2f);
					}
					
					//1.0sec
					if (actionTimer >= 1f)
					{
						actionStater = 4;
						
						actionTimer = 0f;
					}
				}
				//動作中
				else if (type == 6 && actionStater == 4)
				{
					actionTimer += Time.deltaTime;
					
					if (myRigid.isKinematic == false)
					{
						// For bladeTime more seconds it crawls at 5% of the captured velocity.
						myRigid.velocity = actTmpVec * 0.05f;
					}
					
					if (actionTimer >= bladeTime)
					{
						actionStater = 5;
						
						actionTimer = 0f;
					}
				}
				//動作中
				else if (type == 6 && actionStater == 5)
				{
					// Input is unlocked only at 2 health or more, so a nearly destroyed vehicle
					// stays locked.
					if (btlUImanage.sHealth >= 2.0f)
					{
						config.keyLock = false;
					}
					
					actionStater = 0;
					
					//カグツチ時にスプリント
					if (varMan.prtsBack.Substring(0, 2) == "16")
					{
						pmSc.kagutsuchiSp = false;
					}
				}
			}
			else if(myPV.isMine && weaponNo == 70 && btlUImanage.cSheildEnabled == true && btlUImanage.cShieldPow > 0f){
				//2017/05/15
				int targetID;
				GameObject targetCS = null;
				
				// Offline, the target ID is the parsed object name. Online, it is the target's
				// viewID, or -1 if the object is missing.
				if(PhotonNetwork.offlineMode){
					targetID = int.Parse(btlUImanage.cShieldTargetID);
					
					Debug.Log("CS-id_" + targetID);
					
					if(GameObject.Find(btlUImanage.cShieldTargetID) != null){
						targetCS = GameObject.Find(btlUImanage.cShieldTargetID);
					}
				}else{
					targetCS = GameObject.Find(btlUImanage.cShieldTargetID);
					targetID = -1;
					if(targetCS != null){
						PhotonView targetCSPV;
						targetCSPV = PhotonView.Get(targetCS);
						targetID = targetCSPV.viewID;
					}
					
					Debug.Log("CS-id_" + targetID);
				}
				
				// If the target is not found, nothing is fired and the stored power is still
				// cleared.
				if(targetCS != null){
					myPV.RPC("loadBullet", PhotonTargets.All, "bullet/csBullet", transform.position, player.transform.rotation);
					myPV.RPC("bulletLayer", PhotonTargets.Others);
					
					flashEff.callEff = true;
					
					//少し移動して当てる
					Vector3 tagPosChs = targetCS.transform.position - transform.position;
					tagPosChs = tagPosChs.normalized * 240f;
					
					myPV.RPC("fireBLT", PhotonTargets.All, tagPosChs, btlUImanage.cShieldPow * 0.8f, targetID, 0f, 240f, 400f, false);
					
				}
				
				btlUImanage.cShieldPow = 0f;
			}
		}
	}


	/// <summary>
	/// Predicts where the lock target will be and returns a unit direction from this weapon to that
	/// point; callers multiply it by spd.
	/// </summary>
	private Vector3 lockCalc()
	{
		Vector3 tmpVec;

		Vector3 targetPosL;
		targetPosL = btlUImanage.lockTarget;
		
		posLog[3] = posLog[2];
		posLog[2] = posLog[1];
		posLog[1] = posLog[0];
		posLog[0] = targetPosL;

		//2017/09/07_2128
		float tmpLDs = Vector3.Distance(targetPosL, transform.position);

		// The number of extrapolation steps grows with distance and falls with speed. For example,
		// distance 100 and spd 40 give ceil(140 / 2) = 70.
		int tmpDivide = Mathf.CeilToInt(((tmpLDs * 1.4f) / (spd / 20f)));

		// With spd at least 10, this only triggers at zero distance.
		if (tmpDivide <= 0f){
			tmpDivide = 1;
		}

		// The movement across the last three samples. Until four samples exist, the older slots
		// hold Vector3.zero, so it is measured from the origin.
		Vector3 tmpPosDisEnd = posLog[0] - posLog[3];

		//lock位置算出
		for (int j = 0; j < tmpDivide; j++)
		{
			//20151209
			targetVec += tmpPosDisEnd * 1.0f;
		}
		//最終位置精度上げている
		targetVec += posLog[0];

		// Predicted point = newest position + steps × that movement. With 70 steps and a 0.5-unit
		// move, the aim is 35 units ahead.
		tmpVec = (targetVec - transform.position).normalized;

		//2017/10/05_2133emiyaTC
		targetVec = Vector3.zero;

		// The accumulator field was zeroed above so the next call starts fresh.
		return tmpVec;
	}
	
	[RPC]
	void loadBullet(string bulletName, Vector3 firePos, Quaternion myAngle)
	{
		weaponAnimSw = true;
		myBullet = Instantiate(Resources.Load(bulletName), firePos, myAngle) as GameObject;
	}

	//bulletx-layer競合予防
	[RPC]
	void bulletLayer()
	{
		// Applied only on other clients' copies, and skipped on map 10.
		if(varMan.selectMapCode != "10"){
			myBullet.layer = 11;
		}
	}
	
	[RPC]
	void wepAnimSync()
	{
		weaponAnimSw = true;
	}
	
	[RPC]
	void bladeLayer()
	{
	}

	[RPC]
	void fireBLT(Vector3 targetVec, float pow2, int targetID, float param01, float spd, float lockRange, bool forceLockon, PhotonMessageInfo info)
	{
		if (myBullet != null)
		{
			bullet bulletSc = myBullet.GetComponent<bullet>();
			bulletSc.pow = pow2;
			bulletSc.targetID = targetID;
			bulletSc.param01 = param01;
			//2017/09/07_2236driftlock added
			bulletSc.bulletOwner = info.sender;
			bulletSc.howmingLimit = bulletSc.howmingLimit * lockRange;
			bulletSc.bulletSpd = spd;
			
			if(param01 != 57f){
				myBullet.name = "Player" + info.sender.ID;
			}
			
			// Forced lock-on turns homing on and the sniper and local-hit modes off.
			if(forceLockon){
				bulletSc.bulletHorming = true;
				bulletSc.sniperBullet = false;
				bulletSc.localHit = false;
			}

			// VelocityChange adds targetVec as velocity at once, regardless of mass.
			myBullet.GetComponent<Rigidbody>().AddForce(targetVec, ForceMode.VelocityChange);

			// The sound is chosen from this mount's type; weapons 73/74 and trap 18 get their own
			// sounds.
			if (type == 1)
			{
				SoundManager.Instance.PlaySE(11);
			}
			else if (type == 2)
			{
				SoundManager.Instance.PlaySE(12);
			}
			else if (type == 3)
			{
				if(param01 == 73f || param01 == 74f){
					SoundManager.Instance.PlaySE(24);
					SoundManager.Instance.PlaySE(24);
				}else{
					SoundManager.Instance.PlaySE(13);
				}

			}
			else if (type == 4)
			{
				SoundManager.Instance.PlaySE(14);
			}
			else if (type == 5)
			{
				SoundManager.Instance.PlaySE(15);
			}
			else if (type == 7)
			{
				if (param01 == 18f)
				{
					SoundManager.Instance.PlaySE(12);
				}
				else
				{
					SoundManager.Instance.PlaySE(17);
				}
			}
			else if (type == 10)
			{
				SoundManager.Instance.PlaySE(20);
			}
			else if (type == 20)
			{
				SoundManager.Instance.PlaySE(21);
			}
		}
	}
	
	[RPC]
	void fireDRN(string bulletName, Vector3 firePos, Quaternion myAngle, float pow2, string goName, PhotonMessageInfo info)
	{
		myBullet = Instantiate(Resources.Load(bulletName), firePos, myAngle) as GameObject;
		basicDrone bulletSc = myBullet.GetComponent<basicDrone>();
		bulletSc.health = 6000f;
		bulletSc.myPhotonPlayer = info.sender;
		bulletSc.maxSpeed = 30f;
		
		//2017/10/02_2137entry
		myBullet.name = goName;
		//2017/10/02_2137entry
	}
	
	[RPC]
	void fireBLD(float pow2, float param01, PhotonMessageInfo info)
	{
		// Parents the blade to this weapon's parent so it moves with the vehicle and resets its
		// local scale; it has no target.
		if (myBullet != null)
		{
			myBullet.transform.parent = transform.parent.gameObject.transform;
			myBullet.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			myBullet.name = "Player" + info.sender.ID;
			
			bullet bulletSc = myBullet.GetComponent<bullet>();
			bulletSc.pow = pow2;
			bulletSc.param01 = param01;
			bulletSc.bulletOwner = info.sender;
			bulletSc.targetID = -1;//20151202
		}
	}

	//2017/09/02_0001quickfix
	[RPC]
	void bulletNameSync(string name)
	{
		if (myBullet != null){
			myBullet.name = name;
		}
	}
	
	[RPC]
	void sendParam(float param01)
	{
		bullet bulletSc = myBullet.GetComponent<bullet>();
		bulletSc.param01 = param01;
	}
	
	//電撃
	[RPC]
	void ikazuchiRPC(float pow3)
	{
		if(varMan.prtsBody.Substring(0, 2) == "17"){
			if(pow3 > 9000){
				ikazuchiTmp = 9000f;
			}else{
				ikazuchiTmp = pow3;
			}
		}else{
			GameObject playerTmp = GameObject.FindGameObjectWithTag("myPlayer").gameObject.transform.FindChild("inner").gameObject;

			playerStatus myStatusTmp = playerTmp.GetComponent<playerStatus>();

			myStatusTmp.health -= pow3;
			
			aroundEffectManage.dmgFlash = true;
			
			CameraShake.shake = 0.00011f * pow3;
			
			Debug.Log("ikazuchi_" + pow3 + " myHealth_" + myStatusTmp.health);
		}
		
		SoundManager.Instance.PlaySE(13);
		btlUImanage.myBreakReason = 11;
	}

	[RPC]
	void jammerRPC(bool isEnableFlag)
	{
		if (isEnableFlag)
		{
			otherMinimapGo.SetActive(true);
		}else{
			otherMinimapGo.SetActive(false);
		}
	}
}
