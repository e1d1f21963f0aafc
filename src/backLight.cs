/*
 * Shows a billboarded back light on the locally owned player and tints it by the light colour
 * digit of the local part colour string. Start finds the owning PhotonView three parents up and
 * picks a texture cell once. Update then shows or hides the light from the shared animation state
 * and mirrors the global ORSw flag onto orGo every frame.
 */
using UnityEngine;

public class backLight : Photon.MonoBehaviour {
	public GameObject mainCam;
	public PhotonView myPV;
	private ntPlayerAnimState myAnimState;
	public GameObject mainGo;
	private string lightCol;

	public GameObject orGo;

	void Start () {
		// The PhotonView sits on the great-grandparent, so this only works while the object stays
		// exactly three levels under the networked root.
		myPV = PhotonView.Get(this.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject);

		// 自分のものであるかをチェック
		if(!myPV.isMine){
			this.gameObject.SetActive(false);
		}

		// The animation state is read from the grandparent, one level below the PhotonView owner;
		// Update reads it every frame.
		myAnimState = this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<ntPlayerAnimState>();

		// Takes the seventh character of the combined colour string that paintBtn assembles from
		// the main, sub, frame and light names.
		lightCol = varMan.prtsColor.Substring(6,1);

		// Offsets step by 0.25 across and 0.5 up, so each digit selects one cell of a four-by-two
		// texture grid; "7" and "8" share (0.5, 0.5), and any other character leaves the offset
		// untouched. Writing sharedMaterial changes every renderer that uses this material, not
		// just this one.
		if(lightCol == "1"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.25f, 0.0f);
		}else if(lightCol == "2"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.00f, 0.5f);
		}else if(lightCol == "3"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.25f, 0.5f);
		}else if(lightCol == "4"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.00f, 0.0f);
		}else if(lightCol == "5"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.5f, 0.0f);
		}else if(lightCol == "6"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.75f, 0.0f);
		}else if(lightCol == "7"){
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.5f, 0.5f);
		}else if(lightCol == "8"){ // boss
			mainGo.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0.5f, 0.5f);
		}
	}
	
	void Update () {
		// Only move states 1, 4 and 5 show the light; every other state hides it.
		if(myAnimState.moveStateOne == 1 || myAnimState.moveStateOne == 4 || myAnimState.moveStateOne == 5){
			mainGo.SetActive(true);
			// Pointing forward along the camera-to-light direction makes the sprite face the same
			// way the camera looks.
			this.transform.rotation = Quaternion.LookRotation(this.transform.position - mainCam.transform.position);
		}else{
			mainGo.SetActive(false);
		}

		// オーバーリミット
		if(btlUImanage.ORSw){
			// The overlimit effect simply follows the global switch each frame.
			orGo.SetActive(true);
		}else{
			orGo.SetActive(false);
		}
	}

}
