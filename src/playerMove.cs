/*
 * Drives the locally owned player vehicle in a networked race, turning input into Rigidbody forces
 * and applying damage and timed status effects. Start destroys this component on copies whose
 * PhotonView is not the local one. Update reads keyboard, joystick-UI or tilt input into steering,
 * boost and brake flags, and applies pending damage and effect timers. FixedUpdate turns those
 * flags into torque, thrust, braking and grip. Collision and trigger callbacks only set flags and
 * store the other object for Update and FixedUpdate to handle on later frames. atkDam turns a
 * stored hit into bdamTemp, which the next Update subtracts from playerStatus health. Much state
 * is shared through static fields of btlUImanage, config and varMan.
 */
using UnityEngine;

public class playerMove : Photon.MonoBehaviour
{
	private Rigidbody myRigid;
	public GameObject inner;
	private playerStatus plySts;
	private PhotonView myPV;
	/// <summary>
	/// Static, so it is shared by every instance of this class. Start sets it and Update sets it
	/// again from the PhotonView owner whenever it is null.
	/// </summary>
	private static PhotonPlayer myPhotonPlayer;
	private bool rightStrSw;
	public  float rightStr;
	private bool leftStrSw;
	public float leftStr;
	/// <summary>
	/// Signed steering value, overwritten each frame by axis input. FixedUpdate rolls the inner
	/// object by -15 degrees per unit of it.
	/// </summary>
	private float centerStr;
	public  bool  bstSw;
	private float bstPow;
	private float bstTimeCoe;
	private float bstCoe;
	/// <summary>
	/// Keyboard ramp clock: the arrow-key strengths step by 0.02 each time this passes 0.02
	/// seconds, so going from 0 to 1 takes about one second.
	/// </summary>
	private static float strTimer = 0;
	/// <summary>
	/// Boost force multiplier. It grows by bstTimeCoe each physics step while boosting until it
	/// passes 2, and is reset to 0 when coasting or braking without overdrive.
	/// </summary>
	private static float bstTimer;
	/// <summary>
	/// Boost charge clock compared against plySts.bstTime. Boost thrust starts only once it reaches
	/// that value, and the clock counts back down while boost is released.
	/// </summary>
	private static float bstTimeTimer;
	private bool bstTimeSw;
	private float bstUsg;
	private float accel;
	private float maxSpd;
	private float strCoe;
	private Vector3 currentVelocity;
	private Vector3 currentVelocityLocal;
	private GameObject innerObj;
	private Vector3 tempZangles;
	public  bool hitWall;
	/// <summary>
	/// Static pending damage. atkDam writes it, and the next Update applies it and sets it back to
	/// 0, so each value is applied once.
	/// </summary>
	public static float bdamTemp;
	private bool brakeSw;
	public bool hitCallSend;
	public  PhotonPlayer playerTemp;
	public bool atkDamSw;
	public  GameObject atkDamGo;
	private bool inverseRun;
	private float inverseRunTimer;
	private bool inverseRun2;
	private float inverseRunTimer2;
	private Quaternion toRot;
	private Camera mainCam;
	private float lowPassValue;
	/// <summary>
	/// This is 1/12, so each LowPassFilter call moves the smoothed value a twelfth of the way
	/// toward the current accelerometer reading.
	/// </summary>
	private float LowPassFilterFactor = 0.083333336f;
	private float onceTimer;
	private bool moveLimiter;
	private float moveLimitTimer;
	private bool enabledBstError;
	public static bool breakedCheck;
	private float wallBstOffTimer;
	private bool wallBstOffSw;
	private bool jumpSw;
	private float jumpTimer;
	/// <summary>
	/// Indices 1 to 5 are read by FixedUpdate as bonus values when the matching varMan.optionUsing
	/// slot is on.
	/// </summary>
	private float[] opVariable = new float[]{0f, 15f, 0.1f, 0.15f, 15f, 15f};
	private GameObject astTmpObj;
	private Vector3 astTargetPos;
	public AudioSource myStearSource;
	private float spdAdjusterBd;
	private float spdAdjusterLg;
	private float bstAdjusterLg;
	/// <summary>
	/// Caps the damage refund for body code "22" at three hits. Only Start resets it.
	/// </summary>
	private int dahliaCount;
	private float massAdjuster;
	private float stearAdjuster;
	public bool kagutsuchiSp;
	private float interceptTimer;
	private bool damegeX2flag;
	private float damegeX2Timer;
	private bool specialEffectReset;

	void Awake()
	{
	}

	//初期化
	void Start()
	{
		// Starts at 0 so the stat copy in Update waits more than 1.5 seconds.
		onceTimer = 0f;
		// Requires a child named "inner" that carries playerStatus. Start fails here if that child
		// is missing.
		innerObj = transform.FindChild("inner").gameObject;
		plySts = innerObj.GetComponent<playerStatus>();
		myRigid = GetComponent<Rigidbody>();
		moveLimitTimer = 0f;
		enabledBstError = false;
		breakedCheck = false;
		wallBstOffTimer = 0f;
		wallBstOffSw = false;
		jumpSw = false;
		jumpTimer = 0f;
		bstTimeSw = false;
		spdAdjusterBd = 0f;
		spdAdjusterLg = 0f;
		bstAdjusterLg = 0f;
		dahliaCount = 0;
		massAdjuster = 0f;
		stearAdjuster = 0f;
		kagutsuchiSp = false;
		interceptTimer = 0f;
		damegeX2flag = false;
		specialEffectReset = false;
		
		//自分のphotonviewとphotonplayerを取得
		myPV = PhotonView.Get(this);
		//viewIDが自分のものじゃないならこのスクリプトdestroy
		if(!myPV.isMine){
			// Remote copies lose this component before any setup, and the return also skips
			// starting the steering sound.
			Destroy(this);
			return;
		}
		
		toRot = Quaternion.identity;
		inverseRunTimer = 0f ;
		inverseRunTimer2 = 0f;
		myPhotonPlayer = myPV.owner;
		// The steering sound plays for the whole race. FixedUpdate only changes its volume.
		myStearSource.Play();	
	}

