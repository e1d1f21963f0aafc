/*
 * Drives one attached part's Animator, trail and spinning sub-transforms from the movement and
 * weapon states of the unit that carries it. Start climbs the hierarchy towards an ancestor named
 * "inner" and then picks one state source by scene. In the "assemble" and "result" scenes that
 * source is assemAnim. Otherwise it is ntPlayerAnimState, with the owner PhotonView and centre
 * Animator, when "inner" has one, or basicCPU on its parent. Every frame, Update reads the boost
 * and sub states from that source and, only in build indices 3 and 5, maps the arm state codes
 * onto fire, reload, snipe, deploy and blade parameters.
 */
using UnityEngine;

public class partsAnim : MonoBehaviour {

	/// <summary>
	/// Ancestor found in Start; each state source and the owner view are looked up on it or on its
	/// parent.
	/// </summary>
	private GameObject waistGo;
	/// <summary>
	/// Set only when the "inner" object has this component. A null here makes Update fall back to
	/// myCPU for boost and skip the index-3 snipe, deploy, blade and jkr branches.
	/// </summary>
	private ntPlayerAnimState aniState;
	private assemAnim assemAnimSc;
	private basicCPU myCPU;
	/// <summary>
	/// Objects switched on and off by the deploy, blade and jkr branches.
	/// </summary>
	public GameObject[] objectSlot = new GameObject[6];
	private Animator anim;
	private Animator centerAnim;
	/// <summary>
	/// When set, boost states only enable or disable the TrailRenderer, and neither the "bst"
	/// parameter nor any boost rotation is touched.
	/// </summary>
	public bool trailRen;
	private TrailRenderer trail;

	private weaponSc wpnSc;

	//ユニット側
	public bool backunit;

	//プレイヤーのアニメーション設定
	public bool fireActL;
	public bool fireActR;
	public bool boostAct;
	public bool reloadL;
	public bool reloadR;
	public bool snipeL;
	public bool snipeR;
	public bool tarantulaSnipe;
	public bool kirishimaBst;
	public bool musashiBst;
	public bool icarusBst;
	public Transform rotRight;
	public Transform rotLeft;
	public Transform rotRight2;
	/// <summary>
	/// Seconds of boost, used by both the kirishima and icarus spin modes and reset to 0 as soon as
	/// the boost state returns to 0.
	/// </summary>
	private float kirishimaTimer;
	public bool bladeL;
	public bool bladeR;
	/// <summary>
	/// Latched when the arm state reaches 4 and cleared when the closing timer ends, so the closing
	/// motion keeps running even after the state code moves on.
	/// </summary>
	private bool bladeSecondMotionSw;
	public bool theEndBlade;
	/// <summary>
	/// Time the blade or deploy state has been held; extra objects appear and spinning starts once
	/// it reaches 0.8 s.
	/// </summary>
	private float bladeDelayTimer;
	/// <summary>
	/// Time since the closing blade motion began; held at 0 on every frame the arm is in state 3.
	/// </summary>
	private float bladeDelayTimer2;
	/// <summary>
	/// Lets sound 22 play once per snipe, deploy or blade activation; re-armed when the snipe state
	/// reaches 7 or the blade state reaches 4.
	/// </summary>
	private bool soundOnce;
	public PhotonView OwnerView;

	public bool JkrEnabled;
	public bool tenkaiL;
	public bool tenkaiR;
	public bool wingDriver;

