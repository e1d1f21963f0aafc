/*
 * Recolors the parts of this mesh from a color code string, rechecked about once a second. Start
 * finds the ancestor object named inner. preColorUpdate then reads the code from a source chosen
 * by the loaded scene index: a networked owner's custom properties, a CPU player's script, a
 * ranked player, or varMan.prtsColor. colorUpdate applies the code only when it differs from the
 * last applied code in myColorCodeBack. In scene 3 whole material slots are replaced; elsewhere
 * only their texture offsets are copied.
 */
using UnityEngine;

public class colorChange : Photon.MonoBehaviour {
	private MeshRenderer myMesh;
	private Material[] myMaterials;

	/// <summary>
	/// Code read on the latest check; emptied in Start so the rank lookups in scene 4 keep running
	/// until a code is found.
	/// </summary>
	private string myColorCode;
	/// <summary>
	/// Last code applied by colorUpdate; it starts null, so the first check always differs and
	/// applies the colors.
	/// </summary>
	private string myColorCodeBack;

	private GameObject innerGo;

	private PhotonView myPV;

	private float timer;

	private assemBuild abSc;

	void Awake () {
	}

	void Start () {
		
		// innerを探す
		if(this.transform.parent.gameObject.name != "inner"){
			// Walks up the parents until one is named inner, testing only a fixed depth; if none
			// matches within it, innerGo is left at the highest ancestor reached.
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
				}
			}
		}else{ innerGo = this.transform.parent.gameObject; }

		// The timer starts at zero, so the first color check comes about one second after Start.
		timer = 0.0f;
		myColorCode = string.Empty;

	}
	
	void Update () {
		timer += Time.deltaTime;
		if(timer >= 1.0f){
			preColorUpdate();
			if(myColorCodeBack != myColorCode){
				colorUpdate();
			}
			timer = 0.0f;
			// In scene 3 the component turns itself off after its first check, so colors there are
			// set once.
			if(Application.loadedLevel == 3){
				enabled = false;
			}
		}
	}

	void preColorUpdate(){
		// colorCode 取得
		if(Application.loadedLevel == 3){
			// A PhotonView on inner marks a networked player: use the shared color when
			// config.simpleRacingColor is set, else the owner's col property. Without one, the
			// code comes from basicCPU on inner's parent.
			if(PhotonView.Get(innerGo) != null){
				if(config.simpleRacingColor){
					myColorCode = varMan.prtsColor;
				}else{
					myPV = PhotonView.Get(innerGo);
					myColorCode = myPV.owner.customProperties["col"].ToString();
				}
			}else{
				myColorCode = innerGo.transform.parent.GetComponent<basicCPU>().ptColor;
			}
		}else if(Application.loadedLevel == 4){
			abSc = innerGo.transform.parent.GetComponent<assemBuild>();
			// Ranks 1 to 3 take the col property of the player whose rank property matches. The
			// search runs only while no code is held, and if several players share the rank, the
			// last one in playerList wins. Other ranks use varMan.prtsColor.
			if(abSc.rank == 1){
				if(myColorCode == string.Empty){
					foreach(PhotonPlayer pp in PhotonNetwork.playerList){
						string myRankTemp = pp.customProperties["rank"].ToString();
						int myRank = int.Parse(myRankTemp);
						if(myRank == 1){
							myColorCode = pp.customProperties["col"].ToString();
						}
					}
				}
			}else if(abSc.rank == 2){
				if(myColorCode == string.Empty){
					foreach(PhotonPlayer pp in PhotonNetwork.playerList){
						string myRankTemp = pp.customProperties["rank"].ToString();
						int myRank = int.Parse(myRankTemp);
						if(myRank == 2){
							myColorCode = pp.customProperties["col"].ToString();
						}
					}
				}
			}else if(abSc.rank == 3){
				if(myColorCode == string.Empty){
					foreach(PhotonPlayer pp in PhotonNetwork.playerList){
						string myRankTemp = pp.customProperties["rank"].ToString();
						int myRank = int.Parse(myRankTemp);
						if(myRank == 3){
							myColorCode = pp.customProperties["col"].ToString();
						}
					}
				}
			}else{
				myColorCode = varMan.prtsColor;
			}
		}else{
			myColorCode = varMan.prtsColor;
		}
	}

	void colorUpdate(){
		// 色置き換え
		Vector2 baseTextureOffset = Vector2.zero;
		Material myMetTemp;
		// The code must hold at least seven characters: three two-character pairs, then one
		// character. For example, 0102031 gives c01 for col2, c02 for col1, c03 for col3 and lc01
		// for col4.
		string tex01Str = myColorCode.Substring(0,2);
		string tex02Str = myColorCode.Substring(2,2);
		string tex03Str = myColorCode.Substring(4,2);
		string tex04Str = myColorCode.Substring(6,1);

		// Reading materials returns this renderer's own copies, which Unity names with an
		// (Instance) suffix; the slot names checked below rely on that.
		myMesh = this.GetComponent<MeshRenderer>();
		myMaterials = myMesh.materials;

		if(Application.loadedLevel == 3){
			// Scene 3 replaces each matching slot outright with the material loaded from
			// Resources.
			for(int i = 0; i < myMaterials.Length; i++){
				if(myMaterials[i].name == "col2 (Instance)"){
					myMaterials[i] = Resources.Load("material/c" + tex01Str) as Material;
				}else if(myMaterials[i].name == "col1 (Instance)"){
					myMaterials[i] = Resources.Load("material/c" + tex02Str) as Material;
				}else if(myMaterials[i].name == "col3 (Instance)"){
					myMaterials[i] = Resources.Load("material/c" + tex03Str) as Material;
				}else if(myMaterials[i].name == "col4 (Instance)"){
					myMaterials[i] = Resources.Load("material/lc0" + tex04Str) as Material;
				}
			}
		}else{
			// Elsewhere the existing materials stay in place, and only the loaded material's
			// mainTextureOffset is copied onto the matching slot.
			for(int i = 0; i < myMaterials.Length; i++){
				if(myMaterials[i].name == "col2 (Instance)"){
					myMetTemp = Resources.Load("material/c" + tex01Str) as Material;
					baseTextureOffset = myMetTemp.mainTextureOffset;
					this.GetComponent<Renderer>().materials[i].mainTextureOffset = baseTextureOffset;
				}else if(myMaterials[i].name == "col1 (Instance)"){
					myMetTemp = Resources.Load("material/c" + tex02Str) as Material;
					baseTextureOffset = myMetTemp.mainTextureOffset;
					this.GetComponent<Renderer>().materials[i].mainTextureOffset = baseTextureOffset;
				}else if(myMaterials[i].name == "col3 (Instance)"){
					myMetTemp = Resources.Load("material/c" + tex03Str) as Material;
					baseTextureOffset = myMetTemp.mainTextureOffset;
					this.GetComponent<Renderer>().materials[i].mainTextureOffset = baseTextureOffset;

				}else if(myMaterials[i].name == "col4 (Instance)"){
					myMetTemp = Resources.Load("material/lc0" + tex04Str) as Material;
					baseTextureOffset = myMetTemp.mainTextureOffset;
					this.GetComponent<Renderer>().materials[i].mainTextureOffset = baseTextureOffset;
				}
			}
		}

		// Writing the array back is what makes the scene 3 replacements take effect on the
		// renderer.
		myMesh.materials = myMaterials;

		// Recording the applied code lets Update skip recoloring until the code changes.
		myColorCodeBack = myColorCode;

	}
}
