/*
 * Drives the player model's Animator each frame from the parent's playerMove input, static
 * btlUImanage lock-on, health and button flags, and three weaponSc components (left, right, back).
 * Start caches these components, and Update then ramps blend values, sets layer weights and
 * parameters, and clears some weapon flags after short timers. Each Update also builds four
 * move-state codes and writes their sum to ntPlayerAnimState.moveState. bstSw, leftStr and
 * rightStr are copied from moveSc late in Update, so the blending uses values from the previous
 * frame.
 */
using UnityEngine;

public class playerAnim : MonoBehaviour {

	private Animator anim;

	private playerMove moveSc;

	public GameObject lockMarker;
	
	public ntPlayerAnimState ntAnimSync;

	private markerArea maSc;

	private weaponSc LwpSc;
	private weaponSc RwpSc;
	private weaponSc BwpSc;

	public GameObject Lwp;
	public GameObject Rwp;
	public GameObject Bwp;
	
	private bool bstSw;
	private float leftStr,rightStr;

	private float bstState;
	private float bstTimer;

	private float strTemp;

	private float targetAngle;
	private float angleLRtemp;
	private float targetAngleUD;
	private float angleUDtemp;

	private float gunWeight;

	private int moveStateOne,moveStateTwo,moveStateThree;
	
	public int moveStateFour;
	
	private float actionWeight;
	
	private bool actionWeightSw;

	private PhotonView myPV;
	
	private float wanimTimerR;
	private float wanimTimerL;
	
	private float jkrWaitTimer;
	private bool jkrWaitSw;
	

	void Start () {
	
	
		anim = GetComponent<Animator> ();
		
		
		// Requires this object to be a child of the object carrying playerMove.
		moveSc = this.transform.parent.gameObject.GetComponent<playerMove> ();
		
		maSc = lockMarker.GetComponent<markerArea> ();
		
		ntAnimSync = GetComponent<ntPlayerAnimState> ();
		
		LwpSc = Lwp.GetComponent<weaponSc> ();
		RwpSc = Rwp.GetComponent<weaponSc> ();
		
		BwpSc=Bwp.GetComponent<weaponSc>();
		
		wanimTimerL = 0f;
		wanimTimerR = 0f;
		
		myPV = PhotonView.Get(this);
		
		jkrWaitTimer = 0f;
		jkrWaitSw = false;
	}
	
	// Update is called once per frame