	//フレーム毎に呼ばれる
	void Update()
	{
		//自分のphotonplayerがnullならばそのスクリプトが付いてる自分のphotonviewから取得
		if(myPhotonPlayer==null){
			myPhotonPlayer = myPV.owner;
		}
		
		//カメラがnullならメインカメラを入れる
		if(mainCam==null){
			mainCam = Camera.main;
		}
		
		//--------------------------------button
		if(config.chgPlat==0){ //key board
			if(!config.keyLock && btlUImanage.raceStart){
				if(Input.GetKey(KeyCode.RightArrow)){ rightStrSw = true; }
				else{ rightStrSw = false; }
				if(Input.GetKey(KeyCode.LeftArrow)){ leftStrSw = true; }
				else{ leftStrSw = false; }
				if(Input.GetKey(KeyCode.UpArrow)){ bstSw = true; }
				else{ bstSw = false; }
				if(Input.GetKey(KeyCode.DownArrow)){ brakeSw = true; }
				else{ brakeSw = false; }
				if(Input.GetKey(KeyCode.Space) || btlUImanage.myGPbtnOR || btlUImanage.orBtn){
					if(btlUImanage.ORcount>=1f && !btlUImanage.ORSw && !btlUImanage.preORSw && !btlUImanage.ORinterceptor){
						btlUImanage.preORSw = true;
					}
				}			
			}
		}
		else if(config.chgPlat==1){	 //joy
			// Joystick mode only raises the overdrive request here. Its steering is read later
			// from btlUImanage.Xaxis and Yaxis.
			if(!config.keyLock && btlUImanage.raceStart && btlUImanage.orBtn && btlUImanage.ORcount>=1f && !btlUImanage.ORSw && !btlUImanage.preORSw && !btlUImanage.ORinterceptor){
				btlUImanage.preORSw = true;
			}
		}
		//--------------------------------
		
		if(btlUImanage.ORinterceptor){
			// The interceptor lasts ORlimit+2 seconds, and option slot 19 makes the clock run 1.3
			// times faster. For example, with ORlimit 3 it lasts 5 seconds, or about 3.85 seconds
			// with the option.
			if(varMan.optionUsing[19]==true){ interceptTimer += Time.deltaTime * 1.3f; }
			else{ interceptTimer += Time.deltaTime; }
			if(interceptTimer>plySts.ORlimit+2f){
				interceptTimer = 0f;
				btlUImanage.ORinterceptor = false;
			}
		}
		
		
		// Steering input is ignored until 2 seconds of runTime have passed after the start.
		if(btlUImanage.raceStart && btlUImanage.runTime>2f){
			//--------------------------------chgPlat
			if(config.chgPlat==0){ //key board
				if(!inverseRun2){
					strTimer += Time.deltaTime;
					if(strTimer >= 0.02f)
					{
						if(rightStrSw && rightStr < 1){ rightStr += 0.02f; }
						else if(rightStrSw==false && rightStr > 0){ rightStr -= 0.02f; }
						if(leftStrSw && leftStr < 1){ leftStr += 0.02f; }
						else if(leftStrSw==false && leftStr > 0){ leftStr -= 0.02f; }
						if(centerStr >= -1 && centerStr <= 1)
						{					
							if(rightStrSw){ centerStr += 0.02f; }
							if(leftStrSw){ centerStr -= 0.02f; }
						}
						strTimer = 0;
					}					
					// The Horizontal axis then overwrites centerStr and one side's strength, so
					// FixedUpdate uses the axis values rather than the ramped ones. Only one side
					// switch is on at a time, and an axis of exactly 0 counts as left with leftStr
					// 0, which gives no torque.
					float tempVall = Input.GetAxis("Horizontal");
					centerStr = tempVall;
					btlUImanage.Xaxis = tempVall;
					if(tempVall>0f){
						rightStrSw = true;
						leftStrSw = false;
						rightStr = tempVall;
					}
					else{
						rightStrSw = false;
						leftStrSw = true;
						leftStr = -tempVall;
					}
					float tempVall2 = Input.GetAxis("Vertical");
					btlUImanage.Yaxis = tempVall2;
					// The Vertical axis gives boost above 0.5 and brake below -0.5. Between those
					// values both are off.
					if(tempVall2>0.5f){
						bstSw = true;
					}
					else{ bstSw = false; }
					if(tempVall2<-0.5f){
						brakeSw = true;
					}
					else{ brakeSw = false; }					
				}
			}
			else if(config.chgPlat==1){ //joy
				if(!inverseRun2){
					float tempVall3 = btlUImanage.Xaxis;
					centerStr = tempVall3;
					if(tempVall3>0f){
						rightStrSw = true;
						leftStrSw = false;
						rightStr = tempVall3;
					}
					else{
						rightStrSw = false;
						leftStrSw = true;
						leftStr = -tempVall3;
					}
					float tempVall4 = btlUImanage.Yaxis;
					if(tempVall4<-0.5f){
						brakeSw = true;
					}
					else{ brakeSw = false; }
					// In joystick mode the boost button has no effect while the brake is held.
					if(btlUImanage.bstBtn && brakeSw==false){
						bstSw = true;
					}else{ bstSw = false; }				
				}
			}
			else if(config.chgPlat==2){ //tatl
				if(!inverseRun2){
					// Tilt steering is the smoothed accelerometer x doubled. For example, a steady
					// tilt of 0.3 settles at a steer value of 0.6.
					btlUImanage.Xaxis = LowPassFilter()*2f;
					float tempVall5 = btlUImanage.Xaxis;
					centerStr = tempVall5;
					if(tempVall5>0f){
						rightStrSw = true;
						leftStrSw = false;
						rightStr = tempVall5;
					}
					else{
						rightStrSw = false;
						leftStrSw = true;
						leftStr = -tempVall5;
					}
					float tempVall6 = btlUImanage.Yaxis;
					if(tempVall6>0.8f || btlUImanage.bstBtn){
						bstSw = true;
					}else{ bstSw = false; }
					if(tempVall6<-0.5f){
						brakeSw = true;
					}
					else{ brakeSw = false; }
					// Rolls the camera -45 degrees per unit of steer, so 0.6 gives -27 degrees on
					// z.
					Vector3 tempVec = mainCam.transform.localEulerAngles;
					tempVec.z = tempVall5 * -45f;
					mainCam.transform.localEulerAngles = tempVec;
				}
			}		
			//--------------------------------
		}//raceStart


		if(btlUImanage.raceStart){
			// This is the runTime that the 2-second input gate above reads.
			btlUImanage.runTime += Time.deltaTime;
		}//raceStart
		
		
		//--------------------------------
		
//-----------------------------------------------bdamTemp
		if(bdamTemp>0){
			// A second subtraction doubles the damage while damegeX2flag is set. The refunds below
			// add back the same doubled amount.
			plySts.health -= bdamTemp;
			if(damegeX2flag){ plySts.health -= bdamTemp; }
			if(varMan.prtsBody.Substring(0, 2)=="06"){
				if(btlUImanage.myBreakReason!=10){ //nowater
					// Random.Range on ints excludes 100, so values 89 to 99 give an 11% chance of
					// a full refund, except when the break reason is 10.
					int randTemp = Random.Range(0,100);
					if(randTemp>88){
						plySts.health += bdamTemp;
						if(damegeX2flag){ plySts.health += bdamTemp; }
					}
				}
			}
			else if(varMan.prtsBody.Substring(0, 2)=="12"){
				// Each hit raises the cruise speed cap by 5. This bonus is cleared again while the
				// Rigidbody is kinematic.
				spdAdjusterBd += 5f;
			}
			else if(varMan.prtsBody.Substring(0, 2)=="22"){
				// Refunds the whole hit for the first three hits, except when the break reason is
				// 10.
				if(btlUImanage.myBreakReason!=10 && dahliaCount<3){ //nowater
					dahliaCount++;
					plySts.health += bdamTemp;
					if(damegeX2flag){ plySts.health += bdamTemp; }
				}
			}
			
			//--------------------------------------legs trap prt
			if(varMan.prtsLeg.Substring(0, 2)=="11"){
				// Turns damage into boost at 1/200, capped at maxBoost. For example, 1000 damage
				// adds 5 boost.
				plySts.boost += bdamTemp/200f;
				if(plySts.boost>plySts.maxBoost){
					plySts.boost = plySts.maxBoost;
				}
			}
			else if(varMan.prtsLeg.Substring(0, 2)=="12"){
				myRigid.AddForce(transform.TransformDirection(Vector3.forward) * 5f, ForceMode.Impulse);
			}					
			else if(varMan.prtsLeg.Substring(0, 2)=="23"){
				if(btlUImanage.myBreakReason!=10){
					// Values 81 to 99 give a 19% chance of a full refund.
					int randTemp = Random.Range(0,100);
					if(randTemp>80){
						plySts.health += bdamTemp;
						if(damegeX2flag){ plySts.health += bdamTemp; }
					}
				}
			}
			//--------------------------------------			
			
			//--------------------------------------back trap prt
			if(varMan.prtsBack.Substring(0, 2)=="11"){
				// Refunds 20% of the damage while boosting or in overdrive.
				if(bstSw || btlUImanage.ORSw){
					plySts.health += bdamTemp*0.2f;
					if(damegeX2flag){ plySts.health += bdamTemp*0.2f; }
				}
			}
			//--------------------------------------			
			
			if(!myRigid.isKinematic){
				// Takes speed off in proportion to damage, keeping the direction. For example,
				// 1000 damage at speed 40 takes off 18, leaving 22. The clamp keeps the result
				// between 0 and the current speed.
				myRigid.velocity = myRigid.velocity.normalized * Mathf.Clamp(myRigid.velocity.magnitude - bdamTemp * 0.018f, 0f, myRigid.velocity.magnitude);
			}
			bdamTemp = 0;
			// On map "6", the first time health drops below 2 the last attacker gets the sendBreak
			// RPC. breakedCheck stops it from repeating, and Start resets it.
			if(plySts.health < 2 && varMan.selectMapCode=="6" && !breakedCheck){
				if(playerTemp!=null){
					myPV.RPC("sendBreak", playerTemp);
				}
				breakedCheck = true;
			}
		}//bdamTemp
//---------------------------------------------------------bdamTemp
		
		if(myRigid.isKinematic && varMan.prtsBody.Substring(0, 2)=="12"){
			spdAdjusterBd = 0f;
		}
		
		//--------------------------------------legs prt
		if(varMan.prtsLeg.Substring(0, 2)=="14"){
			// Adds 15 to the cruise cap while the boost gauge is at least 99% full.
			if(plySts.boost >= plySts.maxBoost*0.99f){
				spdAdjusterLg = 15f;
			}else{ spdAdjusterLg = 0f; }
		}
		else if(varMan.prtsLeg.Substring(0, 2)=="15"){
			// Adds 15 to the boost cap while nowRank is 2 or higher.
			if(btlUImanage.nowRank>=2){
				bstAdjusterLg = 15f;
			}else{ bstAdjusterLg = 0f; }
		}
		//--------------------------------------
		
		//--------------------------------------back prt
		if(varMan.prtsBack.Substring(0, 2)=="09"){
			massAdjuster = 0.5f;
		}
		else if(varMan.prtsBack.Substring(0, 2)=="08"){
			if(bstSw){ massAdjuster = 0.5f; }
			else{ massAdjuster = 0f; }
		}
		else if(varMan.prtsBack.Substring(0, 2)=="10"){
			if(bstSw){ massAdjuster = 0.5f; stearAdjuster = 0.1f; }
			else{ massAdjuster = 0f; stearAdjuster = 0f; }
		}
		//--------------------------------------
		
		//-----------------------------------------------atkDamSw
		if(atkDamSw){
			// Body codes "11" and "23" ignore hits during overdrive. In both cases the flag is
			// cleared, so each stored hit is handled once.
			bool atkDamReadySw = true;
			//--------------------------------------body prt
			if(varMan.prtsBody.Substring(0, 2)=="11"){
				if(btlUImanage.ORSw){ atkDamReadySw = false; } //stop atkDam
			}
			else if(varMan.prtsBody.Substring(0, 2)=="23"){
				if(btlUImanage.ORSw){ atkDamReadySw = false; } //stop atkDam
			}
			//--------------------------------------
			
			if(atkDamReadySw){ atkDam(atkDamGo); }
			atkDamSw = false;
		}
		//-----------------------------------------------atkDamSw
		
		
		
		//-----------------------------------------------send hit event
		if(hitCallSend && !PhotonNetwork.offlineMode){
			if(playerTemp!=null){
				myPV.RPC("hitMessage", playerTemp);
			}
			hitCallSend = false;
		} else if(hitCallSend && PhotonNetwork.offlineMode){
			hitCallSend = false;
		}
		//-----------------------------------------------
		

		
		//-----------------------------------------------moveLimiter
		if(moveLimiter){
			// The limiter raises both speed caps by 200 for 10 seconds.
			moveLimitTimer += Time.deltaTime;
			if(moveLimitTimer>10f){
				moveLimitTimer = 0f;
				moveLimiter = false;
			}
		}
		//-----------------------------------------------
		

		//-----------------------------------------------gbreak
		if(specialEffectReset){
			// A fresh effect hit restarts the error and double-damage clocks, so the effect runs
			// its full length again.
			specialEffectReset = false;
			btlUImanage.errorTimer = 0f;
			damegeX2Timer = 0f;
		}
		if(enabledBstError){
			// Boost stays locked for ORlimit+2 seconds, and option slot 19 makes that 1.3 times
			// shorter.
			config.bstLock = true;
			
			if(varMan.optionUsing[19]==true){ btlUImanage.errorTimer += Time.deltaTime * 1.3f; }
			else{ btlUImanage.errorTimer += Time.deltaTime; }

			if(btlUImanage.errorTimer>=plySts.ORlimit+2f){
				btlUImanage.errorTimer = 0f;
				config.bstLock = false;
				enabledBstError = false;
			}
		}
		//-----------------------------------------------
		
		//-----------------------------------------------sHealth x2
		if(damegeX2flag){
			// Double damage lasts as long as the boost lock, using the same ORlimit+2 rule.
			if(varMan.optionUsing[19]==true){ damegeX2Timer += Time.deltaTime * 1.3f; }
			else{ damegeX2Timer += Time.deltaTime; }

			if(damegeX2Timer>=plySts.ORlimit+2f){
				damegeX2Timer = 0f;
				damegeX2flag = false;
			}
		}
		//-----------------------------------------------

		
		if(btlUImanage.endlessDamageFlag){
			// Drains 170 health per second and records break reason 11, stopping once health
			// reaches 0. For example, 1700 health lasts 10 seconds.
			plySts.health -= Time.deltaTime * 170f;
			btlUImanage.myBreakReason = 11;
			if(plySts.health<=0f){ btlUImanage.endlessDamageFlag = false; }
		}

		
		//-----------------------------------------------
		if(onceTimer>1.5f && onceTimer< 50f && plySts.loadComplete){
			bstTimeCoe = plySts.bstTimeCoe;
			bstCoe = plySts.bstCoe;
			accel = plySts.accel;
			if(config.debugMode02){ //Debug
				maxSpd = 60f;
			}else{ maxSpd = plySts.maxSpd; }
			strCoe = plySts.strCoe;
			bstUsg = plySts.bstUsg;
			bstPow = plySts.bstPow;
			plySts.loadComplete = false;
			onceTimer = 100f;
		}else{
			onceTimer += Time.deltaTime;
		}
		//-----------------------------------------------
		
		
		//-----------------------------wallBstOffSw
		if(hitWall){
			// A wall hit disables boost. The clock is not restarted by later hits, so the window
			// ends 1.5 seconds after it opened and reopens if hitWall is set again.
			wallBstOffSw = true;
		}
		if(wallBstOffSw){
			wallBstOffTimer += Time.deltaTime;
			if(wallBstOffTimer>1.5f){
				wallBstOffSw = false;
				wallBstOffTimer = 0f;
			}
		}
		//-----------------------------
	}//Update



