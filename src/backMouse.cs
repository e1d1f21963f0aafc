/*
 * Registers this marker with the weapon script two parents up, either a player weaponSc or a
 * cpuWeapon, so that script can use its position.
 */
using UnityEngine;

public class backMouse : MonoBehaviour {
	void Start () {
		// training中は消す
		if(Application.loadedLevel == 4 || Application.loadedLevel == 10){
			enabled = false;
			return;
		}
	
		// A player weapon takes precedence; the CPU weapon is tried only when no weaponSc is
		// present.
		if(this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<weaponSc>() != null){
			weaponSc scp = this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<weaponSc>();
			scp.backunitMouse = this.gameObject;
		}else{
			// If neither script exists, nothing is registered.
			cpuWeapon scp = this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<cpuWeapon>();
			if(scp != null){
				scp.mousePos = this.gameObject.transform;
			}
		}
	}
	
	void Update () {
	
	}
}
