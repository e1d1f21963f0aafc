/*
 * Shows an assembled machine built from part keys read from varMan, and lets the player spin it
 * about its vertical axis. Start records the two-character name of each part group (body, leg,
 * back, left weapon, right weapon). While reBuildSw is false, each Update call swaps exactly one
 * of fifteen mount points and advances count, so a full rebuild takes fifteen frames. Each swap
 * destroys the clone made from the previous key and instantiates the prefab for the current key
 * through makeMachine. After the rebuild steps, every frame applies mouse or touch rotation,
 * chosen by config.chgPlat.
 */
using UnityEngine;

public class resultBuild : MonoBehaviour {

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
	/// Rebuild step index, 0 to 14; it starts at 0 by default, so the first rebuild begins with the
	/// waist.
	/// </summary>
	int count;
	/// <summary>
	/// While false, Update performs one rebuild step per frame; the final step (back) sets it true
	/// again.
	/// </summary>
	public bool reBuildSw;
	public bool nowBuilding;

	string partNameBack;
	string partNameBody;
	string partNameLeg;
	string partNameRweapon;
	string partNameLweapon;

	/// <summary>
	/// Keys of the parts currently attached; they build the "(Clone)" child names that must be
	/// destroyed before the new prefab is attached.
	/// </summary>
	string partNameBackOld;
	string partNameBodyOld;
	string partNameLegOld;
	string partNameRweaponOld;
	string partNameLweaponOld;

	PhotonPlayer netPlayer;

	string partsCode;
	
	float mpos01;
	float mpos02;

	public int rank;