	/// <summary>
	/// The input-driven forces run only during the race and while neither keyLock nor moveStop is
	/// set. Upright correction, ground pull, the spin cap, wall damage, the fall check and the jump
	/// run on every step.
	/// </summary>
	void FixedUpdate()
	{
		if(btlUImanage.raceStart && !config.keyLock && !config.moveStop){
			// The steering sound volume is half the yaw rate, capped at 1. For example, 1.2 rad/s
			// gives 0.6.
			var speed = Mathf.Abs(myRigid.angularVelocity.y)*0.5f;
			if(speed>1f){ speed=1f; }
			myStearSource.volume = speed;
			
			
			//--------------------------------op variable
			float tempVall01 = 0f;
			if(varMan.optionUsing[2]==true){ tempVall01 = opVariable[2]; } //Grip Care
			//--------
			float tempVall02 = 0f;
			float tempVall03 = 0f;
			if(varMan.optionUsing[16]==true){ tempVall02 = 0.2f; tempVall03 = -20f; }
			//--------
			float tempVall04 = 0f;
			// Leg code "20" adds 0.5 steering only while boost is actually allowed, using the same
			// conditions as the boost block below.
			if(varMan.prtsLeg.Substring(0, 2)=="20"){
				if((bstSw && plySts.boost>0)||btlUImanage.ORSw){
					if(!config.bstLock && !brakeSw && !inverseRun && !wallBstOffSw){
						tempVall04 = 0.5f;
					}
				}
			}
			//--------------------------------op variable
			
			
			//--------------------------------stearingAssist
			if(varMan.selectMapCode!="6" && varMan.selectMapCode!="10"){
				// Maps "6" and "10" skip the assist and only apply the weight-based angular factor
				// when not overweight. That factor is 1.02 minus weight/20000, so weight 400 gives
				// exactly 1.
				stearingAssist();
			}else{
				if(varMan.overWeightValue<=0) {
					myRigid.angularVelocity *= 1.02f - plySts.allWeight * 0.00005f;
				}
			}
			//--------------------------------


			//---------------------------right/left
			float strTemp;
			// The steering coefficient is 1.4 times strCoe below speed 25 or in overdrive,
			// otherwise 1 times, plus the bonuses. For example, rightStr 1 and strCoe 1 at low
			// speed gives a torque of 4.9 times the mass.
			if(rightStrSw){
				if(btlUImanage.ORSw || myRigid.velocity.magnitude<25f){
					strTemp = rightStr * (strCoe*1.4f + tempVall01 + tempVall02 + tempVall04 + stearAdjuster);
				}else{
					strTemp = rightStr * (strCoe*1f + tempVall01 + tempVall02 + tempVall04 + stearAdjuster);
				}
				if(config.chgPlat==1){
					myRigid.AddTorque(Vector3.up * strTemp * 3.5f * myRigid.mass );
				}
				else{
					myRigid.AddTorque(Vector3.up * strTemp * 3.5f * myRigid.mass );
				}
				// Turning also adds forward speed in proportion to current speed and (accel-0.5).
				// For example, speed 30, strTemp 1 and accel 1.5 add 0.15 per step, while an accel
				// below 0.5 slows the car.
				myRigid.velocity += transform.forward * myRigid.velocity.magnitude * strTemp * (accel-0.5f) * 0.005f;
			}
			if(leftStrSw){
				if(btlUImanage.ORSw || myRigid.velocity.magnitude<25f){
					strTemp = leftStr * (strCoe*1.4f + tempVall01 + tempVall02 + tempVall04 + stearAdjuster);
				}else{
					strTemp = leftStr * (strCoe*1f + tempVall01 + tempVall02 + tempVall04 + stearAdjuster);
				}
				if(config.chgPlat==1){
					myRigid.AddTorque(Vector3.down * strTemp * 3.5f * myRigid.mass );
				}
				else{
					myRigid.AddTorque(Vector3.down * strTemp * 3.5f * myRigid.mass );
				}
				myRigid.velocity += transform.forward * myRigid.velocity.magnitude * strTemp * (accel-0.5f) * 0.005f;
			}
			//---------------------------
			
			//-----------------------------
			float weightTemp = plySts.allWeight * 0.001f;
			// Mass is (weight/1000) squared plus 0.3 plus massAdjuster, so weight 500 gives 0.55.
			// Because the forces are multiplied by mass, acceleration barely depends on it and the
			// mass mainly affects collisions.
			myRigid.mass = (weightTemp * weightTemp) + 0.3f + massAdjuster;
			//-----------------------------

			if(((bstSw&&plySts.boost>0)||btlUImanage.ORSw) && !config.bstLock && !brakeSw && !inverseRun && !wallBstOffSw){
				// Charge phase: after 0.2 seconds of charging, the boost gauge drains every step
				// until bstTime is reached and the thrust begins.
				if(bstTimeTimer >= plySts.bstTime){
					bstTimeSw = true;
				}else{
					bstTimeTimer += Time.deltaTime;
					if(bstTimeTimer>0.2f){
						float spdDebuffTemp = 0f;
						float spdDebuffTemp2 = 0f;
						if(varMan.prtsBody.Substring(0, 2)=="08"){ //AqVolt
							if(btlUImanage.nowRank>=1){
								spdDebuffTemp = 0.2f;
							}
						}
						else if(varMan.prtsBody.Substring(0, 2)=="10"){ //VallaSeth
							if(btlUImanage.sMaxHealth/2f >= btlUImanage.sHealth){
								spdDebuffTemp = 0.2f;
							}
						}
						if(varMan.prtsBack.Substring(0, 2)=="12"){ //Angel-hair
							if(btlUImanage.sMaxHealth*0.15f >= btlUImanage.sHealth){
								spdDebuffTemp2 = bstUsg*0.5f;
							}
						}
						else if(varMan.prtsBack.Substring(0, 2)=="16"){ //KAGUTUSUCHI-SP
							if(kagutsuchiSp){ spdDebuffTemp2 = bstUsg*0.3f; }
						}
						if(!config.bstInfinity){ 
							// Drain per step is bstUsg minus the part reductions. For example,
							// with bstUsg 1, body "08" at rank 2 and back "12" at low health, the
							// drain is 1 - 0.2 - 0.5 = 0.3.
							plySts.boost -= bstUsg - spdDebuffTemp - spdDebuffTemp2;
						}
						if(varMan.prtsBack.Substring(0, 2)=="06"){ //Ｋキャパシタ
							if(plySts.boost<2){
								// Back code "06" refunds the drain when the gauge is below 2 and
								// charges health 100 times that amount instead. For example, a
								// drain of 0.3 costs 30 health.
								plySts.boost += bstUsg - spdDebuffTemp - spdDebuffTemp2;
								plySts.health -= (bstUsg - spdDebuffTemp - spdDebuffTemp2)*100f;
							}
						}
					}
				}
			}else{
				bstTimeSw = false;
				if(bstTimeTimer>0f){ bstTimeTimer -= Time.deltaTime; }
			}
			


			// Thrust needs the same conditions as the charge phase plus a finished charge
			// (bstTimeSw).
			if(((bstSw&&plySts.boost>0)||btlUImanage.ORSw) && !config.bstLock && !brakeSw && !inverseRun && !wallBstOffSw && bstTimeSw){
				aroundEffectManage.bstFlash = true;
				//--------------------------------op variable
				float tempVall05 = 0f;
				if(varMan.optionUsing[4]==true){ tempVall05 = opVariable[4]; } //Precise Ctrl
				//--------
				float tempVall06 = 0f;
				if(varMan.optionUsing[5]==true){ tempVall06 = opVariable[5]; } //Booster Extension
				//--------
				float tempVall07 = 0f;
				float tempVall08 = 0f;
				if(varMan.optionUsing[17] == true)
				{
					tempVall07 = 30f;
					tempVall08 = -20f;
				}
				//--------
				float tempVall09 = 0f;
				if(varMan.prtsBody.Substring(0, 2)=="20"){
					tempVall09 = 30f;
				}
				else if(varMan.prtsBody.Substring(0, 2)=="07"){
					tempVall09 = 15f;
				}
				float tempVall10 = 0f;
				if(moveLimiter){ tempVall10 = 200f; }
				float tempVall11 = 0f;
				if(btlUImanage.JRSw){ tempVall11 = 50f; }
				//--------------------------------op variable
				float maxSpdTemp2 = bstCoe;
				// Because the check happens before adding, bstTimer stops at no more than 2 plus
				// bstTimeCoe. The thrust is (bstPow + bonuses) times bstTimer times mass times
				// 0.4.
				if(bstTimer <= 2.0f){
					bstTimer += bstTimeCoe;
				}
				// Thrust applies only while speed is more than 10 below the boost cap. For
				// example, with bstCoe 80 it pushes up to 70, and speed is clamped above 160,
				// which is twice the bare bstCoe without bonuses.
				if(myRigid.velocity.magnitude < maxSpdTemp2 + bstAdjusterLg + tempVall05 + tempVall08 + tempVall10 + tempVall11){
					if(maxSpdTemp2 + bstAdjusterLg + tempVall05 + tempVall08 + tempVall10 + tempVall11 - 10f > myRigid.velocity.magnitude){
						myRigid.AddForce(transform.TransformDirection(Vector3.forward) * (bstPow + tempVall06 + tempVall07 + tempVall09) * bstTimer * myRigid.mass * 0.4f);
					}
				}else if(myRigid.velocity.magnitude > maxSpdTemp2*2f){
					myRigid.velocity = myRigid.velocity.normalized * (maxSpdTemp2*2f);
				}
				
				// Overdrive boosting does not drain the gauge. Otherwise the same drain rules as
				// the charge phase apply.
				if(btlUImanage.ORSw==false){
					float spdDebuffTemp = 0f;
					float spdDebuffTemp2 = 0f;
					if(varMan.prtsBody.Substring(0, 2)=="08"){ //AqVolt
						if(btlUImanage.nowRank>=1){
							spdDebuffTemp = 0.2f;
						}
					}
					else if(varMan.prtsBody.Substring(0, 2)=="10"){ //VallaSeth
						if(btlUImanage.sMaxHealth/2f >= btlUImanage.sHealth){
							spdDebuffTemp = 0.2f;
						}
					}
					if(varMan.prtsBack.Substring(0, 2)=="12"){ //Angel-hair
						if(btlUImanage.sMaxHealth*0.15f >= btlUImanage.sHealth){
							spdDebuffTemp2 = bstUsg*0.5f;
						}
					}
					else if(varMan.prtsBack.Substring(0, 2)=="16"){ //KAGUTUSUCHI-SP
						if(kagutsuchiSp){ spdDebuffTemp2 = bstUsg*0.3f; }
					}
					if(!config.bstInfinity){ 
						plySts.boost -= bstUsg - spdDebuffTemp - spdDebuffTemp2;
					}
					if(varMan.prtsBack.Substring(0, 2)=="06"){ //Ｋキャパシタ
						if(plySts.boost<2){
							plySts.boost += bstUsg - spdDebuffTemp - spdDebuffTemp2;
							plySts.health -= (bstUsg - spdDebuffTemp - spdDebuffTemp2)*100f;
						}
					}
				}
			}else{
				// Coasting happens when not braking. bstTimer is reset so the next boost ramps up
				// from 0.
				if(!brakeSw && !inverseRun){
					aroundEffectManage.bstFlash = false;
					bstTimer = 0;
					//--------------------------------op variable
					float tempVall12 = 0f;
					if(varMan.optionUsing[1]==true){ tempVall12 = opVariable[1]; } //MinSpd
					//--------
					float tempVall13 = 0f;
					if(varMan.optionUsing[3]==true){ tempVall13 = opVariable[3]; } //Throttle Care
					//--------
					float tempVall14 = 0f;
					float tempVall15 = 0f;
					if(varMan.optionUsing[15] == true)
					{
						tempVall14 = 30f;
						tempVall15 = -0.2f;
					}
					//--------
					float tempVall16 = 0f;
					if(moveLimiter){ tempVall16 = 200f; }
					//--------------------------------op variable
					float nowMaxSpd = maxSpd + spdAdjusterBd + spdAdjusterLg + tempVall12 + tempVall14 + tempVall03 + tempVall16;
					if(myRigid.velocity.magnitude < nowMaxSpd){
						// Steering cuts thrust. Full lock to one side, with strengths 1 and 0,
						// halves it to 0.5.
						float rightVsLeft = 1f - (rightStr + leftStr)/2f;
						if(nowMaxSpd - 5f > myRigid.velocity.magnitude){
							// Engine force applies only while speed is more than 5 below the cap,
							// and speed is clamped above 2.5 times maxSpd.
							myRigid.AddForce(transform.TransformDirection(Vector3.forward) * (accel+tempVall13+tempVall15) * rightVsLeft * 108f * myRigid.mass * 0.4f);
						}
					}else if(myRigid.velocity.magnitude > maxSpd*2.5f){
						myRigid.velocity = myRigid.velocity.normalized * (maxSpd*2.5f);
					}
				}	
			}


			// Braking removes 5% of velocity per step in overdrive or with back code "05" or "07",
			// and 4% otherwise. At 0.96, fifty steps leave about 13%.
			if(brakeSw){	
				if(btlUImanage.ORSw){
					myRigid.velocity *= 0.95f;
				}else{
					if(varMan.prtsBack.Substring(0, 2)=="05"||varMan.prtsBack.Substring(0, 2)=="07"){//Gravitor or DFM-350
						myRigid.velocity *= 0.95f;
					}else{
						myRigid.velocity *= 0.96f;
					}
					if(myRigid.velocity.magnitude > maxSpd*2f){
						myRigid.velocity = myRigid.velocity.normalized * (maxSpd*2f);
					}
					bstTimer = 0;
				}
			}

			if(inverseRun){
			    if(inverseRunTimer==0){
			        inverseRun2 = true;
			        toRot = Quaternion.Euler(transform.localRotation.eulerAngles.x,180f +transform.localRotation.eulerAngles.y,transform.localRotation.eulerAngles.z);
			    }
			    inverseRunTimer += Time.deltaTime;
			    inverseRunTimer2 += Time.deltaTime;
			    if(inverseRunTimer2>=0.5f){
			        inverseRun2 = false;
			    }else{
			    	transform.localRotation = Quaternion.Slerp(transform.rotation, toRot, 0.3f);
			    	myRigid.angularVelocity = myRigid.angularVelocity * 0.9f;
			    }
				if(inverseRunTimer>=1.8f){ inverseRunTimer = 0f; inverseRunTimer2 = 0f; inverseRun = false; }
			}
			

			// Grip removes 15% of the sideways velocity each step, or 9% while boosting. For
			// example, a sideways speed of 10 becomes 8.5.
			Vector3 TempVeloTwo = myRigid.velocity;
			if(bstSw){
				myRigid.velocity = TempVeloTwo - transform.right * Vector3.Dot(TempVeloTwo, transform.right) * 0.09f;
			}else{
				myRigid.velocity = TempVeloTwo - transform.right * Vector3.Dot(TempVeloTwo, transform.right) * 0.15f;
			}
			
			
			tempZangles = transform.eulerAngles;
			tempZangles.z += (centerStr) * -15f;
			innerObj.transform.eulerAngles = tempZangles; 

		}//raceStart


		//-----------------rigid trueなら回転しない初期化
		Vector3 angVeloTemp = myRigid.angularVelocity;
		// A non-kinematic body keeps only its yaw spin, so it never tips over from physics.
		if(!myRigid.isKinematic){ myRigid.angularVelocity = new Vector3(0, angVeloTemp.y, 0);}
		//-----------------

		
		//-----------------
		Vector3 forwardTemp = transform.TransformDirection(-Vector3.up);
		RaycastHit hit;
		// Casts along local down for up to 240 units to find the surface below.
		if (Physics.Raycast(transform.position, forwardTemp, out hit, 240f))
		{
			Vector3 vecTemp01 = hit.point - transform.position;
			vecTemp01 = vecTemp01.normalized;
			Vector3 vecTemp02;
			// For flat ground hit straight on, the down ray reflects to straight up, so both plane
			// dot products are -1 and no reset happens. On steeper hits either dot rises above
			// -0.76 and the rotation is reset to yaw only.
			vecTemp02 = Vector3.Reflect(vecTemp01, hit.normal);
			vecTemp02 = vecTemp02.normalized;
			
			float rotYtemp = transform.localRotation.eulerAngles.y; //normalized
			if(hit.collider.tag == "gnd"){
				Vector2 tempVecOne = new Vector2(vecTemp01.x, vecTemp01.y);
				Vector2 tempVecTwo = new Vector2(vecTemp02.x, vecTemp02.y);
				float angleAdjusterOne = Vector2.Dot(tempVecOne, tempVecTwo);
				
				Vector2 tempVecOne2 = new Vector2(vecTemp01.z, vecTemp01.y);
				Vector2 tempVecTwo2 = new Vector2(vecTemp02.z, vecTemp02.y);
				float angleAdjusterTwo = Vector2.Dot(tempVecOne2, tempVecTwo2);
				
				if(angleAdjusterOne>-0.76f || angleAdjusterTwo>-0.76f){
					transform.rotation = Quaternion.Euler(new Vector3(0,rotYtemp,0)); //Stearing rotation
				}
				
				Vector3 localDown = transform.TransformDirection(-Vector3.up);
				if(btlUImanage.sHealth>=2f){
					// Pulls the car toward the ground in proportion to its height while sHealth is
					// at least 2. For example, 2 units up gives 3.4 times the mass.
					myRigid.AddForce(localDown * hit.distance * 1.7f * myRigid.mass);
				}
			}else{
				// Surfaces not tagged "gnd" always reset the rotation to yaw only.
				transform.rotation = Quaternion.Euler(new Vector3(0,rotYtemp,0)); //Stearing rotation
			}
			
			Debug.DrawLine(transform.position, hit.point, Color.green);
			Debug.DrawRay(hit.point, vecTemp02, Color.red);
		}else{
			Vector3 localDown = transform.TransformDirection(-Vector3.up);
			// With nothing below within 240 units, the car gets a constant down pull of 17 times
			// the mass.
			myRigid.AddForce(localDown * 17f * myRigid.mass);
			float rotYtemp = transform.localRotation.eulerAngles.y; //normalized
			//-----------------Stearing rotation
			transform.rotation = Quaternion.Euler(new Vector3(0, rotYtemp, 0));
			//-----------------
		}
		//-----------------
		


		//-----------------max spin speed
		if(plySts.health>0){
			// Spin is capped at 4.5 minus weight/1000 rad/s while alive. For example, weight 500
			// gives 4.0.
			if(myRigid.angularVelocity.magnitude > 4.5f-plySts.allWeight*0.001f){
				myRigid.angularVelocity = myRigid.angularVelocity.normalized * (4.5f-plySts.allWeight*0.001f);
			}
		}
		//-----------------

		
		//-----------------hitWallTrue		
		if(hitWall && config.debugRace!=1 && btlUImanage.raceStart && plySts.health>0){
			if(!myRigid.isKinematic){
				if(varMan.selectMapCode=="6" || varMan.selectMapCode=="10"){
					myRigid.angularVelocity *= 0.95f;
				}else{
					myRigid.angularVelocity *= 0.7f;
				}
			}
			
			// If OnCollisionEnter set the flag, the velocity read here has already been reversed
			// and scaled there. For example, hitting at 50 leaves 20, which costs 400 health.
			float wallHitSpdTemp = GetComponent<Rigidbody>().velocity.magnitude * 20f;
			
			//--------------------------------prt
			if(varMan.prtsLeg.Substring(0, 2)!="23"){ plySts.health -= wallHitSpdTemp; } //Justice leg
			// Body code "06" takes wall damage twice, and leg code "23" takes none.
			if(varMan.prtsBody.Substring(0, 2)=="06" && varMan.prtsLeg.Substring(0, 2)!="23"){ plySts.health -= wallHitSpdTemp; } //Ｅ．Ｔ．Ｃ．bo
			//----------
			if(varMan.selectMapCode=="4" || varMan.selectMapCode=="5"){ if(!btlUImanage.notBreakable) plySts.health = 0; }	//Monkeyway Break & MonkeyCity Break
			//--------------------------------
			
			if(plySts.health<0){ plySts.health = 0; }
			// The wall sets break reason 12, and hitWall is cleared so each hit costs health once.
			btlUImanage.myBreakReason = 12;
			
			btlUImanage.hitMeSw = true;
			hitWall = false;
		}
		//-----------------hitWallTrue
	
		//-----------------Y axis
		if(varMan.selectMapCode=="7" || varMan.selectMapCode=="8"){ //SunOfMoon or WarShip
			// Falling below y -100 on maps "7" and "8", or below -25 elsewhere, sets health to 0
			// with break reason 11.
			if(transform.position.y <= -100){
				plySts.health = 0;
				btlUImanage.myBreakReason = 11;
			}
		}else{
			if(transform.position.y <= -25){
				plySts.health = 0;
				btlUImanage.myBreakReason = 11;
			}
		}
		//-----------------
		
		
		//-----------------Jump
		if(jumpSw){
			jumpTimer += Time.deltaTime;
			// VelocityChange ignores mass, so a bigger mass value gives a stronger jump. The clock
			// is checked after the push, so a 0.02-second step gives four pushes.
			myRigid.AddForce(Vector3.up * 31f*myRigid.mass , ForceMode.VelocityChange);
			if(jumpTimer>0.065f){
				jumpTimer = 0f;
				jumpSw = false;
			}
		}
		//-----------------
		
		
		btlUImanage.runningSpeed = Mathf.RoundToInt(myRigid.velocity.magnitude); //runningSpeed for btlUI


	}

