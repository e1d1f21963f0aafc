/*
 * Hides its GameObject at startup when the override setting is off in config.
 */
using UnityEngine;

public class orDisabled : MonoBehaviour {

	void Start () {
		if( !config.enabledOverride ){
			gameObject.SetActive (false);
		}
	}
}