	// Use this for initialization
	void Start () {
		//---部品名を部品キーから切り出す
		partNameBody   = varMan.prtsBody.Substring(0,2);
		partNameLeg    = varMan.prtsLeg.Substring(0,2);
		partNameBack   = varMan.prtsBack.Substring(0,2);
		partNameLweapon= varMan.prtsLarm.Substring(0,2);
		partNameRweapon= varMan.prtsRarm.Substring(0,2);
		
		//---エディット直前の部品名を記憶しておく
		partNameBodyOld    = partNameBody;
		partNameLegOld     = partNameLeg;
		partNameBackOld    = partNameBack;
		partNameLweaponOld = partNameLweapon;
		partNameRweaponOld = partNameRweapon;
		
		// Zero global gravity keeps instantiated parts from falling away from their mount points.
		Physics.gravity = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {

		if( !reBuildSw ){
			nowBuilding = true;
	
			// Keys are re-read every step, so a change to varMan during a rebuild is used by the
			// steps that have not yet run.
			partNameBody   = varMan.prtsBody.Substring(0,2);
			partNameLeg    = varMan.prtsLeg.Substring(0,2);
			partNameBack   = varMan.prtsBack.Substring(0,2);
			partNameLweapon= varMan.prtsLarm.Substring(0,2);
			partNameRweapon= varMan.prtsRarm.Substring(0,2);
	
			
			string loadName;
			string destroyName;
			GameObject destroyGo;
			
			// Steps run in order 0 to 14: waist, belly, body, head, thighs, legs, shoulders, upper
			// arms, weapons, back; each case sets count to the next step.
			switch (count){
			case 14:
				//---背中の削除
				destroyName = partNameBackOld + "_B(Clone)";
				if( myBack.transform.FindChild(destroyName) != null ){
					destroyGo = myBack.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				
				//---再生成する
				partNameBackOld = partNameBack;
				loadName = "back/" + partNameBack + "_B";
				makeMachine( loadName, myBack );
				// Last step: resets the cycle and marks the build finished.
				count = 0;
				reBuildSw = true;
				nowBuilding = false;
				break;
					
			case 13:
				//---右武器の削除
				destroyName = partNameRweaponOld + "_R(Clone)";
				if( myRweapon.transform.FindChild(destroyName) != null ){
					destroyGo = myRweapon.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				partNameRweaponOld = partNameRweapon;
				loadName = "weapon/" + partNameRweapon + "_R";
				makeMachine( loadName, myRweapon );
				count = 14;
				break;
					
			case 12:
				//---左武器の削除
				destroyName = partNameLweaponOld + "_L(Clone)";
				if( myLweapon.transform.FindChild(destroyName) != null ){
					destroyGo = myLweapon.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				partNameLweaponOld = partNameLweapon;
				loadName = "weapon/" + partNameLweapon + "_L";
				makeMachine( loadName, myLweapon );
				count = 13;
				break;
					
			case 11:
				//---右上腕の削除
				destroyName = partNameBodyOld + "_RU(Clone)";
				if( myRuparm.transform.FindChild(destroyName) != null ){
					destroyGo = myRuparm.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				partNameBodyOld = partNameBody;
				loadName = "arm/" + partNameBody + "_RU";
				makeMachine( loadName, myRuparm );
				count = 12;
				break;
					
			case 10:
				//---左上腕の削除
				destroyName = partNameBodyOld + "_LU(Clone)";
				if( myLuparm.transform.FindChild(destroyName) != null ){
					destroyGo = myLuparm.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "arm/" + partNameBody + "_LU";
				makeMachine( loadName, myLuparm );
				count = 11;
				break;	

			case 9:
				//---右肩の削除
				destroyName = partNameBodyOld + "_RS(Clone)";
				if( myRShoulder.transform.FindChild(destroyName) != null ){
					destroyGo = myRShoulder.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				
				//---再生成する
				loadName = "arm/" + partNameBody + "_RS";
				makeMachine( loadName, myRShoulder );
				count = 10;
				break;
					
			case 8:
				//---左肩の削除
				destroyName = partNameBodyOld + "_LS(Clone)";
				if( myLShoulder.transform.FindChild(destroyName) != null ){
					destroyGo = myLShoulder.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "arm/" + partNameBody + "_LS";
				makeMachine( loadName, myLShoulder );
				count = 9;
				break;
					
			case 7:
				//---右太ももの削除
				destroyName = partNameLegOld + "_RL(Clone)";
				if( myRleg.transform.FindChild(destroyName) != null ){
					destroyGo = myRleg.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				
				//---再生成する
				partNameLegOld = partNameLeg;
				loadName = "leg/" + partNameLeg + "_RL";
				makeMachine( loadName, myRleg );
				count = 8;
				break;
					
			case 6:
				//---左太ももの削除
				destroyName = partNameLegOld + "_LL(Clone)";
				if( myLleg.transform.FindChild(destroyName) != null ){
					destroyGo = myLleg.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "leg/" + partNameLeg + "_LL";
				makeMachine( loadName, myLleg );
				count = 7;
				break;
					
			case 5:
				//---右脚の削除
				destroyName = partNameLegOld + "_RT(Clone)";
				if( myRthigh.transform.FindChild(destroyName) != null ){
					destroyGo = myRthigh.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "leg/" + partNameLeg + "_RT";
				makeMachine( loadName, myRthigh );
				count = 6;
				break;
					
			case 4:
				//---左脚の削除
				destroyName = partNameLegOld + "_LT(Clone)";
				if( myLthigh.transform.FindChild(destroyName) != null ){
					destroyGo = myLthigh.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "leg/" + partNameLeg + "_LT";
				makeMachine( loadName, myLthigh );
				count = 5;
				break;

			case 3:
				//---頭部の削除
				destroyName = partNameBodyOld + "_H(Clone)";
				if( myHead.transform.FindChild(destroyName) != null ){
					destroyGo = myHead.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "body/" + partNameBody + "_H";
				makeMachine( loadName, myHead );
				count = 4;
				break;
					
			case 2:
				//---胴体の削除
				destroyName = partNameBodyOld + "_BO(Clone)";
				if( myBody.transform.FindChild(destroyName) != null ){
					destroyGo = myBody.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "body/" + partNameBody + "_BO";
				makeMachine( loadName, myBody );
				count = 3;
				break;
				
			case 1:
				//---腹部の削除
				destroyName = partNameBodyOld + "_BE(Clone)";
				if( myBelly.transform.FindChild(destroyName) != null ){
					destroyGo = myBelly.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "body/" + partNameBody + "_BE";
				makeMachine( loadName, myBelly );
				count = 2;
				break;
					
			case 0:
				//---腰部の削除
				destroyName = partNameLegOld + "_W(Clone)";
				if( myWaist.transform.FindChild(destroyName) != null ){
					destroyGo = myWaist.transform.FindChild(destroyName).gameObject;
					DestroyObject(destroyGo);
				}
				//---再生成する
				loadName = "leg/" + partNameLeg + "_W";
				makeMachine( loadName, myWaist );
				count = 1;
				break;
			}
		}


		
		if( config.chgPlat == 0 ){
			// Mouse drag: horizontal motion becomes a reversed yaw; for example, a Mouse X of 0.5
			// gives -0.5 * 6 = -3 degrees this frame.
			if ( Input.GetMouseButton(0) ){	//---マウス入力
				float mpos =  Input.GetAxis("Mouse X") * -1;
				
				transform.Rotate( new Vector3(0,mpos*6,0) );	
			}
		}else{
		if(Input.touchCount > 0){
				
			// Only the first touch counts, and only while it moves; a 2-pixel horizontal delta
			// turns the machine by 2 * 15 = 30 degrees.
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
					Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
					transform.Rotate( new Vector3(0,deltaPos.x*15,0) );	
			}
				
		}
		
		}
		
	}
	
	void FixedUpdate () {

	}






	/// <summary>
	/// Loads "parts/" + name from Resources, so a name such as "leg/AB_W" resolves to
	/// "parts/leg/AB_W".
	/// </summary>
	void makeMachine( string name,GameObject parentGo )
	{
		//---部品を生成して親の子にする
		string makepartName;
		makepartName = "parts/" + name;
		
		GameObject prefabGO = Instantiate(Resources.Load(makepartName)) as GameObject;
		// Resetting local position, rotation and scale after parenting places the part exactly on
		// the mount, whatever transform the prefab was saved with.
		prefabGO.transform.parent   = parentGo.transform;
		prefabGO.transform.localPosition= Vector3.zero;
		prefabGO.transform.localRotation= Quaternion.identity;
		prefabGO.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

	}

}
