/*
 * Builds a machine model out of prefab parts, one mount point per frame, and lets the player spin
 * it. Start picks a ten-character parts code from a source chosen by rank and splits it into five
 * two-character codes for body, legs, back, left weapon and right weapon; for ranks 1, 2, 3, 5 and
 * 6 it also starts a result animation. Update, while reBuildSw is false, walks count from 0 to 14,
 * removing each slot's previous clone and calling makeMachine to instantiate the new prefab under
 * that slot. Setting reBuildSw back to false restarts the walk, and nowBuilding reports that it is
 * in progress.
 */
using KiiCorp.Cloud.Storage;
using UnityEngine;

public class assemBuild : MonoBehaviour {
	
	/// <summary>
	/// Mount points; each receives one instantiated part as a child. A null slot is skipped during
	/// the build, but the step counter still advances past it.
	/// </summary>
	public GameObject myWaist;
	public GameObject myBelly;
	public GameObject myBody;
	public GameObject myHead;
	public GameObject myLShoulder;
	public GameObject myRShoulder;
	public GameObject myLuparm;
	public GameObject myRuparm;
	public GameObject myLweapon;
	public GameObject myRweapon;
	public GameObject myLthigh;
	public GameObject myRthigh;
	public GameObject myLleg;
	public GameObject myRleg;	
	public GameObject myBack;
	/// <summary>
	/// Build step, 0 to 14; each building frame handles only the slot for the current value and
	/// then moves it on, so a full rebuild takes fifteen frames.
	/// </summary>
	private int count;

	/// <summary>
	/// Starts false, so the first frames after Start run a full build; setting it to false again
	/// rebuilds with the current codes.
	/// </summary>
	public bool reBuildSw;
	/// <summary>
	/// True from the first building frame until step 14 completes.
	/// </summary>
	public bool nowBuilding;

	/// <summary>
	/// Current codes, paired below with the codes of the clones now attached; the old codes are
	/// what the build uses to find the clones to remove.
	/// </summary>
	private string partNameBack;
	private string partNameBody;
	private string partNameLeg;
	private string partNameRweapon;
	private string partNameLweapon;
	private string partNameBackOld;
	private string partNameBodyOld;
	private string partNameLegOld;
	private string partNameRweaponOld;
	private string partNameLweaponOld;

	private PhotonPlayer netPlayer;

	private string partsCode;

	private float mpos01;
	private float mpos02;
	
	/// <summary>
	/// The code also handles 4 (shop manager's code), 5 and 6 (own parts with a victory animation)
	/// and 7 (dicPartsCode).
	/// </summary>
	public int rank;	//0--自分 1〜3--対戦相手
	public raceResult resultSc;
	private Animator myAnim;
	public shopManage smSc;

	public string dicPartsCode;

	//########################################################################################
	//イニシャライズ
	void Awake(){
		// Five two-character codes, each "01". Awake runs before Start, so a value assigned
		// between them is what rank 7 reads.
		dicPartsCode = "0101010101";
	}

