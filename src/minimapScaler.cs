/*
 * Sets the minimap's uniform scale once from the selected map code, using a separate table for
 * boss races, then disables itself. Codes with no branch leave the scale as it was.
 */
using UnityEngine;

public class minimapScaler : MonoBehaviour {

	public bool bossMap;

	void Start () {

		// Codes 1 to 6, 9 and 11 match the boss table; 10 gets 140 here against 50 there, and 8
		// and 12 have sizes only here.
		if (!bossMap) {
			if (varMan.selectMapCode == "1") {
				gameObject.transform.localScale = new Vector3 (130f, 130f, 130f);
			} else if (varMan.selectMapCode == "2" || varMan.selectMapCode == "3" ) {
				gameObject.transform.localScale = new Vector3 ( 170f,170f,170f );
			} else if (varMan.selectMapCode == "4" || varMan.selectMapCode == "5") {
				gameObject.transform.localScale = new Vector3 (220f,220f,220f);
			} else if (varMan.selectMapCode == "6") {
				gameObject.transform.localScale = new Vector3 (130f,130f,130f);
			} else if (varMan.selectMapCode == "7" || varMan.selectMapCode == "8") {
				gameObject.transform.localScale = new Vector3 (210f,210f,210f);
			} else if (varMan.selectMapCode == "9") {
				gameObject.transform.localScale = new Vector3 (390f,390f,390f);
			} else if (varMan.selectMapCode == "11") {
				gameObject.transform.localScale = new Vector3 (100f,100f,100f);
			} else if(varMan.selectMapCode == "10"){
				gameObject.transform.localScale = new Vector3 (140f,140f,140f);
			} else if(varMan.selectMapCode == "12"){
				gameObject.transform.localScale = new Vector3 (300f,300f,300f);
			}
		} else {
			//ボスレース
			if (varMan.selectMapCode == "1") {
				// In boss races code 7 matches an empty branch, so its scale stays unchanged, as
				// with code 8 or 12.
				gameObject.transform.localScale = new Vector3 (130f, 130f, 130f);
			} else if (varMan.selectMapCode == "2" || varMan.selectMapCode == "3" ) {
				gameObject.transform.localScale = new Vector3 ( 170f,170f,170f );
			} else if (varMan.selectMapCode == "4" || varMan.selectMapCode == "5") {
				gameObject.transform.localScale = new Vector3 (220f,220f,220f);
			} else if (varMan.selectMapCode == "6") {
				gameObject.transform.localScale = new Vector3 (130f,130f,130f);
			} else if (varMan.selectMapCode == "7") {
			} else if (varMan.selectMapCode == "9") {
				gameObject.transform.localScale = new Vector3 (390f,390f,390f);
			} else if (varMan.selectMapCode == "11") {
				gameObject.transform.localScale = new Vector3 (100f,100f,100f);
			} else if(varMan.selectMapCode == "10"){
				gameObject.transform.localScale = new Vector3 (50f,50f,50f);
			}

		}
		// The scale is fixed for the scene, so no per-frame work is needed.
		this.enabled = false;
	}

	void Update () {
	
	}
}
