using UnityEngine;

public class basicCPU : MonoBehaviour {

	public int cpuLevel = 1; // cpu level.

	// パーツ名を格納するStringとintを用意しておく
	public string ptBody; 		// ボディパーツ名
	public string ptLeg;		// 脚部パーツ名
	public string ptBack;		// バックパーツ名
	public string ptLarm;		// 左腕パーツ名
	public string ptRarm;		// 右腕パーツ名
	public string ptAssist;		// 補助パーツ名
	public string ptColor;		// カラー
	public int	  cpuType;		// 0: target player when race, 1: shortest enemy / 2: target player / 3: follow player
	public string cpuName;		// Name of CPU.

	// キャラクターのパラメータを格納するFloatを用意しておく
	public float maxHealth;		// 最大体力
	public float health;		// 体力
	public float maxEnergy;		// 最大エネルギー
	public float currentEnergy;	// 現在エネルギー
	public float energyReg;		// エネルギー回復量
	public float maxSpeed;		// 最高速度
	public float bstAccel;		// ブーストによる加速度
	public float bstCoe;		// ブースト最高速度係数
	public float bstUsage;		// ブーストによる消費
	public float bstPretime;	// ブーストのプレ時間(ロケットダッシュ)
	public float cornering;		// 旋回性能
	public float acceleration;	// 通常加速性能
	public float shockAbsorbCoe;// 衝撃吸収
	public float lockonRange;	// ロックオン範囲
	public float lockTime;		// ロックオンまでの時間

	Rigidbody myRigid;			// rigidbody component.

	GameObject astTmpObj;		// ast Temporary object.
	Vector3 astTargetPos; 		// ast target pos.

	triggerReturn trSc;			// triggerReturn script.

	float maxBstSpd;		// max boost speed.
	public bool bstSw;				// true: boost eneble , false: boost disable.
	float bstTimer;		// boost timer.
	bool bstSaveSw;
	float targetAngle;
	float bstPreTimer;		// boost prephase timer.

	GameObject dodgeObject;	// dodge object.

	bool dodgeLeftRight;	// true: right , false: left.
	bool jumpSw;	// true if flown.
	float jumpTimer;	// timer for downward.

	public bool notBst;
	public bool notRaceMode;		// true: CPU ignore players. / false: CPU forrow player on the race.
	private float dodgeKeepTimer;
	bool dodgeKeepSw;

	float randomMoveTimer;	// random move timer.
	float randomMoveTmp;	// for randomMove.
	int randomMoveState;	// 0: delay , 1: genering.
	GameObject movePosObj;	// target position for random move.

	public bool usingLeft;	// if true, using attack.
	public bool usingRight;	// if true, using attack.
	public bool usingAssist; // using weapon assist.
	public float targetRange;		// target range.
	Vector3 posNearPlus;
	float atkTargetAngle;	// player target angle (degree).

	bool lockoned;			// lockoned for attack.
	float lockonCalcTimer;	// lockon calculate timer.

	public GameObject playerGo;
	float playerSearchTimer;
	float playerSearchRefreshTimer;
	GameObject svPlayerObj;
	GameObject[] svFireObj;

	public bool wepLock;		// weapon lock when boost.
	bool atkDamSw; // attack damage switch.
	GameObject atkDamGo;	// attack damage switching object.
	float bdamTemp;
	float breakTimer;	// break timer.
	public Animator myAnim; // Animator component.
	public int bstState; // 0: no boost , 1: boosting.
	public int subState;	// 0: left boost and right boost.

	public AudioSource breakSnd; // audio source for break.
	bool onceSw;
	float zeroOneTimer;
	float errBstTimer;	// error boost timer for trap.
	float dmgX2Timer;	// x2 damage timer.
	bool enabledBstError; // enabled error boost.
	raceNowRank myRankSc;	// raceNowRank script.
	public int myCurrentRank;	// current rank value of this cpu.

	/// <summary>
	/// Indexed by cpuLevel, so cpuLevel must be 0 to 16 or Start throws. Index 0 scales maxHealth
	/// and maxEnergy to zero.
	/// </summary>
	float[] cpuLevelCoe = {0, 0.5f, 0.6f, 0.7f, 0.8f, 0.85f, 0.9f, 0.95f, 1.0f, 1.05f, 1.1f, 1.15f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f};	// CPU level coefficient.

	// for destruction reword.
	bool damegeX2flag;
	bool specialEffectReset;
	bool endlessDamageFlag;
	public float csPow;
	public string csName;

	// for helicopter by code.
	int tmpLap;
	public bool enabledJkr;
	float jkrTimer;
	public bool jkrSw;
	float jkrNextTime;

	public bool cpuEnabledAtk = true;
	public float assistCoe = 1f;
	public Vector3 targetVector = Vector3.zero;

	void Awake(){
		if(varMan.playMode == 99){
			cpuLevel = 7;
		}
		else{
			cpuLevel = varMan.snglSelectClass;
		}
	}

