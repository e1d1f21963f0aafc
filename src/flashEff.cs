/*
 * Shows effectGo for 0.1 seconds whenever the static callEff flag is raised elsewhere, then clears
 * the flag, and blinks effectGoJKR on and off every 0.3 seconds while btlUImanage.JRSw holds.
 */
using UnityEngine;


public class flashEff : MonoBehaviour
{
	public static bool callEff = false;
	public GameObject effectGo;
	private float effTimer;
	public GameObject effectGoJKR;
	private float jkrTimer;

	void Start ()
	{
		effTimer = 0;
		jkrTimer = 0;
	}

	void Update ()
	{
		if (callEff) {
			effectGo.SetActive (true);
			effTimer += Time.deltaTime;
			if (effTimer >= 0.1f) {
				effTimer = 0;
				callEff = false;
				effectGo.SetActive (false);
			}
		}

		if (btlUImanage.JRSw) {
			jkrTimer += Time.deltaTime;
			if (jkrTimer > 0.3f) {
				jkrTimer = 0.0f;
				if (effectGoJKR.GetActive ()) {
					effectGoJKR.SetActive (false);
				} else {
					effectGoJKR.SetActive (true);
				}
			}
		} else {
			// Forced off and reset every frame JRSw is false, so each blink period starts from
			// zero.
			effectGoJKR.SetActive (false);
			jkrTimer = 0;
		}
	}
}