	void Start () {
		if (rank == 0) {
			// The player's parts are kept in separate variables; only the first two characters of
			// each are used.
			partNameBody = varMan.prtsBody.Substring(0,2);
			partNameLeg = varMan.prtsLeg.Substring(0,2);
			partNameBack = varMan.prtsBack.Substring(0,2);
			partNameLweapon = varMan.prtsLarm.Substring(0,2);
			partNameRweapon = varMan.prtsRarm.Substring(0,2);

		} else if(rank == 1){

			// The design string packs the codes in the order body, leg, back, left weapon, right
			// weapon; "0102030405" gives body 01, leg 02, back 03, left 04, right 05. A string
			// shorter than ten characters makes Substring throw.
			string rankResult01 = resultSc.rank1_design;
			Debug.Log ("c1_"+rankResult01);
			// With no design for this placing the object removes itself and returns before the old
			// codes and gravity are set.
			if(rankResult01 == string.Empty){
				DestroyObject(this.gameObject);
				return;
			}
			partNameBody = rankResult01.Substring(0,2);
			partNameLeg =rankResult01.Substring(2,2);
			partNameBack = rankResult01.Substring(4,2);
			partNameLweapon = rankResult01.Substring(6,2);
			partNameRweapon = rankResult01.Substring(8,2);
			
			// The Animator sits on the first child; the result value selects the pose, and layer 3
			// is given full weight to play it.
			myAnim = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
			myAnim.SetInteger("result", 1);
			myAnim.SetLayerWeight(3, 1);
			Debug.Log("##first##");
			
		} else if(rank == 2){
			string rankResult01 = resultSc.rank2_design;
			Debug.Log ("c2_"+rankResult01);
			if(rankResult01 == string.Empty){
				DestroyObject(this.gameObject);
				return;
			}
			partNameBody = rankResult01.Substring(0,2);
			partNameLeg = rankResult01.Substring(2,2);
			partNameBack = rankResult01.Substring(4,2);
			partNameLweapon = rankResult01.Substring(6,2);
			partNameRweapon = rankResult01.Substring(8,2);
			
			myAnim = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
			myAnim.SetInteger("result", 2);
			myAnim.SetLayerWeight(3, 1);
			
		} else if(rank == 3){
			string rankResult01 = resultSc.rank3_design;
			Debug.Log ("c3_"+rankResult01);
			if(rankResult01 == string.Empty){
				DestroyObject(this.gameObject);
				return;
			}
			partNameBody = rankResult01.Substring(0,2);
			partNameLeg = rankResult01.Substring(2,2);
			partNameBack = rankResult01.Substring(4,2);
			partNameLweapon = rankResult01.Substring(6,2);
			partNameRweapon = rankResult01.Substring(8,2);
			
			myAnim = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
			myAnim.SetInteger("result", 3);
			myAnim.SetLayerWeight(3, 1);
			
		} else if(rank == 4){
			// Same ten-character layout, taken from the shop manager; it is read again on each
			// building frame.
			partNameBody = smSc.partsCode.Substring(0,2);
			partNameLeg = smSc.partsCode.Substring(2,2);
			partNameBack = smSc.partsCode.Substring(4,2);
			partNameLweapon = smSc.partsCode.Substring(6,2);
			partNameRweapon = smSc.partsCode.Substring(8,2);
		} else if(rank == 5){	//マシンガン勝利
			partNameBody = varMan.prtsBody.Substring(0,2);
			partNameLeg = varMan.prtsLeg.Substring(0,2);
			partNameBack = varMan.prtsBack.Substring(0,2);
			partNameLweapon = varMan.prtsLarm.Substring(0,2);
			partNameRweapon = varMan.prtsRarm.Substring(0,2);
			// Same parts as rank 0, with result 4 on the animator; rank 6 below uses 5.
			myAnim = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
			myAnim.SetInteger("result", 4);
			myAnim.SetLayerWeight(3, 1);
		} else if(rank == 6){	//バズーカ勝利
			partNameBody = varMan.prtsBody.Substring(0,2);
			partNameLeg = varMan.prtsLeg.Substring(0,2);
			partNameBack = varMan.prtsBack.Substring(0,2);
			partNameLweapon = varMan.prtsLarm.Substring(0,2);
			partNameRweapon = varMan.prtsRarm.Substring(0,2);
			myAnim = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
			myAnim.SetInteger("result", 5);
			myAnim.SetLayerWeight(3, 1);
		} else if(rank == 7){	//お買い物足場
			partNameBody = dicPartsCode.Substring(0,2);
			partNameLeg = dicPartsCode.Substring(2,2);
			partNameBack = dicPartsCode.Substring(4,2);
			partNameLweapon = dicPartsCode.Substring(6,2);
			partNameRweapon = dicPartsCode.Substring(8,2);
		}
		// Making the old codes equal to the new ones means the first build looks for clones named
		// after the current parts; a fresh object has none, so nothing is destroyed.
		partNameBodyOld = partNameBody;
		partNameLegOld = partNameLeg;
		partNameBackOld = partNameBack;
		partNameLweaponOld = partNameLweapon;
		partNameRweaponOld = partNameRweapon;	
		// Gravity is a global physics setting, so this turns it off for the whole scene, not only
		// for this machine.
		Physics.gravity = Vector3.zero;
		return;
	}
	
	//########################################################################################
	