	void Start () {

		maxHealth *= cpuLevelCoe[cpuLevel];		// set maxHealth by CPU level.
		maxEnergy *= cpuLevelCoe[cpuLevel];		// set maxEnergy by CPU level.
		// Moves bstCoe only halfway toward the level-scaled value. At level 1 (coefficient 0.5), a
		// bstCoe of 100 becomes (50 - 100) * 0.5 + 100 = 75.
		bstCoe = ((bstCoe * cpuLevelCoe[cpuLevel]) - bstCoe) * 0.5f + bstCoe;		// set bstCoe by CPU level.
		maxSpeed = ((maxSpeed * cpuLevelCoe[cpuLevel]) - maxSpeed) * 0.5f + maxSpeed;		// set maxSpeed by CPU level.
		// Cornering gains an additive bonus rather than a factor. At level 8 (coefficient 1.0) it
		// gains 0.14.
		cornering = (cpuLevelCoe[cpuLevel] * 0.14f) + cornering;		// set cornering by CPU level.
		// Same blend as above, but 40% of the way. At level 1, a lockonRange of 100 becomes (50 -
		// 100) * 0.4 + 100 = 80.
		lockonRange = ((lockonRange * cpuLevelCoe[cpuLevel]) - lockonRange) * 0.4f + lockonRange;	// set lockonRange by CPU level.

		if(varMan.selectMapCode == "4" || varMan.selectMapCode == "5"){
			// Fix parameter on field 4.
			cornering *= 1.05f;		
			maxSpeed += 15;
			bstCoe += 15;
			energyReg += 0.15f; // 3.0 / sec
		}
		else if(varMan.selectMapCode == "12"){
			// Fix parameter on field 12.
			cornering *= 1.1f;
			maxSpeed -= 10;
			bstCoe -= 30;

		}

			onceSw = true;
			zeroOneTimer = 0;
			// The search starts at -1 and the refresh at 2.8. That way svFireObj is filled about
			// 0.2 s after raceStart, before the first target search about 1.5 s after it.
			playerSearchTimer = -1;
			playerSearchRefreshTimer = 2.8f;
			bstState = 0;
			subState = 0;
			health = maxHealth;
			currentEnergy = maxEnergy;
			// This snapshot of bstCoe is taken after the level and map adjustments, so it already
			// includes them. The boost speed caps in FixedUpdate read this value, while the
			// cut-off in Update reads bstCoe.
			maxBstSpd = bstCoe;
			errBstTimer = 0;
			enabledBstError = false;
			myCurrentRank = 0;

			// attach raceNowRank script.
			myRankSc = transform.FindChild ("rankTrigger").gameObject.GetComponent<raceNowRank> ();

		// boost disable.
		bstSw = false;

		// get own rigidbody.
		myRigid = GetComponent<Rigidbody> ();

		// set mass by shockAbsorbCoe.
		myRigid.mass = shockAbsorbCoe * shockAbsorbCoe + 0.3f;

		// attach triggerReturn script.
		trSc = transform.FindChild ("rankTrigger").gameObject.GetComponent<triggerReturn> ();

		// boost counter time to zero.
		bstPreTimer = 0;

		jumpSw = false;
		jumpTimer = 0;

		dodgeKeepTimer = 0;
		dodgeKeepSw = false;

		randomMoveTimer = 0;
		randomMoveTmp = 0;
		randomMoveState = 1; // 0: delay , 1: genering.
		// noRaceControl replaces this on its first call, since randomMoveState starts at 1.
		movePosObj = gameObject;	// ゲームオブジェクトはとりあえず自分を格納しとく

		tmpLap = 1; // for helicopter by code.

		bstSaveSw = false;

		lockoned = false;
		lockonCalcTimer = 0;

		wepLock = false;

		breakTimer = 0;

		// for destruction reword.
		damegeX2flag = false;
		specialEffectReset = false;
		endlessDamageFlag = false;

		// for helicopter by code.
		jkrSw = false;
		jkrTimer = 0;
		jkrNextTime = 0;

	}