	//衝突判定 Collision Collider
	void OnCollisionEnter(Collision col)
	{
		// Walls bounce the car back at 0.4 of its speed, or 0.8 on maps "6" and "10", and
		// FixedUpdate then applies the damage.
		if(col.gameObject.tag == "wall"){
			
			aroundEffectManage.dmgFlash = true;
			hitWall = true;
			btlUImanage.hitWall = true;
			if(varMan.selectMapCode=="6" || varMan.selectMapCode=="10"){ //monkeycity or towerOfBabel
				myRigid.velocity = myRigid.velocity*-0.8f; //monkeycity weight change
			}else{
				myRigid.velocity = myRigid.velocity*-0.4f;
			}
			
			SoundManager.Instance.PlaySE(19);
		}
		else if(col.gameObject.layer == 11 || col.gameObject.layer == 18 || col.gameObject.layer == 25){
			// For layers 11, 18 and 25, non-bomb objects with the same name as this object are
			// ignored. Others are stored for atkDam and cut spin to 20%, while bombs are always
			// stored.
			if(col.gameObject.tag!="bomb"){
				if(gameObject.name!=col.gameObject.name){
					atkDamGo = col.gameObject;
					atkDamSw = true;
					if(!myRigid.isKinematic){
						myRigid.angularVelocity = myRigid.angularVelocity * 0.2f; //trap angle fall
					}
				}else{ atkDamSw = false; }
			}else{
				atkDamGo = col.gameObject;
				atkDamSw = true;
			}
			
			Debug.Log("#damage name=#"+col.gameObject.name);
		}
	}
	