	void Update () {
		if(reBuildSw == false){
			nowBuilding = true;
			// Ranks 0, 4 and 7 re-read their codes on every building frame, so a change made
			// mid-build reaches the slots not yet built; other ranks keep what Start set.
			if (rank == 0) {
				partNameBody = varMan.prtsBody.Substring(0,2);
				partNameLeg = varMan.prtsLeg.Substring(0,2);
				partNameBack = varMan.prtsBack.Substring(0,2);
				partNameLweapon = varMan.prtsLarm.Substring(0,2);
				partNameRweapon = varMan.prtsRarm.Substring(0,2);
			} else if(rank == 4){	//お買い物システム
				partNameBody = smSc.partsCode.Substring(0,2);
				partNameLeg = smSc.partsCode.Substring(2,2);
				partNameBack = smSc.partsCode.Substring(4,2);
				partNameLweapon = smSc.partsCode.Substring(6,2);
				partNameRweapon = smSc.partsCode.Substring(8,2);
			} else if(rank == 7){	//お買い物足場配置
				partNameBody = dicPartsCode.Substring(0,2);
				partNameLeg = dicPartsCode.Substring(2,2);
				partNameBack = dicPartsCode.Substring(4,2);
				partNameLweapon = dicPartsCode.Substring(6,2);
				partNameRweapon = dicPartsCode.Substring(8,2);
			}
			// Branches are tested from 14 down, but the build runs upward: waist at 0, then belly,
			// body, head, thighs, legs, shoulders, upper arms, weapons, and back at 14.
			if(count == 14){
				string killName01;
				if(myBack != null){
					// Instantiate names a clone after its prefab plus "(Clone)", so an old back
					// code of 03 finds the child "03_B(Clone)".
					killName01 = partNameBackOld + "_B(Clone)";
					if (myBack.transform.FindChild (killName01) != null) {
						GameObject hitObject = myBack.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					partNameBackOld = partNameBack;
					string name = "back/" + partNameBack + "_B";
					makeMachine(name, myBack);
				}
				// Last step: the counter resets and the rebuild ends until reBuildSw is cleared
				// again.
				count = 0;
				reBuildSw = true;
				nowBuilding = false;
			}else if(count == 13){
				string killName01;
				if(myRweapon != null){
					killName01 = partNameRweaponOld + "_R(Clone)";
					if (myRweapon.transform.FindChild (killName01) != null) {
						GameObject hitObject = myRweapon.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					partNameRweaponOld = partNameRweapon;
					string name = "weapon/" + partNameRweapon + "_R";
					makeMachine(name, myRweapon);
				}
				count = 14;
			}else if(count == 12){
				string killName01;
				if(myLweapon != null){
					killName01 = partNameLweaponOld + "_L(Clone)";
					if (myLweapon.transform.FindChild (killName01) != null) {
						GameObject hitObject = myLweapon.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					partNameLweaponOld = partNameLweapon;
					string name = "weapon/" + partNameLweapon + "_L";
					makeMachine(name, myLweapon);
				}
				count = 13;
			}else if(count == 11){
				string killName01;
				if(myRuparm != null){
					// The body code drives seven slots (belly, body, head, both shoulders, both
					// upper arms), and partNameBodyOld changes only here at the last of them, so
					// each earlier slot still finds the previous clone by its old name.
					killName01 = partNameBodyOld + "_RU(Clone)";
					if (myRuparm.transform.FindChild (killName01) != null) {
						GameObject hitObject = myRuparm.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					partNameBodyOld = partNameBody;
					string name = "arm/" + partNameBody + "_RU";
					makeMachine(name, myRuparm);
				}
				count = 12;
			}else if(count == 10){
				string killName01;
				if(myLuparm != null){
					killName01 = partNameBodyOld + "_LU(Clone)";
					if (myLuparm.transform.FindChild (killName01) != null) {
						GameObject hitObject = myLuparm.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "arm/" + partNameBody + "_LU";
					makeMachine(name, myLuparm);
				}
				count = 11;
			}else if(count == 9){
				string killName01;
				if(myRShoulder != null){
					killName01 = partNameBodyOld + "_RS(Clone)";
					if (myRShoulder.transform.FindChild (killName01) != null) {
						GameObject hitObject = myRShoulder.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "arm/" + partNameBody + "_RS";
					makeMachine(name, myRShoulder);
				}
				count = 10;
			}else if(count == 8){
				string killName01;
				if(myLShoulder != null){
					killName01 = partNameBodyOld + "_LS(Clone)";
					if (myLShoulder.transform.FindChild (killName01) != null) {
						GameObject hitObject = myLShoulder.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "arm/" + partNameBody + "_LS";
					makeMachine(name, myLShoulder);
				}
				count = 9;
			}else if(count == 7){
				string killName01;
				if(myRleg != null){
					killName01 = partNameLegOld + "_RL(Clone)";
					if (myRleg.transform.FindChild (killName01) != null) {
						GameObject hitObject = myRleg.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					// The leg code drives five slots (waist, both thighs, both legs);
					// partNameLegOld changes only here at the last of them for the same reason as
					// the body code.
					partNameLegOld = partNameLeg;
					string name = "leg/" + partNameLeg + "_RL";
					makeMachine(name, myRleg);
				}
				count = 8;
			}else if(count == 6){
				string killName01;
				if(myLleg != null){
					killName01 = partNameLegOld + "_LL(Clone)";
					if (myLleg.transform.FindChild (killName01) != null) {
						GameObject hitObject = myLleg.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "leg/" + partNameLeg + "_LL";
					makeMachine(name, myLleg);
				}
				count = 7;
			}else if(count == 5){
				string killName01;
				if(myRthigh != null){
					killName01 = partNameLegOld + "_RT(Clone)";
					if (myRthigh.transform.FindChild (killName01) != null) {
						GameObject hitObject = myRthigh.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "leg/" + partNameLeg + "_RT";
					makeMachine(name, myRthigh);
				}
				count = 6;
			}else if(count == 4){
				string killName01;
				if(myLthigh != null){
					killName01 = partNameLegOld + "_LT(Clone)";
					if (myLthigh.transform.FindChild (killName01) != null) {
						GameObject hitObject = myLthigh.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "leg/" + partNameLeg + "_LT";
					makeMachine(name, myLthigh);
				}
				count = 5;
			}else if(count == 3){	//---------------------------------------------------------
				string killName01;
				if(myHead != null){
					killName01 = partNameBodyOld + "_H(Clone)";
					if (myHead.transform.FindChild (killName01) != null) {
						GameObject hitObject = myHead.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "body/" + partNameBody + "_H";
					makeMachine(name, myHead);
				}
				count = 4;
			}else if(count == 2){
				string killName01;
				if(myBody != null){
					killName01 = partNameBodyOld + "_BO(Clone)";
					if (myBody.transform.FindChild (killName01) != null) {
						GameObject hitObject = myBody.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "body/" + partNameBody + "_BO";
					makeMachine(name, myBody);
				}
				count = 3;
			}else if(count == 1){
				string killName01;
				if(myBelly != null){
					killName01 = partNameBodyOld + "_BE(Clone)";
					if (myBelly.transform.FindChild (killName01) != null) {
						GameObject hitObject = myBelly.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "body/" + partNameBody + "_BE";
					makeMachine(name, myBelly);
				}
				count = 2;
			}else if(count == 0){
				string killName01;
				if(myWaist != null){
					killName01 = partNameLegOld + "_W(Clone)";
					if (myWaist.transform.FindChild (killName01) != null) {
						GameObject hitObject = myWaist.transform.FindChild (killName01).gameObject;
						GameObject.DestroyObject (hitObject);
					}
					string name = "leg/" + partNameLeg + "_W";
					makeMachine(name, myWaist);
				}
				count = 1;
			}
		}

		// Spinning is limited to the player's own machine and the two shop ranks, and is skipped
		// in the scene with build index 2.
		if (rank == 0 || rank == 4 || rank == 7) {
			//PCでの回転
			if(Application.loadedLevel != 2){
				// Desktop: while the left button is held, horizontal mouse motion times -6 gives
				// degrees about Y, so a Mouse X of 1 turns the model by -6 degrees.
				if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
					if(Input.GetMouseButton(0)){
						float speed = Input.GetAxis("Mouse X") * -1;
						this.transform.Rotate(new Vector3(0f, speed * 6f,0f));
					}
				}else if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase == TouchPhase.Moved){
						Vector2 move = Input.GetTouch(0).deltaPosition;
						this.transform.Rotate(new Vector3(0f, move.x * -0.3f,0f));
					}
				}
			}
		}	
	}
	void FixedUpdate() {

	}

	//---------------------------------------------------------------------------
	void makeMachine(string name, GameObject parentGo){
		// A missing mount point returns before anything is loaded.
		if(parentGo == null) return;	//nullチェック
		// For example, "back/03_B" loads "parts/back/03_B" from a Resources folder; if no such
		// prefab exists, Resources.Load yields null and the instantiation fails.
		string sourceName = "parts/" + name;
		GameObject go = Instantiate(Resources.Load(sourceName)) as GameObject;
		// The part is parented first and then its local position, rotation and scale are reset, so
		// it sits exactly on the mount point whatever transform the prefab carried.
		go.transform.parent = parentGo.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	//---------------------------------------------------------------------------
}