	void Update () {

		if (onceSw && btlUImanage.raceStart) {
			onceSw = false;
			myAnim.SetBool ("anStart", true);
		}

		zeroOneTimer += Time.deltaTime;
		// Regeneration is added once per 0.1 s tick, so the per-second gain is ten times
		// energyReg.
		if (zeroOneTimer >= 0.1f && btlUImanage.raceStart) {

			zeroOneTimer = 0;

			// エネルギー回収
			if (btlUImanage.nowRank == 99) {
				currentEnergy += energyReg + 1.6f; // for test.
			} else {
				currentEnergy += energyReg;
			}
			if (currentEnergy > maxEnergy) {
				currentEnergy = maxEnergy;
			}
		}

		// ブースト判定
		if (Mathf.Abs(targetAngle) > 14f || enabledBstError) {
			bstSw = false;
		} else {

			// This is hysteresis. Boost turns on above 90% energy and off below 10%. In between,
			// bstSw keeps its last value, so a boost runs until energy drops under 10%.
			if (currentEnergy > maxEnergy * 0.9f) {
				bstSw = true;
			}
			if (currentEnergy < maxEnergy * 0.1f) {
				bstSw = false;
			}
		}

		// Boost is also dropped once speed is within 15 of bstCoe, so the boost force only acts
		// below that speed.
		if (bstSw) {
			// when boosting, boost disable if velocity magnitude is high speed.
			if (myRigid.velocity.magnitude > bstCoe - 15f) {
				bstSw = false;
			}
		}

		// special effect after reset.
		if (specialEffectReset) {
			// Hits of missileType 3 or 7 set this flag, which restarts the 10 s boost-error and 7
			// s double-damage timers from zero.
			specialEffectReset = false;
			errBstTimer = 0;
			dmgX2Timer = 0;
		}

		// error bst timer.
		if (enabledBstError) {
			errBstTimer += Time.deltaTime;
			if (errBstTimer > 10f) {
				enabledBstError = false;
				errBstTimer = 0;
			}
		}

		// x2 damage timer.
		if (damegeX2flag) {
			dmgX2Timer += Time.deltaTime;
			if (dmgX2Timer >= 7f) {
				dmgX2Timer = 0;
				damegeX2flag = false;
			}
		}

		// endless damage.
		if (endlessDamageFlag) {
			health -= Time.deltaTime * 170f;
			if (health <= 0) {
				endlessDamageFlag = false;
			}
		}

		// get player.
		if(svPlayerObj == null && GameObject.FindGameObjectWithTag("myPlayer") != null && btlUImanage.raceStart){
			svPlayerObj = GameObject.FindGameObjectWithTag("myPlayer").gameObject;
			Debug.Log("targetPlayerName : " + svPlayerObj.name);
		}

		playerSearchRefreshTimer += Time.deltaTime;
		if(playerSearchRefreshTimer > 3f && btlUImanage.raceStart){
			playerSearchRefreshTimer = 0;

			GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("Player");
			// The last slot holds svPlayerObj, which may still be null. The cpuType 1 search skips
			// null entries.
			svFireObj = new GameObject[taggedObjs.Length + 1];
			int i = 0;
			foreach (GameObject o in taggedObjs) {
				svFireObj[i] = o;
				i++;
			}
			svFireObj[svFireObj.Length - 1] = svPlayerObj;
		}

		playerSearchTimer += Time.deltaTime;
		if(playerSearchTimer >= 0.5f && cpuEnabledAtk && btlUImanage.raceStart){
			playerSearchTimer = 0;

			// CPU targeting type conform.
			if(cpuType == 0){ // race type A.
				if(svPlayerObj != null){
					foreach (GameObject o in svFireObj) {
						int currentRank = o.gameObject.transform.FindChild ("rankTrigger").gameObject.GetComponent<raceNowRank> ().nonPlayerNowRank;
						// The loop runs over every entry, so when several objects match, the last
						// match wins. From level 8 up, the local player is also targeted when its
						// rank value is 1.
						if(currentRank == 0){
							playerGo = o.gameObject.transform.FindChild ("fireTarget").gameObject;
						}
						if(currentRank == 1 && cpuLevel >= 8){
							if(o == svPlayerObj){
								playerGo = o.gameObject.transform.FindChild ("fireTarget").gameObject;
							}
						}
					}
				}
			}
			else if(cpuType == 1){ // battle royale type.
				// get enemy position to vector.
				float nearDistance = 9999;
				// Targets farther than 9999 are never chosen. If none is closer, playerGo keeps
				// its previous value.
				foreach (GameObject o in svFireObj) {
					if(o == null){ continue; } // no local player.
					float distance =Vector3.Distance (gameObject.transform.position, o.transform.position);
					if(distance < nearDistance){
						nearDistance = distance;
						playerGo = o.transform.FindChild ("fireTarget").gameObject;
					}
				}
			}
			else if((cpuType == 2 || cpuType == 3) && svPlayerObj != null){ // race type B.
				playerGo = svPlayerObj.transform.FindChild ("fireTarget").gameObject;
			}
		}


		if (atkDamSw) { // 受けるダメージの処理

			atkDamSw = false;

			atkDam(atkDamGo);
			
			health -= bdamTemp;

			// x2 damage.
			if (damegeX2flag) {
				// Double damage subtracts the same amount a second time rather than scaling
				// bdamTemp.
				health -= bdamTemp;
			}

			// speed adjust.
			if(!myRigid.isKinematic){
				// Each damage point removes 0.018 of speed, and the result never goes below zero.
				// For example, 500 damage takes 9 off the speed.
				myRigid.velocity = myRigid.velocity.normalized * Mathf.Clamp(myRigid.velocity.magnitude - (bdamTemp * 0.018f), 0f, myRigid.velocity.magnitude);
			}

			if (health < 0) {
				health = 0;
			}


			// health box display update.
			if(varMan.playMode == 3){
				// In playMode 3 the object name must be numeric. A name of 3002 gives pNum 3.
				int pNum = int.Parse(gameObject.name) / 1000;
				scManager.refreshHealthNum = pNum;
			}

			bdamTemp = 0;
		}

		// ブレイク処理 --
		if(health <= 0 && !jkrSw){
			// breakTimer is advanced at once, so this setup branch runs only on the first frame of
			// a break. Respawn follows at 8 s. With noRespawn, the object is destroyed at 2 s
			// instead.
			if(breakTimer == 0){
				breakSnd.Play();
				myRigid.isKinematic = true;
				myAnim.SetBool("breakMe" , true);
				myAnim.SetLayerWeight(1, 0);
				myAnim.SetLayerWeight(2, 0);
				myAnim.SetLayerWeight(4, 0);
				UISc.breakPlayerName = cpuName;
				UISc.breakMesSw = true;
				btlUImanage.messageNumber = 3;
				breakTimer += Time.deltaTime;
			}
			else if(breakTimer >= 8f){
				myRigid.isKinematic = false;
				myAnim.SetBool("breakMe" , false);
				health = maxHealth;
				breakTimer = 0;
				if (varMan.selectMapCode != "6") {
					// Respawns at the course trigger last recorded by stearingAssist.
					transform.position = astTmpObj.transform.position;
				}
				else{
					Vector3 aps = GameObject.Find("01").gameObject.transform.position;
					aps = new Vector3 (aps.x, 25, aps.z);
					transform.position = aps;
				}
			}else{
				breakTimer += Time.deltaTime;
				if(config.noRespawn && breakTimer >= 2){
					Destroy (gameObject);
				}
			}
		}

		// get my rank from raceNowRank script.
		myCurrentRank = myRankSc.nonPlayerNowRank;

		// helicopter by code.
		if(enabledJkr && !jkrSw){
			// A jkrNextTime of 0 means no interval has been drawn yet. The next one is 40 to 70 s
			// away, and the state then lasts 18 s.
			if(jkrNextTime == 0){
				jkrNextTime = Random.Range (40f, 70f);
			}

			jkrTimer += Time.deltaTime;
			if(jkrTimer > jkrNextTime){
				jkrNextTime = 0;
				jkrTimer = 0;
				// jkrTimer is shared by both phases. After this reset, the block below starts
				// counting the 18 s in the same frame.
				jkrSw = true;
			}
		}
		if(jkrSw){
			jkrTimer += Time.deltaTime;
			if(jkrTimer > 18f){
				jkrTimer = 0;
				jkrSw = false;
			}
		}

	}

