/*
 * Chooses which of several trail objects animates its colour by matching its name against the
 * light colour digit of a part colour string. Start locates the ancestor named "inner", and
 * colorUpdate reads the string from the network owner, a CPU, or local settings. Update calls
 * colorUpdate every half second, only once in scene 3.
 */
using UnityEngine;

public class offTrail : MonoBehaviour {
	private TrailRenderer myTrail;

	private string trailColorCode;
	private string myColorCode;

	private GameObject innerGo;

	private PhotonView myPV;

	private float timer;

	private partsAnim paSc;

	void Start () {
		// Scenes 2, 4 and 6 disable Update, and scenes 8, 10 and 12 remove the component. Start
		// itself continues either way.
		if(Application.loadedLevel == 4 || Application.loadedLevel == 6 || Application.loadedLevel == 2){
			enabled = false;
		}else if(Application.loadedLevel == 8 || Application.loadedLevel == 10 || Application.loadedLevel == 12){
			Destroy(this);
		}
		// The TrailRenderer is switched off regardless of scene; only partsAnim is toggled
		// afterwards.
		myTrail = this.GetComponent<TrailRenderer>();
		myTrail.enabled = false;
		paSc = this.gameObject.GetComponent<partsAnim>();
		
		// innerを探す
		if(this.transform.parent.gameObject.name != "inner"){
			// Climbs up to a fixed number of parent levels, stopping at the first ancestor named
			// "inner". If the direct parent is already "inner", innerGo is not assigned.
			innerGo = this.transform.parent.gameObject;
			if(innerGo.name != "inner"){
				innerGo = innerGo.transform.parent.gameObject;
				if(innerGo.name != "inner"){
					innerGo = innerGo.transform.parent.gameObject;
					if(innerGo.name != "inner"){
						innerGo = innerGo.transform.parent.gameObject;
						if(innerGo.name != "inner"){
							innerGo = innerGo.transform.parent.gameObject;
							if(innerGo.name != "inner"){
								innerGo = innerGo.transform.parent.gameObject;
								if(innerGo.name != "inner"){
									innerGo = innerGo.transform.parent.gameObject;
									if(innerGo.name != "inner"){
										innerGo = innerGo.transform.parent.gameObject;
										if(innerGo.name != "inner"){
											innerGo = innerGo.transform.parent.gameObject;
											if(innerGo.name != "inner"){
												innerGo = innerGo.transform.parent.gameObject;
												if(innerGo.name != "inner"){
													innerGo = innerGo.transform.parent.gameObject;
													if(innerGo.name != "inner"){
														innerGo = innerGo.transform.parent.gameObject;
														if(innerGo.name != "inner"){
															innerGo = innerGo.transform.parent.gameObject;
															if(innerGo.name != "inner"){
																innerGo = innerGo.transform.parent.gameObject;
																if(innerGo.name != "inner"){
																	innerGo = innerGo.transform.parent.gameObject;
																	if(innerGo.name != "inner"){
																		innerGo = innerGo.transform.parent.gameObject;
																		if(innerGo.name != "inner"){
																			innerGo = innerGo.transform.parent.gameObject;
																			if(innerGo.name != "inner"){
																				innerGo = innerGo.transform.parent.gameObject;
																				if(innerGo.name != "inner"){
																					innerGo = innerGo.transform.parent.gameObject;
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
										}
									}
								}
							}
						}
					}
				}
			}
		}

		timer = 0.0f;
	}
	
	void Update () {
		timer += Time.deltaTime;
		// Runs colorUpdate every 0.5 s with overshoot discarded.
		if(timer >= 0.5f){
			colorUpdate();
			timer = 0.0f;
			// In scene 3 one colour pass is enough, so the component disables itself after the
			// first run.
			if(Application.loadedLevel == 3){
				enabled = false;
			}
		}
	}

	void colorUpdate(){
		// colorCode
		if(Application.loadedLevel == 3){
			// In scene 3 a networked player's colour comes from its owner's "col" custom property.
			if(PhotonView.Get(innerGo) != null){
				myPV = PhotonView.Get(innerGo);
				myColorCode = myPV.owner.customProperties["col"].ToString();
			}else{
				// Without a PhotonView, the colour string comes from the basicCPU one level above
				// inner.
				myColorCode = innerGo.transform.parent.GetComponent<basicCPU>().ptColor;
			}
		}else{
			// Outside scene 3, the local player's own selection is used.
			myColorCode = varMan.prtsColor;
		}


		// 彩色有効化
		trailColorCode = myColorCode.Substring(6,1);
		// Only the trail whose name is "trail0" plus the digit keeps partsAnim enabled; a code of
		// "3" enables it on trail03 and disables it on the others. Characters outside 1 to 8 leave
		// partsAnim unchanged.
		if(trailColorCode == "1"){
			if(this.gameObject.name == "trail01"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "2"){
			if(this.gameObject.name == "trail02"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "3"){
			if(this.gameObject.name == "trail03"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "4"){
			if(this.gameObject.name == "trail04"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "5"){
			if(this.gameObject.name == "trail05"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "6"){
			if(this.gameObject.name == "trail06"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "7"){
			if(this.gameObject.name == "trail07"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}else if(trailColorCode == "8"){
			if(this.gameObject.name == "trail08"){
				paSc.enabled = true;
			}else{
				paSc.enabled = false;
			}
		}
	}
}