	void OnCollisionExit(Collision col)
	{
		// Leaving the object clears the flags. If Update has not yet handled a stored hit, leaving
		// before then drops it.
		if(col.transform.tag == "wall"){
			hitWall = false;
			btlUImanage.hitWall = false;
		}
		else if(col.gameObject.layer == 11 || col.gameObject.layer == 18 || col.gameObject.layer == 25){
			atkDamSw = false;
		}
	}
	
	//衝突判定 Is Triger Collider
	void OnTriggerEnter(Collider col)
	{
		// A trigger named "jump" starts the jump pushes in FixedUpdate.
		if(col.gameObject.name=="jump"){ //Jump
			jumpSw = true;
		}
		
		if(col.gameObject.name == "velocitrap"){ //VelocitrapMine
			atkDamGo = col.gameObject;
			atkDamSw = true;
		}
		else if(col.gameObject.name == "sanctuary"){ //SanctuaryGround
			atkDamGo = col.gameObject;
			atkDamSw = true;
		}
	}	

	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name == "velocitrap"){ //VelocitrapMine
			// Leaving a trap before the next Update clears atkDamSw, so the stored hit is never
			// handled.
			atkDamSw = false;
		}
		else if(col.gameObject.name == "sanctuary"){ //SanctuaryGround
			atkDamSw = false;
		}
	}



	//攻撃を受けた時の判定
	private void atkDam(GameObject colGo)
	{
		// Looks for bullet on the object, then on its parent, and hits already handled locally are
		// skipped. The owner's own trapType 2 gives 1.3 times speed and a 10-second limiter,
		// destroys the object and returns with no damage.
		if(colGo.tag == "bullet" || colGo.layer == 25){
			bullet bulletTemp;
			bulletTemp = colGo.GetComponent<bullet>();
			if(bulletTemp==null){
				
			bulletTemp = colGo.transform.parent.gameObject.GetComponent<bullet>();
			
			}
			if(!bulletTemp.localHit){
				if(bulletTemp.bulletOwner==myPV.owner){
					if(bulletTemp.trapType == 2){ //VelocitrapMine & Process
						moveLimiter = true;
						myRigid.velocity = myRigid.velocity*1.3f; //VelocitrapMine Haken and Process Haken weight change
						Destroy(colGo);
						return;
					}
					if(colGo.name == "velocitrap"){
						if(!myRigid.isKinematic){
							myRigid.angularVelocity = myRigid.angularVelocity * 0.2f; //trap angle fall
						}
					}
				}
				

				//--------------------------------prt
				if(varMan.prtsLeg.Substring(0, 2)=="18" && btlUImanage.nowRank==0){ //RUN渡りパンサー
				}else{
					if(varMan.prtsBody.Substring(0, 2)!="23"){ //Justice Prt
						if(bulletTemp.missileType == 3){ //InvaderMine
							if(btlUImanage.JRSw==false){
								enabledBstError = true;
								specialEffectReset = true;
							}
						}
						else if(bulletTemp.missileType == 6){ //InterceptorMine
							btlUImanage.ORinterceptor = true;
						}
						else if(bulletTemp.missileType == 7){ //sHealth50% Dmg
							specialEffectReset = true;
							damegeX2flag = true;
						}
						else if(bulletTemp.missileType == 8){ //Endless Damage
							btlUImanage.endlessDamageFlag = true;
						}
					}	
				}
				//--------------------------------

				bdamTemp = bulletTemp.pow;
				
				//--------------------------------prt
				if(varMan.prtsLeg.Substring(0, 2)=="17" && bulletTemp.trapType!=0){ //Burst collector
					// Damage changes by part code: leg "17" cuts trap damage by 30%, body "17"
					// caps it at 9000, and back "17" cancels hits of 1500 or less. For example, a
					// 2000 trap becomes 1400 with leg "17".
					bdamTemp *= 0.7f;
				}
				//----------
				if(varMan.prtsBody.Substring(0, 2)=="17" && bdamTemp>9000){ //Crazy Mother
					bdamTemp = 9000;
				}
				//----------
				if(varMan.prtsBack.Substring(0, 2)=="17" && bdamTemp<=1500){ //Hitzkampfer
					bdamTemp = 0;
				}
				//--------------------------------
				

				//--------------------------------cSheild
				if(btlUImanage.cSheildEnabled){
					// Records the damage and owner for the shield based on the previous break
					// reason, which is overwritten at the end of this method.
					if(btlUImanage.myBreakReason==1 || btlUImanage.myBreakReason==2 || btlUImanage.myBreakReason==3 || btlUImanage.myBreakReason==5 || btlUImanage.myBreakReason==8 || btlUImanage.myBreakReason==9){
						btlUImanage.cShieldPow = bdamTemp;
						btlUImanage.cShieldTargetID = bulletTemp.bulletOwnerName;
					}
				}
				//--------------------------------
				
				if(bdamTemp>0){
					flashEff.callEff = true;
					aroundEffectManage.dmgFlash = true;
					// Shake scales with damage, so 1000 damage gives 0.11. The owner is kept as
					// playerTemp for the hit and break RPCs.
					CameraShake.shake = 0.00011f * bdamTemp;
					playerTemp = bulletTemp.bulletOwner;
					if(varMan.bossMode==0){ hitCallSend = true; }
					if(bulletTemp.trapType!=4){
						btlUImanage.hitMeSw = true;
					}
					SoundManager.Instance.PlaySE(19);

				}
				
				//--------------------------------prt
				if(btlUImanage.JRSw==false || varMan.prtsLeg.Substring(0, 2)=="17"){
				//--------------------------------
					if(bulletTemp.trapType == 1){ //Muddy
						myRigid.velocity = myRigid.velocity*0.4f;
						Destroy(colGo);
					}
					else if(bulletTemp.trapType == 2){ //Process
						myRigid.velocity = myRigid.velocity*0.2f;
						Destroy(colGo);
					}
					else if(bulletTemp.trapType == 3){ //VelocitrapMine
						myRigid.velocity = myRigid.velocity*0.3f;
					}
					else if(bulletTemp.trapType == 4){ //SanctuaryGround
						// The sanctuary trap works only at speeds of at least its pow. It then
						// locks boost, keeps 20% of the speed and is destroyed either way.
						if(myRigid.velocity.magnitude >= bulletTemp.pow){
							enabledBstError = true;
							specialEffectReset = true;
							myRigid.velocity = myRigid.velocity*0.2f; //SanctuaryGround weight change
							btlUImanage.hitMeSw = true;
						}
						Destroy(colGo);	
					}
				}
				
				// Stores the bullet category as the break reason, which is read by the shield
				// check and by the later effects.
				btlUImanage.myBreakReason = bulletTemp.bulletCategory;
			}//localHit			
		}
		else if(colGo.tag == "bomb"){
			grenade grenadeTemp = colGo.GetComponent<grenade>();
			bdamTemp = grenadeTemp.pow;
			if(bdamTemp<grenadeTemp.pow*0.3f){
				bdamTemp = Mathf.Round(grenadeTemp.pow*0.3f);
			}
			if(bdamTemp>0){
				flashEff.callEff = true;
				CameraShake.shake = 0.00011f * bdamTemp;
				playerTemp = grenadeTemp.bulletOwner;
				hitCallSend = true;
				btlUImanage.hitMeSw = true;
				SoundManager.Instance.PlaySE(19);
			}
			// Any bomb hit sets break reason 4, whatever the damage.
			btlUImanage.myBreakReason = 4; //press
		}
	}

	void OnGUI()
	{
		//<-----------------
		if(config.debugText){
			// When debugText is on, draws the current speed as a label at the left edge, centred
			// vertically.
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.Label("nowSpd_"+myRigid.velocity.magnitude);
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();		
		}
		//----------------->
	}


	float LowPassFilter()
	{
		// Exponential smoothing. Starting at 0 with a constant input of 1 gives about 0.083, then
		// 0.16, and so on.
		lowPassValue = Mathf.Lerp(lowPassValue, Input.acceleration.x, LowPassFilterFactor);
		return lowPassValue;
	}
	
	
	
	
	//ステアリング補正
	private void stearingAssist()
	{
		// When the current touch trigger changes, its name is read as a number and the sibling
		// named one higher, padded to two digits, becomes the target. For example, "09" leads to
		// "10", and when no such sibling exists the target wraps to "01".
		if(astTmpObj != btlUImanage.currentTouchTrigger){
			astTmpObj = btlUImanage.currentTouchTrigger;
			//--------------------------
			int tgo = Mathf.RoundToInt(float.Parse(astTmpObj.name));
			tgo = tgo + 1;
			string tgo2;
			if(tgo<10){ tgo2 = "0"+tgo.ToString(); }
			else{ tgo2 = tgo.ToString(); }
			
			if(astTmpObj.transform.parent.gameObject.transform.FindChild(tgo2) != null){
				astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild(tgo2).gameObject.transform.position;			
			}else{
				astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild("01").gameObject.transform.position;
				Debug.Log("##through##");
			}
			// The target is flattened to height 0 so the angle is measured mostly in the
			// horizontal plane.
			astTargetPos = new Vector3(astTargetPos.x, 0f, astTargetPos.z);
			//--------------------------
		}
		
		Vector3 tempTargetDir1 = transform.TransformDirection(Vector3.forward);
		Vector3 tempTargetDir2 = astTargetPos - transform.position;
		float tempAngle = Vector3.Angle(tempTargetDir1, tempTargetDir2);
		Vector3 cross = Vector3.Cross(tempTargetDir1, tempTargetDir2);
		// A negative cross-product y means the target is to the left, so the angle becomes
		// negative and steers left.
		if(cross.y < 0) tempAngle = -tempAngle;
		//--------------------------
		if(tempAngle>65){ tempAngle = 65; }
		else if(tempAngle<-65){ tempAngle = -65; }		
		//--------------------------offassist
		if(!bstSw){
			if(transform.position.y < 12f){
				if(config.assistLevel==0){
					// Steering help applies only off-boost and below height 12. The gains are
					// 0.02, 0.045 and 0.07 by assistLevel, so 30 degrees off at level 1 gives a
					// torque of 1.35 times the mass.
					myRigid.AddTorque(Vector3.up * tempAngle * 0.02f * myRigid.mass);
				}
				else if(config.assistLevel==1){ //normal
					myRigid.AddTorque(Vector3.up * tempAngle * 0.045f * myRigid.mass);
				}
				else if(config.assistLevel==2){
					myRigid.AddTorque(Vector3.up * tempAngle * 0.07f * myRigid.mass);
				}
			}			
		}
		//--------------------------
		if(varMan.overWeightValue<=0) {
			float difficultyTemp = 1f; //normal
			if(config.assistLevel==0){ //easy
				difficultyTemp = 1.02f;
			}
			else if(config.assistLevel==1){ //normal
				difficultyTemp = 1f;
			}
			else if(config.assistLevel==2){ //harg
				difficultyTemp = 0.98f;
			}
			// Applies the weight factor times 1.02, 1 or 0.98 by assistLevel, so lower levels keep
			// more spin.
			myRigid.angularVelocity *= (1.02f - plySts.allWeight * 0.00005f) * difficultyTemp;
		}
	}//stearingAssist
	
	
	
	//photonview RPC
	[RPC]
	void hitMessage()
	{
		// Runs on the receiver of the RPC sent from Update and only raises the hit flag for the
		// battle UI.
		btlUImanage.hitEnSw = true;
	}
	
	[RPC]
	void sendBreak()
	{
		Debug.Log("#count +#");
		// Counts a break reported by another player.
		btlUImanage.battleRoyalCount += 1;
		//--------------------
		if(btlUImanage.battleRoyalCount<10){
			// Stores the count padded to two digits followed by sHealth in the "time" property.
			// For example, count 3 and sHealth 150 give "03150".
			PhotonNetwork.player.customProperties["time"] = "0"+btlUImanage.battleRoyalCount+btlUImanage.sHealth;
		}else{
			PhotonNetwork.player.customProperties["time"] = string.Empty+btlUImanage.battleRoyalCount+btlUImanage.sHealth;
		}
		//--------------------
	}


}
