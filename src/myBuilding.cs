/*
 * Assembles a machine from prefab parts, one part per tenth of a second. Start picks a
 * ten-character parts code and splits it into five two-character codes. The code comes from the
 * owner's Photon "parts" property, or from the basicCPU fields for CPU machines. At graphic
 * quality 0, other players' and CPU machines use a fixed code instead. Update then walks a
 * fifteen-step schedule, and each step calls makeMachine to place one part under its slot object.
 */
using UnityEngine;

public class myBuilding : Photon.MonoBehaviour {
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
	/// count is the next schedule step (0 is the waist, 14 the back), timer is seconds since
	/// loading began, and runOnce stops the schedule once the back is placed.
	/// </summary>
	private int count = 0;
	private bool runOnce = false;
	private float timer = 0.0f;

	private string partNameBack;
	private string partNameBody;
	private string partNameLeg;
	private string partNameRweapon;
	private string partNameLweapon;

	private PhotonPlayer netPlayer;
	private string partsCode;

	private GameObject innerObj;

	public bool cpuBuild = false;

	void Start () {
		if(!cpuBuild){
			netPlayer = photonView.owner;

			if (photonView.isMine) {

				partsCode = netPlayer.customProperties ["parts"].ToString ();

			} else {

				if(config.graphicQuality == 0){
					partsCode = "0101010101";
				}
				else{
					partsCode = netPlayer.customProperties["parts"].ToString();
				}
			}
		}
		else{//CPU用のやつ
			basicCPU cpuScript = GetComponent<basicCPU>();
			if(config.graphicQuality == 0){
				partsCode = "0101010101";
			}
			else{
				partsCode = cpuScript.ptBody + cpuScript.ptLeg + cpuScript.ptBack + cpuScript.ptLarm + cpuScript.ptRarm;
			}
		}
		
		// partsCode must be at least ten characters long or Substring throws. The CPU pieces are
		// joined in body, leg, back, left-arm, right-arm order, so each piece lands in its
		// matching slice here.
		partNameBody = partsCode.Substring(0, 2);
		partNameLeg = partsCode.Substring(2, 2);
		partNameBack = partsCode.Substring(4, 2);
		partNameLweapon = partsCode.Substring(6, 2);
		partNameRweapon = partsCode.Substring(8, 2);
		// Requires a child named "inner", which is shrunk to 0.4 on every axis.
		innerObj = transform.FindChild("inner").gameObject;
		innerObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
	}

	void Update () {
//		以下、徐々にパーツ読み込みのプログラム
		if (!runOnce) {
			timer += Time.deltaTime;
			//back
			if (timer >= 1.5f && count == 14) {//0.1秒づつずらして読み込んでいく
				string loadAdress = "back/" + partNameBack + "_B";
				makeMachine (loadAdress, myBack);
				count = 0;
				timer = 0.0f;
				runOnce = true;
				
			} else if (timer >= 1.4f && count == 13) {
				string loadAdress = "weapon/" + partNameRweapon + "_R";
				makeMachine (loadAdress, myRweapon);
				count = 14;
			} else if (timer >= 1.3f && count == 12) {
				string loadAdress = "weapon/" + partNameLweapon + "_L";
				makeMachine (loadAdress, myLweapon);

				count = 13;
			} else if (timer >= 1.2f && count == 11) {
				// Shoulders and upper arms follow the body code, not the weapon codes: body "03"
				// gives "arm/03_RU".
				string loadAdress = "arm/" + partNameBody + "_RU";
				makeMachine (loadAdress, myRuparm);
				
				count = 12;
			} else if (timer >= 1.1f && count == 10) {
				string loadAdress = "arm/" + partNameBody + "_LU";
				makeMachine (loadAdress, myLuparm);

				count = 11;
			} else if (timer >= 1.0f && count == 9) {
				string loadAdress = "arm/" + partNameBody + "_RS";
				makeMachine (loadAdress, myRShoulder);

				count = 10;
			} else if (timer >= 0.9f && count == 8) {
				string loadAdress = "arm/" + partNameBody + "_LS";
				makeMachine (loadAdress, myLShoulder);

				count = 9;
			} else if (timer >= 0.8f && count == 7) {
				string loadAdress = "leg/" + partNameLeg + "_RL";
				makeMachine (loadAdress, myRleg);
				count = 8;
			} else if (timer >= 0.7f && count == 6) {
				string loadAdress = "leg/" + partNameLeg + "_LL";
				makeMachine (loadAdress, myLleg);

				count = 7;
			} else if (timer >= 0.6f && count == 5) {
				string loadAdress = "leg/" + partNameLeg + "_RT";
				makeMachine (loadAdress, myRthigh);

				count = 6;
			} else if (timer >= 0.5f && count == 4) {
				string loadAdress = "leg/" + partNameLeg + "_LT";
				makeMachine (loadAdress, myLthigh);

				count = 5;
			} else if (timer >= 0.4f && count == 3) {
				string loadAdress = "body/" + partNameBody + "_H";
				makeMachine (loadAdress, myHead);
				count = 4;
			} else if (timer >= 0.3f && count == 2) {
				string loadAdress = "body/" + partNameBody + "_BO";
				makeMachine (loadAdress, myBody);

				count = 3;
			} else if (timer >= 0.2f && count == 1) {
				string loadAdress = "body/" + partNameBody + "_BE";
				makeMachine (loadAdress, myBelly);
                
				count = 2;
			} else if (timer >= 0.1f && count == 0) {
				string loadAdress = "leg/" + partNameLeg + "_W";
				makeMachine (loadAdress, myWaist);

				count = 1;
			}
		}
	}

	/// <summary>
	/// Loads "parts/" + name from Resources (e.g. "parts/leg/02_W") and instantiates it under
	/// parentGo. It then resets local position, rotation and scale so the part sits on the slot's
	/// origin.
	/// </summary>
	private void makeMachine (string name, GameObject parentGo) {
		string path = "parts/" + name;

		GameObject pt = Instantiate (Resources.Load (path)) as GameObject;
		pt.transform.parent = parentGo.transform;
		pt.transform.localPosition = Vector3.zero;
		pt.transform.localRotation = Quaternion.identity;
		pt.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

	}
}
