/*
 * Runs the local player's lock-on: every 0.1 s it picks the nearest player, drone or boss and
 * decides whether it lies in lock range, and each frame it turns sustained aiming into a confirmed
 * lock. State is shared through btlUImanage statics (lockRun, lockoned, lockTarget, lockTargetGo),
 * which lockCalc writes and Update reads. The always-lock branch overrides those flags for ten
 * seconds.
 */
using UnityEngine;

public class markerArea : Photon.MonoBehaviour {
	private float timer;
	private float timer2;
	private int playerNum;

	public GameObject inner;
	private playerStatus myStatus;

	// parameter from playerStatus
	private float lockonTime;
	private float lockonRange;

	public float targetAngle;

	// angleが狂うバグ
	private Vector3 posNearPlus;

	// alwaysLockon : マイン接触
	private float alwaysLockonTimer;

	/// <summary>
	/// Only the owning client computes locks; remote copies are disabled.
	/// </summary>
	void Awake () {
		if(!photonView.isMine){
			enabled = false;
		}
	}

	void Start () {
		myStatus = inner.GetComponent<playerStatus>();
		alwaysLockonTimer = 0.0f;
	}

	void Update () {
		// Time and range are reread each frame so playerStatus changes apply at once; jamming adds
		// 100 to the range.
		lockonTime = myStatus.lockonTime; 
		if(btlUImanage.JRSw){
			lockonRange = myStatus.lockonRange + 100.0f; // jam
		}else{
			lockonRange = myStatus.lockonRange; 
		}


		// Resetting to zero drops any overshoot, so checks run slightly less often than every 0.1
		// s.
		timer += Time.deltaTime;
		if(timer >= 0.1f){
			lockCalc();
			timer = 0.0f;
		}

		// 照準を合わせ続けることで、ロックオンを開始する  ロックオンレアに入った、で判定している
		if(btlUImanage.lockRun){
			// Aiming time builds only while lockRun stays true and resets the moment it drops.
			timer2 += Time.deltaTime;
		}else{
			timer2 = 0.0f;
		}
		// For example, with lockonTime 1.5, lockoned turns on after 1.5 s of uninterrupted
		// lockRun.
		if(timer2 >= lockonTime){
			//　lockon確定のときのみse
			if(!btlUImanage.lockoned){
				// The sound plays only on the frame lockoned switches from false to true.
				SoundManager.Instance.PlaySE(10);
			}
			btlUImanage.lockoned = true;
		}else{
			btlUImanage.lockoned = false;
		}

		// debuff for boost takeloss
		if(btlUImanage.alwaysLockonFlag){
			// Running after the normal check, this forces the stored target and both flags for ten
			// seconds, then clears the flag and the lock.
			alwaysLockonTimer += Time.deltaTime;
			btlUImanage.lockTargetGo = btlUImanage.alwaysLockonTarget;
			btlUImanage.lockoned = true;
			btlUImanage.lockRun = true;
			if(alwaysLockonTimer > 10.0f){
				alwaysLockonTimer = 0.0f;
				btlUImanage.alwaysLockonFlag = false;
				btlUImanage.lockoned = false;
			}
		}




	}

	/// <summary>
	/// Picks one target, stores it aim-adjusted in btlUImanage, and sets lockRun.
	/// </summary>
	void lockCalc(){
		GameObject[] lockTarget;
		// In boss mode only boss-tagged objects count; otherwise players and drones are merged
		// into one array.
		if(varMan.bossMode > 0){
			lockTarget = GameObject.FindGameObjectsWithTag("boss");
		}else{
			// With no players or drones, lockRun is cleared before returning; an empty boss list
			// returns without touching any state.
			if(GameObject.FindGameObjectWithTag("Player") == null && GameObject.FindGameObjectWithTag ("drone") == null){
				btlUImanage.lockRun = false;
				return;
			}
			GameObject[] playerSearch = GameObject.FindGameObjectsWithTag ("Player");
			GameObject[] droneSearch = GameObject.FindGameObjectsWithTag ("drone");
			lockTarget = new GameObject[playerSearch.Length + droneSearch.Length];
			playerSearch.CopyTo(lockTarget, 0);
			droneSearch.CopyTo(lockTarget, playerSearch.Length);
		}
		if(lockTarget.Length == 0){
			return;
		}
		// The first entry is the starting candidate, and no angle check is applied to it.
		Vector3 getPos = lockTarget[0].transform.position;
		GameObject getGo = lockTarget[0].gameObject;

		float dist = Vector3.Distance(getPos, this.transform.position);

		if(lockTarget.Length != 1){
			for(int i = 0; i < lockTarget.Length; i++){
				float distTemp = Vector3.Distance(this.transform.position, lockTarget[i].transform.position);
				// A target replaces the candidate only if it is nearer and within 60 degrees of
				// forward.
				if(dist > distTemp){
					Vector3 dir = this.transform.TransformDirection(Vector3.forward);
					targetAngle = Vector3.Angle(dir, lockTarget[i].transform.position - this.transform.position);
					if(targetAngle <= 60.0f && targetAngle >= -60.0f){
						getGo = lockTarget[i].gameObject;
						getPos = lockTarget[i].transform.position;
						dist = distTemp;

					}
				}
			}
		}

		// Aims 0.8 units above the target's origin.
		getPos = new Vector3(getPos.x, getPos.y + 0.8f, getPos.z);
		btlUImanage.lockTarget = getPos; // ゲット対象の座標

		btlUImanage.lockTargetGo = getGo;

		Vector3 forwardTemp = this.transform.TransformDirection(Vector3.forward); // 自分の前方
		posNearPlus = getPos - this.transform.position;
		targetAngle = Vector3.Angle(forwardTemp , posNearPlus); // カメラ正面を0 カメラ正面から見た相対角度(左右)
		// Vector3.Angle is unsigned, so the cross product's y sign makes targets on one side
		// negative.
		if(Vector3.Cross(forwardTemp, posNearPlus).y < 0.0f){ // 右左で判定しているので、外積を行う
			targetAngle = -targetAngle;
		}
		// Lock needs both range and a 30-degree cone; a target 45 degrees off-axis fails even when
		// in range.
		if(dist <= lockonRange && targetAngle <= 30.0f && targetAngle >= -30.0f){
			btlUImanage.lockRun = true;
		}else{
			btlUImanage.lockRun = false;
		}

	}

}