	void Update () {
	
		// Negated, so boost progress 0..1 becomes anBleY 0..-1; it is written before this frame's
		// step, so it lags one tick.
		anim.SetFloat ("anBleY", -bstState);
		
		bstTimer += Time.deltaTime;
		
		// At most one 0.05 step per frame once 0.02s has passed, so a full ramp needs 20 frames:
		// about 0.4s at 50fps, but longer at low frame rates.
		if (bstTimer >= 0.02f) {
			if (bstSw || btlUImanage.ORSw) {
				bstState += 0.05f;
				if (bstState > 1f) {
					bstState = 1f;
				}
				moveStateOne = 1;
				bstTimer = 0f;
			} else {
				bstState -= 0.05f;
				if (bstState < 0f) {
					bstState = 0f;
					// moveStateOne returns to 0 only after the boost blend has fully decayed.
					moveStateOne = 0;
				}
				bstTimer = 0f;
			}
		}
		
		// Right minus left, e.g. rightStr 0.6 and leftStr 0 give 0.6, which exceeds 0.4 and picks
		// state 2, or 4 while boosting.
		strTemp = rightStr + leftStr * -1;
		
		anim.SetFloat ("anBleX", strTemp);
		
		if (strTemp > 0.4f) {
			if (moveStateOne == 1 || moveStateOne == 4) {
				moveStateOne = 4;
			} else {
				moveStateOne = 2;
			}
		} else if (strTemp < -0.4f) {
			if (moveStateOne == 1 || moveStateOne == 5) {
				moveStateOne = 5;
			} else {
				moveStateOne = 3;
			}
		}

		// Runs only while jkr is 0, so a held JRSw sets it once; wpLock picks jkr 1 (code 8000) or
		// jkr 2 with layer 4 at full weight (code 6000).
		if (btlUImanage.JRSw && anim.GetInteger ("jkr") == 0 && config.wpLock == 2) {
			anim.SetInteger("jkr",1);
			moveStateFour=8000;
		}
		
		if (btlUImanage.JRSw && anim.GetInteger ("jkr") == 0 && config.wpLock == 1) {
			anim.SetInteger("jkr",2);
			anim.SetLayerWeight(4,1f);
			moveStateFour=6000;
		}
		
		
		if(LwpSc.jkrFireAnim){
			
			// Cleared here so the graSelect trigger and code 5000 come from a single fire event.
			LwpSc.jkrFireAnim=false;
			anim.SetInteger("graSelect",1);
			moveStateFour=5000;
		
		}else if(btlUImanage.JRSw && config.wpLock == 1){
			anim.SetInteger("graSelect",0);
			moveStateFour=6000;
		}
		
		
		// On release, layer 4 fades as 1 - t*0.5, reaching 0 at t = 2s; with sHealth 2 or less,
		// moveStateFour keeps its previous code.
		if (!btlUImanage.JRSw && anim.GetInteger ("jkr") >= 1) {
			anim.SetInteger("jkr",0);
			
			jkrWaitSw = true;
			
			if(btlUImanage.sHealth > 2){
			moveStateFour=7000;
			}
		}
		
		
		
		if (jkrWaitSw) {
			
			jkrWaitTimer += Time.deltaTime;
			anim.SetLayerWeight(4,1-jkrWaitTimer*0.5f);
			
			if (jkrWaitTimer > 2f) {
				jkrWaitSw=false;
				jkrWaitTimer=0f;
				
	
			}
			
			
			if(btlUImanage.sHealth < 2){
				anim.SetLayerWeight(4,0);
				jkrWaitSw=false;
				jkrWaitTimer=0f;
			}
			
		}
		
		
		
		
		// gunWeight changes by 0.04 per frame, about 25 frames for a full fade, and is applied
		// before the change. gunBleX is targetAngle*0.05, so 20 gives 1.
		if (btlUImanage.lockoned && btlUImanage.sHealth >= 5f && !btlUImanage.JRSw) {
			anim.SetLayerWeight (1, gunWeight);
			targetAngle = maSc.targetAngle;
			angleLRtemp = targetAngle * 0.05f;
			anim.SetFloat ("gunBleX", angleLRtemp);
			targetAngleUD = calcUDangle();
			angleUDtemp = targetAngleUD * -0.1f;
			anim.SetFloat ("gunBleY", angleUDtemp);

			if (gunWeight < 1f) {
				gunWeight += 0.04f;
			}

		} else {
			
			anim.SetFloat ("gunBleX", 0f);
			anim.SetFloat ("gunBleY", 0f);
			
			anim.SetLayerWeight (1, gunWeight);
			
			if (gunWeight > 0f) {
				gunWeight -= 0.04f;
			}
		}
		
		if (LwpSc.weaponAnimSw) {
			moveStateTwo = 50;
			
			wanimTimerL += Time.deltaTime;
			if(wanimTimerL >= 0.2f){
				LwpSc.weaponAnimSw=false;
				wanimTimerL=0f;
			}			
		} else {
			moveStateTwo = 0;
		}
		
		if (RwpSc.weaponAnimSw) {
			moveStateThree = 500;
			
			wanimTimerR += Time.deltaTime;
			if(wanimTimerR >= 0.2f){
				RwpSc.weaponAnimSw=false;
				wanimTimerR=0f;
			}
			
		} else {
			moveStateThree = 0;
		}
		
		
		
		
		
		
		
		
		// Codes 5000 to 8000 are not cleared by this reset, so they persist until the back unit
		// flag or a new jkr event replaces them.
		if (BwpSc.backunitAnimSw && moveStateFour !=9000) {
			moveStateFour = 1000;			
		}else if (moveStateFour !=9000 && moveStateFour !=8000 && moveStateFour !=7000 && moveStateFour !=6000 && moveStateFour !=5000) {
			moveStateFour = 0;
		}
		
		


		bstSw = moveSc.bstSw;
		leftStr = moveSc.leftStr;
		rightStr = moveSc.rightStr;
		
		
		// Right is checked before left, and both share actionWeight. The layer 2 setup in state 2
		// runs only when actionWeight is 0. Forcing bstSw true makes the next frame's boost ramp
		// rise.
		if (RwpSc.actionStater >= 1) {
			if (RwpSc.actionStater == 2 && RwpSc.type == 6 && actionWeight == 0) {
				actionWeightSw=false;
				actionWeight=1f;
				anim.SetLayerWeight(2,1f);
				anim.SetFloat("graLR",1f);
				anim.SetInteger("graSelect",1);
				moveStateThree=300;
			} else if (RwpSc.actionStater == 2 && RwpSc.type == 6) {
				bstSw = true;
				moveStateThree=300;
			} else if (RwpSc.actionStater == 3 && RwpSc.type == 6) {
				anim.SetInteger("graSelect",0);
				moveStateThree=400;
			} else if (RwpSc.actionStater == 4 && RwpSc.type == 6) {

			} else if (RwpSc.actionStater == 5 && RwpSc.type == 6) {
				actionWeightSw=true;
				moveStateThree=0;
			}
		
		}
		
		if (LwpSc.actionStater >= 1) {
			if (LwpSc.actionStater == 2 && LwpSc.type == 6 && actionWeight == 0) {
				actionWeightSw=false;
				actionWeight=1f;
				anim.SetLayerWeight(2,1f);
				anim.SetFloat("graLR",0f);
				anim.SetInteger("graSelect",1);
				moveStateTwo=30;
			} else if (LwpSc.actionStater == 2 && LwpSc.type == 6) {
				bstSw = true;
				moveStateTwo=30;
			} else if (LwpSc.actionStater == 3 && LwpSc.type == 6) {
				anim.SetInteger("graSelect",0);
				moveStateTwo=40;
			} else if (LwpSc.actionStater == 4 && LwpSc.type == 6) {

			} else if (LwpSc.actionStater == 5 && LwpSc.type == 6) {
				actionWeightSw=true;
				moveStateTwo=0;
			}
		
		}
		
	
		
		if (actionWeightSw) {
			// Fades layer 2 at 2 per second, so from 1 it reaches 0 in 0.5s.
			actionWeight-=Time.deltaTime*2f;
			if(actionWeight <= 0f || btlUImanage.sHealth <= 2){
				actionWeightSw=false;
				actionWeight=0f;
			}
			anim.SetLayerWeight(2,actionWeight);
		}
		
		
		// Later assignments win, so these codes replace the action codes, and the snipe states
		// below can replace these.
		if (LwpSc.weaponEnabledState == 1) {
			
			moveStateTwo=60;
			
		} else if (LwpSc.weaponEnabledState == 2) {
			
			moveStateTwo=70;
		}
		
		if (RwpSc.weaponEnabledState == 1) {
			
			moveStateThree=600;
			
		} else if (RwpSc.weaponEnabledState == 2) {
			
			moveStateThree=700;
		}
		
		


		if (LwpSc.snipeState == 1 && LwpSc.type == 5) {
			
			anim.SetLayerWeight(4,1f);
			anim.SetFloat("sniLR",0f);
			anim.SetInteger("sniSelect",1);
			moveStateTwo=60;
			
		} else if (LwpSc.snipeState == 2 && LwpSc.type == 5) {
			moveStateTwo=60;
		} else if (LwpSc.snipeState == 3 && LwpSc.type == 5) {
			
			anim.SetInteger("sniSelect",0);
			moveStateTwo=70;
		} else if (LwpSc.snipeState == 4 && LwpSc.type == 5) {
			anim.SetLayerWeight(4,0);
			moveStateTwo=0;
		}
		
		if (RwpSc.snipeState == 1 && RwpSc.type == 5) {
			

			
			anim.SetLayerWeight(4,1f);
			anim.SetFloat("sniLR",1f);
			anim.SetInteger("sniSelect",1);
			moveStateThree=600;
			
		} else if (RwpSc.snipeState == 2 && RwpSc.type == 5) {
			moveStateThree=600;
		} else if (RwpSc.snipeState == 3 && RwpSc.type == 5) {
			
			anim.SetInteger("sniSelect",0);
			moveStateThree=700;
		} else if (RwpSc.snipeState == 4 && RwpSc.type == 5) {
			anim.SetLayerWeight(4,0);
			moveStateThree=0;
		}
		
		
		
		// Each part keeps its own decimal range (ones 0-5, tens 30-70, hundreds 300-700,
		// thousands), e.g. 4 + 50 + 600 + 1000 = 1654.
		ntAnimSync.moveState = moveStateOne + moveStateTwo + moveStateThree + moveStateFour;
		
		
		
	}
	void FixedUpdate(){

	}
	private float calcUDangle(){
		
		float radTemp;
		
		float ydis=btlUImanage.lockTarget.y - this.transform.position.y;
		
		// Own position raised to the target's height, so xzdis below is the horizontal distance
		// only.
		Vector3 pos = new Vector3 (this.transform.position.x, this.transform.position.y + ydis, this.transform.position.z);
		
		float xzdis = Vector3.Distance(btlUImanage.lockTarget,pos);
		
		// Elevation in radians, e.g. ydis 10 and xzdis 10 give about 0.785, so gunBleY is about
		// -0.0785. With xzdis 0 the float division yields an infinity, giving ±π/2, or NaN when
		// ydis is also 0.
		radTemp = Mathf.Atan(ydis / xzdis);
		
		return radTemp;
	}
}