	void FixedUpdate(){

		if(config.moveStop){
			myRigid.velocity = Vector3.zero;
		}

		// ブースト処理
		if (health > 0 && btlUImanage.raceStart && !config.moveStop) {
			if (bstSw) {

				// Until bstPreTimer reaches bstPretime, the CPU uses normal acceleration and boost
				// does not start.
				if(bstPretime <= bstPreTimer){
					
					// Ramps bstTimer by 0.05 per physics step up to about 2, so boost force grows
					// over roughly 40 steps.
					if(bstTimer < 2){
						bstTimer += 0.05f;
					}
					
					bstState = 1;

					if(myRigid.velocity.magnitude < maxBstSpd){
							myRigid.AddForce(transform.TransformDirection(Vector3.forward) * bstAccel * bstTimer * myRigid.mass * 0.4f);
					} else if (myRigid.velocity.magnitude > maxBstSpd * 2){
						// Above twice the boost speed, velocity is clamped hard instead of being
						// pushed.
						myRigid.velocity = myRigid.velocity.normalized * (maxBstSpd *2);
					}
					
				}else{
					if(myRigid.velocity.magnitude < maxSpeed){
						myRigid.AddForce(transform.TransformDirection(Vector3.forward) * 100 * acceleration * myRigid.mass * 0.4f);
					}
					bstPreTimer += Time.deltaTime;
				}
				if(!config.bstInfinity && !wepLock && !jkrSw){
					// Energy is drained per physics step, not per second. No energy is spent while
					// bstInfinity, wepLock or jkrSw is set.
					currentEnergy -= bstUsage;
				}
			} else {

				bstPreTimer = 0;
				bstTimer = 0; // boost timer reset to zero.
				bstState = 0;

				// spped limit.
				if (myRigid.velocity.magnitude < maxSpeed) {
					// Unlike the boost forces, this force is not multiplied by mass.
					myRigid.AddForce (transform.TransformDirection (Vector3.forward) * 100 * acceleration);
				} else if (myRigid.velocity.magnitude > maxSpeed * 2.5f){
					// Without boost, velocity is clamped at 2.5 times maxSpeed.
					myRigid.velocity = myRigid.velocity.normalized * (maxSpeed * 2.5f);
				}
			}
		}

		myAnim.SetFloat ("anBleY", -bstTimer); // booster leaned.

		if(btlUImanage.raceStart){ // Opration only on the race.
			if(notRaceMode){ // Free mode --
				
				// A wall ahead always takes priority over following or wandering.
				int ct = checkObstacle();
				
				if(ct == 1){ // turn left.
					if(!myRigid.isKinematic){
						myRigid.AddTorque (Vector3.up * 25 * 0.7f * cornering * myRigid.mass);
						myRigid.velocity *= 0.97f;
					}
				}else if(ct == 2){ // turn right.
					if(!myRigid.isKinematic){
						myRigid.AddTorque (Vector3.up * -25 * 0.7f * cornering * myRigid.mass);
						myRigid.velocity *= 0.97f;
					}
				}else if(cpuType == 3){ // for play area.
					
					// forrow player.
					forrowPlayer();

				}else if(playerGo != null){ // Normal mode (match type) --

					
					// Beyond 150 units the CPU wanders between numbered points instead of chasing.
					if(Vector3.Distance(playerGo.transform.position, transform.position) < 150f){
						// forrow player.
						forrowPlayer();
					}else{
						// no race select control.
						noRaceControl();
					}
				}
			}else{ // Race mode --

				stearingAssist();

			}
		}


		Vector3 angulVec = myRigid.angularVelocity;
		if(!myRigid.isKinematic){
			// Keeps only yaw spin, so physics can never tip the hull over.
			myRigid.angularVelocity = new Vector3 (0, angulVec.y + 0, 0);
		}

		Vector3 groundChecker = -transform.up;
		RaycastHit groundHit;
		if(Physics.Raycast(transform.position, groundChecker, out groundHit, 240f)){

			// Normal vector acquisition.
			Vector3 dir = groundHit.point - transform.position;
			dir = dir.normalized;
			Vector3 reflectVec = Vector3.Reflect(dir, groundHit.normal);
			reflectVec = reflectVec.normalized;
			float currentRotY = transform.localRotation.eulerAngles.y;

			if(groundHit.collider.tag == "gnd"){
				
				Vector2 v1 = new Vector2 (dir.x, dir.y); Vector2 v2 = new Vector2 (reflectVec.x, reflectVec.y);
				float dot1 = Vector2.Dot (v1, v2); Vector2 v3 = new Vector2 (dir.z, dir.y); Vector2 v4 = new Vector2 (reflectVec.z, reflectVec.y);
				float dot2 = Vector2.Dot (v3, v4);
				
				// A straight-down ray on flat ground gives -1 for both dots, and each dot rises as
				// the hull tilts against the surface. Above -0.5, pitch and roll are cleared.
				if(dot1 > -0.5f || dot2 > -0.5f){ // relationship x , y or z , y
					transform.rotation = Quaternion.Euler(new Vector3(0, currentRotY, 0));
				}
				
				// Rotation on normal vector.
				Vector3 updownEffect = transform.TransformDirection (-Vector3.up);
				// The pull down scales with height above the ground. At a distance of 10 it is a
				// force of 35.
				myRigid.AddForce (updownEffect * groundHit.distance * 3.5f);

			}else{

				transform.rotation = Quaternion.Euler(new Vector3(0, currentRotY, 0));
				Debug.Log ("DRN : nothing ground ( hit : " + groundHit.collider.name + " )");

			}
		}


		// Dodge bullet --

		Vector3 checkSidePosition = transform.TransformDirection (Vector3.forward) + transform.TransformDirection(Vector3.up) * 0.01f;
		RaycastHit dodgeHit;
		if(Physics.Raycast(transform.position, checkSidePosition, out dodgeHit, 80f)){
			if(dodgeHit.collider.tag == "bullet" || dodgeHit.collider.tag == "bomb"){
				dodgeObject = dodgeHit.collider.gameObject;
			}
		}
		if(dodgeObject != null){
			if(Vector3.Distance (dodgeObject.transform.position, transform.position) <= 70){ // Only in range. (ex : 70)

				RaycastHit cosltHit;
				Debug.Log ("into dodge area");

				// check side obstacle.
				if(Physics.Raycast(transform.position, transform.right, out cosltHit, 35f)){
					// A hit within 35 on the right selects the rightward push. The push below is
					// skipped if anything lies within 9 on that side.
					dodgeLeftRight = true;
				}else{
					dodgeLeftRight = false;
				}


				if(dodgeLeftRight){ // Select dodge type.

					if(Physics.Raycast(transform.position, transform.right, out cosltHit, 9f)){ // safe level.
					}else{
						myRigid.AddForce (transform.TransformDirection (Vector3.right) * 60 * myRigid.mass * acceleration);
						Debug.Log ("addRight");
					}
				}else{

					if(Physics.Raycast(transform.position, -transform.right, out cosltHit, 9f)){ // safe level.
					}else{
						myRigid.AddForce (transform.TransformDirection (-Vector3.right) * 60 * myRigid.mass * acceleration);
						Debug.Log ("addLeft");
					}
				}
			}
		}

		// separate territory !!!
		// Attack for player ++
		if (btlUImanage.raceStart) {
			if(playerGo != null && !config.moveStop){ // player detected.

				if(cpuEnabledAtk){ // cpu attack.

					targetVector = playerGo.transform.position;
					targetRange = Vector3.Distance (transform.position, targetVector);
					if (targetRange <= lockonRange && !myRigid.isKinematic) {
						Vector3 forward = transform.TransformDirection (Vector3.forward);
						posNearPlus = targetVector - transform.position;
						atkTargetAngle = Vector3.Angle (forward, posNearPlus);
						Vector3 cross = Vector3.Cross (forward, posNearPlus);
						if (cross.y < 0)
							atkTargetAngle = -atkTargetAngle;
						// Lock-on time accumulates only while the target is within ±60°. Leaving
						// that cone resets it.
						if (atkTargetAngle <= 60 && atkTargetAngle >= -60) {
							lockonCalcTimer += Time.deltaTime;
						} else {
							lockonCalcTimer = 0;
							lockoned = false;
						}
						if (lockonCalcTimer >= lockTime) {
							lockoned = true;
						}
						if (atkTargetAngle <= 10 && atkTargetAngle >= -10 && lockoned && health > 0) {
							// Both arms fire only above 40% energy. The assist weapon fires
							// whenever the CPU is locked and within ±10°.
							if (currentEnergy > maxEnergy * 0.4f) {
								usingLeft = true;
								usingRight = true;
							} else {
								usingLeft = false;
								usingRight = false;
							}
							usingAssist = true;
						} else {
							usingLeft = false;
							usingRight = false;
							usingAssist = false;
						}
						
					} else {
						usingLeft = false;
						usingRight = false;
						usingAssist = false;
					}
				}
			}
		}

		// ++ separate territory !!!

		if(transform.position.y <= -6f){ // Stage wall ... death.
			// Setting health to zero here hands off to the break and respawn handling in Update.
			health = 0;
		}


		// arena killer.
		if(varMan.playMode == 1 || varMan.playMode == 3){
			if(varMan.selectMapCode == "6"){
				if(transform.position.y <= -1f){
					// VelocityChange ignores mass, so multiplying by mass makes heavier bodies
					// rise faster each step.
					myRigid.AddForce(Vector3.up * 12 * myRigid.mass, ForceMode.VelocityChange);
				}
			}
		}


		if(jumpSw){
			jumpTimer += Time.deltaTime;
			// Applied every physics step for about 0.065 s after touching a jump trigger.
			myRigid.AddForce(Vector3.up * 31f * myRigid.mass, ForceMode.VelocityChange);

			if(jumpTimer > 0.065f){
				jumpTimer = 0;
				jumpSw = false;
			}
		}

	}


	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "wall"){ // 壁との当たり判定
			if(!myRigid.isKinematic){
				// Bounces back from walls at 90% of the incoming speed.
				myRigid.velocity = (myRigid.velocity * -0.9f);
			}
		}else if(col.gameObject.layer == 10 || col.gameObject.layer == 11 || col.gameObject.layer == 25){ // バレットまたはグレネードとの当たり判定
			// Damage is applied in the next Update, not here.
			atkDamGo = col.gameObject;
			atkDamSw = true;
			Debug.Log("CPU BULLET COLLISION ENTER");
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.name == "jump"){ // ジャンプ台に乗ったらtrue
			jumpSw = true;
		}

		// velocitrap ..
		if(col.gameObject.name == "velocitrap"){
			atkDamGo = col.gameObject;
			atkDamSw = true;
		}else if(col.gameObject.name == "sanctuary"){
			atkDamGo = col.gameObject;
			atkDamSw = true;
		}
	}

	void OnTriggerExit(Collider col){
		// velocitrap ..
		if(col.gameObject.name == "velocitrap"){
			atkDamSw = false;
		}else if(col.gameObject.name == "sanctuary"){
			atkDamSw = false;
		}
	}

	void stearingAssist () {

		if (astTmpObj != trSc.currentTouchTrigger) {						// トリガー比較
			astTmpObj = trSc.currentTouchTrigger;							// トリガーデータ更新

			// Trigger names must parse as numbers. push becomes the index of the next trigger to
			// steer toward.
			int push = Mathf.RoundToInt(float.Parse(astTmpObj.name));			// トリガー名を数値化

			// field code 11 assistance set. --
			if(varMan.selectMapCode == "11"){
				if(btlUImanage.nowLap == 1 || btlUImanage.nowLap == 3){
					if(myRankSc.nowLap == 1 || myRankSc.nowLap == 3){
						// On map 11 the triggers wrap between 1 and 84. Direction depends on the
						// parity of both the race lap and this CPU's lap.
						if(push == 84){ push = 1; }else{ push += 1; }
					}else{
						if(push == 1){ push = 84; }else{ push -= 1;}
					}
				}else{ // now lap is 2 or 4
					if(myRankSc.nowLap == 1 || myRankSc.nowLap == 3){
						if(push == 1){ push = 84; }else{ push -= 1;}
					}else{
						if(push == 84){ push = 1; }else{ push += 1;}
					}
				}

				// When this CPU's lap changes, except to lap 4, it reverses velocity and faces
				// 180° on lap 2 or 0° otherwise.
				if(tmpLap != myRankSc.nowLap && myRankSc.nowLap != 4){
					tmpLap = myRankSc.nowLap;
					myRigid.velocity = -myRigid.velocity;
					if(tmpLap == 2){
						gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
					}else{
						gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
					}
				}

			}else{
				push += 1;
			}
			// field code 11 assistance end --


			string ts; if(push < 10){ ts = "0" + push.ToString(); }else{ ts = push.ToString(); }
			// Names are padded to two digits, so 7 is looked up as "07". If the name is missing,
			// steering wraps to "01".
			if(astTmpObj.transform.parent.gameObject.transform.FindChild(ts) != null){
				astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild(ts).gameObject.transform.position;
			}else{
				astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild("01").gameObject.transform.position;
			}

			// add ramdom ++ //

			float aipow = 10 - (float)cpuLevel * 0.5f;
			float randX = Random.Range(-aipow, aipow);
			float randZ = Random.Range(-aipow, aipow);
			astTargetPos = new Vector3 (astTargetPos.x + randX, 0, astTargetPos.z + randZ);

			// add ramdom end -- //

		}
		

		Vector3 forward = transform.TransformDirection (Vector3.forward);				// オブジェクトの前方向ベクトル取得
		Vector3 astPosNearPlus = astTargetPos - transform.position;						// 目標と現在地間の差ベクトルの算出
		targetAngle = Vector3.Angle (forward, astPosNearPlus);							// オブジェクトの前方向ベクトルに対する目標の角度を算出
		Vector3 cross = Vector3.Cross (forward, astPosNearPlus);						// 上記との外積を求める
		if (cross.y < 0) {targetAngle = -targetAngle;}									// 上記の外積からオブジェクトを見て、目標が右か左かを算出(左の場合負の値になるので、targetAngleを反転)


		float clipAstAngle = targetAngle;
		if(clipAstAngle > 30){ clipAstAngle = 30; }
		else if(clipAstAngle < -30){ clipAstAngle = -30; }
		// The clipped angle maps ±30° onto the animator range of -1 to 1.
		float calcAstAngle = clipAstAngle / 30;
		myAnim.SetFloat ("anBleX", calcAstAngle); // leaned booster and fat-tank on the moved right or left.

		//ブレーキペダルの様な機能「減速」ここから
		if (!myRigid.isKinematic) {

			if (jkrSw) {
				myRigid.AddTorque (Vector3.up * targetAngle * 0.7f * cornering * myRigid.mass * 1.1f); // haste up 10%.
			} else {
				myRigid.AddTorque (Vector3.up * targetAngle * 0.7f * cornering * myRigid.mass);
			}

			if (targetAngle >= 30 || targetAngle <= -30) {
				if (myRigid.velocity.magnitude > 70) {
					// At 30° the factor is (10 - 900/1800) * 0.1 = 0.95, and at 60° it is 0.8.
					// Past about 134° it would go negative, so it is clamped at 0.
					float cd = (10 - Mathf.Abs (targetAngle) * Mathf.Abs (targetAngle) / 1800) * 0.1f;
					if (cd < 0) { cd = 0; } // slow down, never reverse.

					if (varMan.selectMapCode == "12") {
						cd = cd * 0.88f; // 12%
					}

					// Applied on every physics step while turning sharply above speed 70.
					myRigid.velocity *= cd;
				}
			}


			//ドリフトぽくハンドルを切った時横滑りする機能
			myRigid.angularVelocity *= 0.9f;	// 角速度を取得
			Vector3 rigVec = myRigid.velocity;
			if (varMan.selectMapCode == "12") {
				// Removes 20% of sideways velocity per step on map 12, and 16% elsewhere.
				myRigid.velocity = rigVec - transform.right * Vector3.Dot (rigVec, transform.right) * 0.2f;
			} else {
				myRigid.velocity = rigVec - transform.right * Vector3.Dot (rigVec, transform.right) * 0.16f;
			}
			//横滑りするぽくハンドルを切った時横滑りする機能ここまで
		}

	}

	void atkDam (GameObject colGo) { // 受けるダメージ値
		// Layer 25 objects are handled as bullets even without the tag.
		if(colGo.tag == "bullet" || colGo.layer == 25){

			bullet bul = colGo.GetComponent<bullet>();
			if(bul == null){
				// missile type find parent.
				bul = colGo.transform.parent.gameObject.GetComponent<bullet>();
			}

			// hit trap check.
			if(bul.targetID == 123456){
				if(bul.trapType == 2){
					myRigid.velocity *= 1.5f;
					// destroy obj.
					Destroy(colGo);
					return;
				}else if(colGo.name == "velocitrap"){
					// velocitrap ..
					if(!myRigid.isKinematic){
						myRigid.angularVelocity *= 0.2f;
					}
					return;
				}
			}

			// The CPU's own bullets deal no damage.
			if(bul.bulletOwnerName == gameObject.name){ // 自弾避け
				bdamTemp = 0;
			}else{

				bdamTemp = bul.pow; // set bullet's pow value to bdamTemp value.
				csPow = bdamTemp; // set bullet's pow value to csPow value.
				csName = bul.bulletOwnerName;

				if(bul.trapType == 1){
					myRigid.velocity *= 0.4f;
					// destroy obj.
					Destroy(colGo);
				}else if(bul.trapType == 2){
					myRigid.velocity *= 0.2f;
					// destroy obj.
					Destroy(colGo);
				}else if(bul.trapType == 3){
					myRigid.velocity *= 0.3f;
				}else if(bul.trapType == 4){
					// The boost-error effect triggers only if current speed is at least the trap's
					// pow.
					if(myRigid.velocity.magnitude >= bul.pow){
						enabledBstError = true;
						myRigid.velocity *= 0.2f;
						// btlUIManagerに通知
						btlUImanage.hitMeSw = true;
					}
					// destroy obj.
					Destroy(colGo);
				}

				if(bul.missileType == 3){
					specialEffectReset = true;
					enabledBstError = true;
				}else if(bul.missileType == 5){
					btlUImanage.alwaysLockonFlag = true;
					btlUImanage.alwaysLockonTarget = gameObject;
				}else if(bul.missileType == 7){ // x2 damege.
					specialEffectReset = true;
					damegeX2flag = true;
				}else if(bul.missileType == 8){ // endless damege.
					endlessDamageFlag = true;
				}


				if(bul.bulletOwner != null){
					btlUImanage.hitEnSw = true;
				}
			}

		}else if(colGo.tag == "bomb"){

			grenade gre = colGo.GetComponent<grenade> ();
			bdamTemp = gre.pow;
			// A negative grenade pow is treated as zero damage.
			if(bdamTemp < 0){
				bdamTemp = 0;
			}
			
			if(gre.bulletOwner != null){
				btlUImanage.hitEnSw = true;
			}
		}
	}

	void noRaceControl(){ // no race ai controller.

		// random move processing.
		if(randomMoveState == 0){
			// A randomMoveTmp of 0 means no wait has been drawn yet. Each wait lasts 2 to 9 s.
			if(randomMoveTmp == 0){
				randomMoveTmp = Random.Range(2f, 9f);
			}
			randomMoveTimer += Time.deltaTime;
			if(randomMoveTimer > randomMoveTmp){
				randomMoveTimer = 0;
				randomMoveState = 1;
				randomMoveTmp = 0;
			}
		}else if(randomMoveState == 1){
			randomMoveState = 0;
			// target change.
			int randomAns = Random.Range(1, 14);
			if(randomAns < 10){
				movePosObj = GameObject.Find("0" + randomAns).gameObject;
			}else{
				movePosObj = GameObject.Find(randomAns.ToString()).gameObject;
			}
		}
		
		Vector3 forward = transform.TransformDirection (Vector3.forward);				// オブジェクトの前方向ベクトル取得
		Vector3 astPosNearPlus = movePosObj.transform.position - transform.position;	// 目標と現在地間の差ベクトルの算出
		targetAngle = Vector3.Angle (forward, astPosNearPlus);							// オブジェクトの前方向ベクトルに対する目標の角度を算出
		Vector3 cross = Vector3.Cross (forward, astPosNearPlus);						// 上記との外積を求める
		if (cross.y < 0) {targetAngle = -targetAngle;}									// 上記の外積からオブジェクトを見て、目標が右か左かを算出(左の場合負の値になるので、targetAngleを反転)
		
		
		float clipAstAngle = targetAngle;
		if(clipAstAngle > 30){ clipAstAngle = 30; }
		else if(clipAstAngle < -30){ clipAstAngle = -30; }
		float calcAstAngle = clipAstAngle / 30;
		myAnim.SetFloat ("anBleX", calcAstAngle); // leaned booster and fat-tank on the moved right or left.
		
		//ブレーキペダルの様な機能「減速」ここから
		if (!myRigid.isKinematic) {
			myRigid.AddTorque (Vector3.up * targetAngle * 0.7f * cornering * myRigid.mass);
		}
	}

	int checkObstacle(){

		bool forwardObst = false;

		// First check forward obst.
		RaycastHit forsHit;
		if(Physics.Raycast(transform.position, transform.forward, out forsHit, 100f)){
			if(forsHit.collider.tag == "wall"){
				forwardObst = true;
			}
		}

		// With a wall ahead, the default answer is 1 (turn left).
		int retn = 1;
		
		if(forwardObst){
			
			
			if(dodgeKeepTimer == 0){
				if(dodgeKeepSw){
					
					// Gives 1 or 2. It applies only to this call. Every other call with a wall
					// ahead returns 1, and a new roll is possible only after another 10 s.
					retn = Random.Range(1, 3); // random number set.
					
					dodgeKeepSw = false;
				}
			}else if(dodgeKeepTimer > 10f){ // dodge keep timer for cpu.
				
				
				dodgeKeepSw = true;
				dodgeKeepTimer = 0;
			}
			if(!dodgeKeepSw){ dodgeKeepTimer += Time.deltaTime; }
			
			return retn;
		}
		
		return 0;
	}

	void forrowPlayer(){

		// forrow player.
		if(GameObject.FindGameObjectWithTag("myPlayer") != null){
			movePosObj = GameObject.FindGameObjectWithTag("myPlayer");
			
			Vector3 forward = transform.TransformDirection (Vector3.forward);				// オブジェクトの前方向ベクトル取得
			Vector3 astPosNearPlus = movePosObj.transform.position - transform.position;	// 目標と現在地間の差ベクトルの算出
			targetAngle = Vector3.Angle (forward, astPosNearPlus);							// オブジェクトの前方向ベクトルに対する目標の角度を算出
			Vector3 cross = Vector3.Cross (forward, astPosNearPlus);						// 上記との外積を求める
			if (cross.y < 0) {targetAngle = -targetAngle;}									// 上記の外積からオブジェクトを見て、目標が右か左かを算出(左の場合負の値になるので、targetAngleを反転)
			
			
			float clipAstAngle = targetAngle;
			if(clipAstAngle > 30){ clipAstAngle = 30; }
			else if(clipAstAngle < -30){ clipAstAngle = -30; }
			float calcAstAngle = clipAstAngle / 30;
			myAnim.SetFloat ("anBleX", calcAstAngle); // leaned booster and fat-tank on the moved right or left.
			
			//ブレーキペダルの様な機能「減速」ここから
			if (!myRigid.isKinematic) {
				myRigid.AddTorque (Vector3.up * targetAngle * 0.7f * cornering * myRigid.mass);
			}
		}

	}

}
