/*
 * Sets up the race camera: Start picks the background colour and fog by mode, removes image-effect
 * components by quality and may move the camera, then Update swings the pivot with the body's spin
 * and FixedUpdate widens the field of view while boosting. Only an instance with mainCam set stays
 * enabled for the per-frame parts.
 */
using UnityEngine;

public class mainCamManage : MonoBehaviour {

	private Camera myCam;
	public Rigidbody myRigid;
	public GameObject camPivot;
	public playerMove pmSc;
	public bool mainCam;
	public Component jsSunshaft;
	public Component jsVignet;

	float zoomDefault = 52f;
	private float zoomZoomed;
	private float zoomCurrent;

	void Start () {

		myCam = GetComponent<Camera> ();

		//背景クリアカラー
		if (varMan.singleModeSelected >= 69 && varMan.singleModeSelected <= 72) {//チュートリアル
			if( varMan.playMode == 1 || varMan.playMode == 3 ){//３Ｄ空間コース攻略
				myCam.backgroundColor = new Color(0f,0f,0f,0f);
				RenderSettings.fog = true;
			} else {
				myCam.backgroundColor = new Color(0.039f,0.039f,0.039f,0f);
				RenderSettings.fog = false;
			}
		} else {
			myCam.backgroundColor = new Color(0.039f,0.039f,0.039f,0f);
			RenderSettings.fog = false;
		}

		// A camera without mainCam stops here once colour and fog are set, but the option-12
		// placement below still runs for it.
		if (!mainCam) {
			this.enabled = false;
		} else {

			zoomCurrent = zoomDefault;
			zoomZoomed = zoomDefault;

			// Below 2 both effects are removed, exactly 2 removes only the vignette, and above 2
			// keeps both.
			if (config.effectQuality <= 2) {
				if (config.effectQuality < 2) {
					Destroy (jsSunshaft);
					Destroy (jsVignet);
				} else {
					Destroy (jsVignet);
				}
			}
		}

		if (varMan.optionUsing [12]) {
			gameObject.transform.localPosition = new Vector3 (0f, 4.7f, 2.5f);
			gameObject.transform.localRotation = Quaternion.Euler (7f, 0, 0);
		}

	}

	void Update () {


		Vector3 angVel = Vector3.zero;
		// Example: spin 3 gives 21 degrees and 10 gives 70, which is clamped to 40; Slerp then
		// closes a tenth of the gap each frame.
		angVel.y = myRigid.angularVelocity.y * 7f;
		if (angVel.y > 40f) {
			angVel.y = 40f;
		} else if (angVel.y < -40f) {
			angVel.y = -40f;
		}
		camPivot.transform.localRotation = Quaternion.Slerp (camPivot.transform.localRotation, Quaternion.Euler (angVel), 0.1f);
	}

	void FixedUpdate () {

		if( pmSc.bstSw || btlUImanage.ORSw ){//boost

			// Speed 300 gives a target of 60, while speeds at or under 260 keep the previous
			// target.
			if( btlUImanage.runningSpeed * 0.2f > zoomDefault ){
				zoomZoomed = btlUImanage.runningSpeed * 0.2f;
			}

			if (zoomCurrent < zoomZoomed) {
				if (zoomCurrent < 80) {
					zoomCurrent += 0.4f;
					myCam.fieldOfView = zoomCurrent;
				}
			} else if (zoomCurrent > zoomZoomed) {
				zoomCurrent -= 0.4f;
				myCam.fieldOfView = zoomCurrent;
			}
		} else if( zoomCurrent > zoomDefault ){
			zoomCurrent -= 0.8f;
			myCam.fieldOfView = zoomCurrent;
		}
	}
}