	void Start () {

		// In build indices 4, 6 and 2 the component stays attached but Update no longer runs; in
		// 8, 10 and 12 the component is removed.
		if(Application.loadedLevel == 4||Application.loadedLevel == 6||Application.loadedLevel == 2){ enabled = false; }
		else if(Application.loadedLevel == 8||Application.loadedLevel == 10||Application.loadedLevel == 12){ Destroy (this); }

		//とりあえず、おてて側はgameobjectを外側のinnerフレームまで登る
		waistGo = transform.parent.gameObject.transform.parent.gameObject;
		if(waistGo.name != "inner"){
			waistGo = waistGo.transform.parent.gameObject;
			if(waistGo.name != "inner"){
				waistGo = waistGo.transform.parent.gameObject;
				if(waistGo.name != "inner"){
					waistGo = waistGo.transform.parent.gameObject;
					if(waistGo.name != "inner"){
						waistGo = waistGo.transform.parent.gameObject;
						if(waistGo.name != "inner"){
							waistGo = waistGo.transform.parent.gameObject;
							if(waistGo.name != "inner"){
								waistGo = waistGo.transform.parent.gameObject;
								if(waistGo.name != "inner"){
									waistGo = waistGo.transform.parent.gameObject;
									if(waistGo.name != "inner"){
										waistGo = waistGo.transform.parent.gameObject;
										if(waistGo.name != "inner"){
											waistGo = waistGo.transform.parent.gameObject;
											if(waistGo.name != "inner"){
												waistGo = waistGo.transform.parent.gameObject;
												if(waistGo.name != "inner"){ waistGo = waistGo.transform.parent.gameObject; }
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}


		// Update repeats this same scene-name test, so Start and Update agree on which source is
		// used.
		if(Application.loadedLevelName == "assemble"||Application.loadedLevelName == "result"){
			assemAnimSc = waistGo.GetComponent<assemAnim>();
		}
		else{
			//中央モジュールのanimator getComponentで格納
			if(waistGo.GetComponent<ntPlayerAnimState>() != null){
				aniState = waistGo.GetComponent<ntPlayerAnimState>();
				// The PhotonView sits on the parent of "inner"; OwnerView.isMine gates the index-3
				// sounds so that only the owning client plays them.
				OwnerView = waistGo.transform.parent.GetComponent<PhotonView>();
				centerAnim = waistGo.GetComponent<Animator>();
			}
			else{
				// Units without ntPlayerAnimState are read through basicCPU on the parent instead,
				// and Update then takes bstState and subState from it.
				myCPU = waistGo.transform.parent.GetComponent<basicCPU>();
			}
		}

		anim = GetComponent<Animator> ();



		if(trailRen == true){ trail = GetComponent<TrailRenderer> (); }
		if(backunit == true){
			// weaponSc is searched for on the parent first, then three levels up if the parent has
			// none.
			wpnSc = transform.parent.gameObject.GetComponent<weaponSc>();
			if(wpnSc == null){
				wpnSc = transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<weaponSc>();
			}
			kirishimaTimer = 0;
		}

		bladeDelayTimer = 0;
		bladeDelayTimer2 = 0;
		soundOnce = false;

	}



	void Update () {

		// bst and sub stay 0 unless boostAct is set, so a backunit part without boostAct always
		// gets "sub" false.
		int bst = 0;
		int sub = 0;

		if(boostAct == true){
			if(Application.loadedLevelName == "assemble"||Application.loadedLevelName == "result"){
				bst = assemAnimSc.moveState;
				sub = assemAnimSc.moveStateFour;
			}
			else if(aniState != null){
				bst = aniState.moveStateOne;
				sub = aniState.moveStateFour;
			}
			else{
				bst = myCPU.bstState;
				sub = myCPU.subState;
			}
			// States 1, 4 and 5 count as boosting and 0 as idle; any other value leaves the trail,
			// "bst" and the rotations exactly as they were on the previous frame.
			if(bst == 1||bst == 4||bst == 5){
				if(trailRen == true){ trail.enabled = true; }
				else{
					anim.SetBool("bst", true);

					// After 0.5 s of boost, rotLeft and rotRight spin in opposite directions about
					// z at 500 degrees per second; musashiBst makes rotRight2 follow rotRight.
					if(kirishimaBst){
						kirishimaTimer += Time.deltaTime;
						if(kirishimaTimer > 0.5f){
						rotLeft.Rotate(0, 0, Time.deltaTime*500f);
						rotRight.Rotate(0, 0, Time.deltaTime*-500f);
						if(musashiBst){ rotRight2.Rotate(0, 0, Time.deltaTime*-500f); }
						}
					}
					else if(icarusBst){
						// The timer stops growing once it passes 1.5 s, so the spin rate about x
						// ramps up from 0 at 0.5 s to about 400 degrees per second. At 1.0 s, for
						// example, the rate is 400*(1.0-0.5) = 200 degrees per second.
						if(kirishimaTimer < 1.5f){ kirishimaTimer += Time.deltaTime; }
						if(kirishimaTimer > 0.5f){
							rotLeft.Rotate(Time.deltaTime*-400f*(kirishimaTimer-0.5f), 0 ,0);
							rotRight.Rotate(Time.deltaTime*-400f*(kirishimaTimer-0.5f), 0 ,0);
							if(musashiBst){ rotRight2.Rotate(Time.deltaTime*-400f*(kirishimaTimer-0.5f), 0 ,0); }
						}
					}
				}
			}
			else if(bst == 0){
				if(trailRen == true){ trail.enabled = false; }
				else{
					anim.SetBool("bst", false);

					if(kirishimaBst){
						kirishimaTimer = 0;
						//localRotationの成分が±0.026(約3度)を超える間は回し続け、戻ったら止める
						if(rotLeft.localRotation.z <= -0.026f ||  0.026f <= rotLeft.localRotation.z){ rotLeft.Rotate(0,0,Time.deltaTime*500f); }
						else{ rotLeft.localRotation = Quaternion.identity; }
						// rotRight and rotRight2 are stopped together, judged by rotRight's angle
						// alone; both keep turning the same way until they fall inside the band,
						// then snap to identity.
						if(rotRight.localRotation.z <= -0.026f ||  0.026f <= rotRight.localRotation.z){
							rotRight.Rotate(0, 0, Time.deltaTime*-500f);
							if(musashiBst){ rotRight2.Rotate(0, 0, Time.deltaTime*-500f); }
						}
						else{ rotRight.localRotation = Quaternion.identity;
							if(musashiBst){ rotRight2.localRotation = Quaternion.identity; }
						}
					}
					else if(icarusBst){
						kirishimaTimer = 0;
						// Icarus parts settle the same way inside the ±0.026 band on x, but at a
						// fixed 400 degrees per second rather than the ramped rate.
						if(rotLeft.localRotation.x <= -0.026f ||  0.026f <= rotLeft.localRotation.x){ rotLeft.Rotate(Time.deltaTime*-400f, 0 ,0); }
						else{ rotLeft.localRotation = Quaternion.identity; }
						if(rotRight.localRotation.x <= -0.026f ||  0.026f <= rotRight.localRotation.x){ rotRight.Rotate(Time.deltaTime*-400f, 0 ,0); }
						else{ rotRight.localRotation = Quaternion.identity; }
					}

				}
			}
		}

		if(backunit == true){
			// While sub is 1, backunitAnimSw on the weapon is also cleared on every frame.
			if(sub == 1){ anim.SetBool("sub", true);
				if(wpnSc != null){ wpnSc.backunitAnimSw = false; }
			}
			else{ anim.SetBool("sub", false); }
		}


		// Index 3 reads ntPlayerAnimState: moveStateTwo drives the left arm and moveStateThree
		// drives the right.
		if(Application.loadedLevel == 3){

			//ライフル
			if(aniState != null){
				if(fireActL){
					// Rifle parts show firing only while their arm is in state 5.
					if(aniState.moveStateTwo == 5){ anim.SetBool("fire", true); }
					else{ anim.SetBool("fire", false); }
				}
				else if(fireActR){
					if(aniState.moveStateThree == 5){ anim.SetBool("fire", true); }
					else{ anim.SetBool("fire", false); }
				}
			}

			if(reloadL){
				// The reload pose shows while the static reload value for that arm is below 1.
				if(btlUImanage.LarmReload < 1){ anim.SetBool("reload", true); }
				else{ anim.SetBool("reload", false); }
			}
			else if(reloadR){
				if(btlUImanage.RarmReload < 1){ anim.SetBool("reload", true); }
				else{ anim.SetBool("reload", false); }
			}


			//スナイパー
			if(aniState != null){
				if(snipeL||snipeR){
					// State 6 sets snipe to 1 and state 7 sets it to 2; any other state drops it
					// to 0. The sound plays once on entering 6 and is re-armed at 7.
					if((aniState.moveStateTwo == 6 && snipeL)||(aniState.moveStateThree ==6 && snipeR)){
						anim.SetInteger("snipe", 1);
						if(soundOnce == false && OwnerView.isMine == true){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
					}
					else if((aniState.moveStateTwo == 7 && snipeL)||(aniState.moveStateThree == 7 && snipeR)){
						anim.SetInteger("snipe", 2);
						soundOnce = false;
					}
					else{ anim.SetInteger("snipe", 0); }
				}
			}



			//タランチュラ輪入
			if(aniState != null){

				if(tenkaiL){
					// State 6 raises "running". With wingDriver set, objectSlot[0] appears after
					// 0.8 s in that state and the sound plays once. State 7 lowers "running" and
					// hides and resets the slot; other states change nothing.
					if(aniState.moveStateTwo == 6){ anim.SetInteger("running", 1);
						if(wingDriver){
							bladeDelayTimer += Time.deltaTime;
							if(bladeDelayTimer >= 0.8f){ objectSlot[0].SetActive(true); }
							if(soundOnce == false && OwnerView.isMine == true){ soundOnce = true; SoundManager.Instance.PlaySE(22); }

						}
					}
					else if(aniState.moveStateTwo == 7){ anim.SetInteger("running", 0);
						if(wingDriver){ objectSlot[0].SetActive(false); bladeDelayTimer = 0; }
					}
				}
				else if(tenkaiR){
					if(aniState.moveStateThree == 6){ anim.SetInteger("running", 1);
						if(wingDriver){
							bladeDelayTimer += Time.deltaTime;
							if(bladeDelayTimer >= 0.8f){ objectSlot[0].SetActive(true); }
							if(soundOnce == false && OwnerView.isMine == true){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
						}
					}
					else if(aniState.moveStateThree == 7){ anim.SetInteger("running", 0);
						if(wingDriver){ objectSlot[0].SetActive(false); bladeDelayTimer = 0; }
					}
				}
			}



			//ブレード
			if(aniState != null){
				if(bladeL){
					// State 3 starts the blade motion. With theEndBlade set, once 0.8 s has passed
					// the slot objects appear and rotLeft spins at 750 degrees per second.
					if(aniState.moveStateTwo == 3){ anim.SetInteger("bdAnim", 1); bladeDelayTimer2 = 0;
						if(theEndBlade){

							bladeDelayTimer += Time.deltaTime;
							if(bladeDelayTimer >= 0.8f){

								objectSlot[0].SetActive(true);
								objectSlot[1].SetActive(true);
								objectSlot[2].SetActive(true);
								objectSlot[3].SetActive(true);
								objectSlot[4].SetActive(true);
								objectSlot[5].SetActive(true);
								objectSlot[6].SetActive(true);
								rotLeft.Rotate(Time.deltaTime*750f, 0, 0);
							}

							if(soundOnce == false && OwnerView.isMine == true){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
						}
					}
					else if(aniState.moveStateTwo == 4){ bladeSecondMotionSw = true; soundOnce = false; }

					// Once latched, the closing motion runs on every frame. For theEndBlade, the
					// spin continues until 1.2 s, when the objects hide and bdAnim drops;
					// bladeDelayTimer2 is then restarted only by state 3. Other blades reset
					// bdAnim and the timer after 1.5 s.
					if(bladeSecondMotionSw == true){
						if(theEndBlade){
							bladeDelayTimer = 0;
							bladeDelayTimer2 += Time.deltaTime;
							if(bladeDelayTimer2 >= 1.2f){

								objectSlot[0].SetActive(false);
								objectSlot[1].SetActive(false);
								objectSlot[2].SetActive(false);
								objectSlot[3].SetActive(false);
								objectSlot[4].SetActive(false);
								objectSlot[5].SetActive(false);
								objectSlot[6].SetActive(false);
								anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false;
								if(rotLeft.localRotation.x <= -3 || 3 <= rotLeft.localRotation.x){ rotLeft.Rotate(Time.deltaTime*750f, 0, 0); }
								else{ rotLeft.localRotation = Quaternion.identity; }
							}
							else{ rotLeft.Rotate(Time.deltaTime*750f, 0, 0); }

						}
						else{
							bladeDelayTimer2 += Time.deltaTime;
							if(bladeDelayTimer2 > 1.5f){ bladeDelayTimer2 = 0; anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false; }
						}
					}
				}
				else if(bladeR){
					// Mirrors the left blade using moveStateThree and rotRight, with the spin
					// direction negated.
					if(aniState.moveStateThree == 3){ anim.SetInteger("bdAnim", 1); bladeDelayTimer2 = 0;
						if(theEndBlade){
							bladeDelayTimer += Time.deltaTime;
							if(bladeDelayTimer >= 0.8f){

								objectSlot[0].SetActive(true);
								objectSlot[1].SetActive(true);
								objectSlot[2].SetActive(true);
								objectSlot[3].SetActive(true);
								objectSlot[4].SetActive(true);
								objectSlot[5].SetActive(true);
								objectSlot[6].SetActive(true);
								rotRight.Rotate(Time.deltaTime*-750f, 0, 0);
							}

							if(soundOnce == false && OwnerView.isMine == true){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
						}
					}
					else if(aniState.moveStateThree == 4){ bladeSecondMotionSw = true; soundOnce = false; }
					if(bladeSecondMotionSw == true){
						if(theEndBlade){
							bladeDelayTimer = 0;
							bladeDelayTimer2 += Time.deltaTime;
							if(bladeDelayTimer2 >= 1.2f){

								objectSlot[0].SetActive(false);
								objectSlot[1].SetActive(false);
								objectSlot[2].SetActive(false);
								objectSlot[3].SetActive(false);
								objectSlot[4].SetActive(false);
								objectSlot[5].SetActive(false);
								objectSlot[6].SetActive(false);
								anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false;
								if(rotRight.localRotation.x <= -3 || 3 <= rotRight.localRotation.x){ rotRight.Rotate(Time.deltaTime*-750f, 0, 0); }
								else{ rotRight.localRotation = Quaternion.identity; }
							}
							else{ rotRight.Rotate(Time.deltaTime*-750f, 0, 0); }
						}
						else{
							bladeDelayTimer2 += Time.deltaTime;
							if(bladeDelayTimer2 > 1.5f){ bladeDelayTimer2 = 0; anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false; }
						}
					}
				}

				//ユーコン受肉
				if(JkrEnabled){
					//タランチュラでの確認
					if(centerAnim.GetInteger("jkr") == 1){
						// A jkr value of 1 on the centre Animator shows objectSlot[0], and any
						// other value hides it. This branch only runs when aniState is set, which
						// also means centerAnim was assigned.
						if(objectSlot[0] != null){ objectSlot[0].SetActive(true); }
					}
					else{
						if(objectSlot[0] != null){ objectSlot[0].SetActive(false); }
					}

					// A jkr value of 2 on the centre maps to jkrState 1 on this part, and any
					// other value maps to 0.
					if(centerAnim.GetInteger("jkr") == 2){ anim.SetInteger("jkrState", 1); }
					else{ anim.SetInteger("jkrState", 0); }
				}
			}






		}





		// Index 5 reads assemAnim and differs from index 3: snipe is reset to 0 on each frame
		// before being overwritten with 1 or 2, and sounds play without an ownership check.
		if(Application.loadedLevel == 5){
			if(snipeL || snipeR){
				anim.SetInteger("snipe", 0);
				if((assemAnimSc.moveStateTwo == 6 && snipeL) || (assemAnimSc.moveStateThree == 6 && snipeR)){
					anim.SetInteger("snipe", 1);
					if(soundOnce == false){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
				}
				if((assemAnimSc.moveStateTwo == 7 && snipeL) || (assemAnimSc.moveStateThree == 7 && snipeR)){
					anim.SetInteger("snipe", 2);
					soundOnce = false;
				}
			}

			//ライフル
			if(fireActL){
				if(assemAnimSc.moveStateTwo == 5){ anim.SetBool("fire", true); }
				else{ anim.SetBool("fire", false); }
			}
			else if(fireActR){
				if(assemAnimSc.moveStateThree == 5){ anim.SetBool("fire", true); }
				else{ anim.SetBool("fire", false); }
			}

			//リロード
			if(reloadL){
				if(btlUImanage.LarmReload < 1){ anim.SetBool("reload", true); }
				else{ anim.SetBool("reload", false); }
			}
			else if(reloadR){
				if(btlUImanage.RarmReload < 1){ anim.SetBool("reload", true); }
				else{ anim.SetBool("reload", false); }
			}

			//ブレード
			if(bladeL){
				// Blade timing matches index 3 but shows no slot objects: theEndBlade only adds
				// the spin after 0.8 s and the one-time sound.
				if(assemAnimSc.moveStateTwo == 3){ anim.SetInteger("bdAnim", 1); bladeDelayTimer2 = 0;
					if(theEndBlade){
						bladeDelayTimer += Time.deltaTime;
						if(bladeDelayTimer >= 0.8f){ rotLeft.Rotate(Time.deltaTime*750f, 0, 0); }
						if(soundOnce == false){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
					}
				}
				else if(assemAnimSc.moveStateTwo == 4){ bladeSecondMotionSw = true; soundOnce = false; }

				if(bladeSecondMotionSw == true){
					if(theEndBlade){
						bladeDelayTimer = 0;
						bladeDelayTimer2 += Time.deltaTime;
						if(bladeDelayTimer2 >= 1.2f){ anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false;
							if(rotLeft.localRotation.x <= -3 || 3 <= rotLeft.localRotation.x){ rotLeft.Rotate(Time.deltaTime*750f, 0, 0); }
							else{ rotLeft.localRotation = Quaternion.identity; }
						}
						else{ rotLeft.Rotate(Time.deltaTime*750f, 0, 0); }
					}
					else{
						bladeDelayTimer2 += Time.deltaTime;
						if(bladeDelayTimer2 > 1.5f){ bladeDelayTimer2 = 0; anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false; }
					}
				}
			}
			else if(bladeR){
				// Mirrors the left blade using moveStateThree and rotRight, with the spin
				// direction negated.
				if(assemAnimSc.moveStateThree == 3){ anim.SetInteger("bdAnim", 1); bladeDelayTimer2 = 0;
					if(theEndBlade){
						bladeDelayTimer += Time.deltaTime;
						if(bladeDelayTimer >= 0.8f){ rotRight.Rotate(Time.deltaTime*-750f, 0, 0); }
						if(soundOnce == false){ soundOnce = true; SoundManager.Instance.PlaySE(22); }
					}
				}
				else if(assemAnimSc.moveStateThree == 4){ bladeSecondMotionSw = true; soundOnce = false; }
				if(bladeSecondMotionSw == true){
					if(theEndBlade){
						bladeDelayTimer = 0;
						bladeDelayTimer2 += Time.deltaTime;
						if(bladeDelayTimer2 >= 1.2f){ anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false;
							if(rotRight.localRotation.x <= -3 || 3 <= rotRight.localRotation.x){ rotRight.Rotate(Time.deltaTime*-750f, 0, 0); }
							else{ rotRight.localRotation = Quaternion.identity; }
						}
						else{ rotRight.Rotate(Time.deltaTime*-750f, 0, 0); }
					}
					else{
						bladeDelayTimer2 += Time.deltaTime;
						if(bladeDelayTimer2 > 1.5f){ bladeDelayTimer2 = 0; anim.SetInteger("bdAnim", 0); bladeSecondMotionSw = false; }
					}
				}
			}
		}
	}
}
