/*
 * Moves an on-screen stick to follow touches on the left part of the screen, clamps its local
 * position to a box, and turns that position into X and Y axis values passed to btlUImanage each
 * frame. When no left-side touch holds it for over 0.1 seconds, it shrinks the position toward the
 * centre every frame. config.chgPlat selects the mode: in mode 2 X stays pinned to 0 and only Y is
 * passed on.
 */
using UnityEngine;

public class joyStickSc : MonoBehaviour
{
	private float XaxisTemp;
	private static float Xaxis; //XAXIS値
	private static float Yaxis; //YAXIS値
	private float autoResetTimer;
	private bool autoResetSw;

	public GameObject innerJoyStick;
	private UISprite innerJSsprite;

	private Vector2 myThumPos;
	public Camera UIcam;

	void Start ()
	{
		//プロパティの初期化
		Xaxis = 0;
		Yaxis = 0;
		transform.localPosition = Vector3.zero;
		autoResetTimer = 0;
		autoResetSw = false;
		innerJSsprite = innerJoyStick.GetComponent<UISprite> ();

		myThumPos = Vector2.zero;
	}

	void Update ()
	{
		//Touchが一つ以上の時のみ反応させる
		if (Input.touchCount > 0 && config.chgPlat == 1 && btlUImanage.raceStart) {
			//全部のタッチを調べる
			for (int i = 0; i < Input.touchCount; i++) {
				//タッチ位置が画面の左半分だった場合
				if (Input.GetTouch (i).position.x < Screen.width / 2.2f) {
					myThumPos = Input.GetTouch (i).position;
					autoResetSw = false;
					autoResetTimer = 0;
					// With several left-side touches, the last one in the loop sets the stick
					// position.
					transform.position = UIcam.ScreenToWorldPoint (new Vector3 (myThumPos.x, myThumPos.y, 0));
				} else if (i == 0) { //右半分のタッチは左半分のタッチがないときだけ戻す
					autoResetSw = true;
				}
			}
		} else {
			autoResetSw = true;
		}

		//入力制限して元の座標に戻す
		if (config.chgPlat == 2) {
			transform.localPosition = new Vector3 (0, transform.localPosition.y, 0);
		} else {
			if (transform.localPosition.x > 130) {
				transform.localPosition = new Vector3 (130, transform.localPosition.y, 0);
			} else if (transform.localPosition.x < -130) {
				transform.localPosition = new Vector3 (-130, transform.localPosition.y, 0);
			}
		}

		if (transform.localPosition.y > 20) {
			transform.localPosition = new Vector3 (transform.localPosition.x, 20, 0);
		} else if (transform.localPosition.y < -120) {
			transform.localPosition = new Vector3 (transform.localPosition.x, -120, 0);
		}

		// Dividing by 122 while clamping to ±130 makes x from 122 to 130 read as full tilt.
		XaxisTemp = transform.localPosition.x / 122.0f;

		if (XaxisTemp > 1) {
			XaxisTemp = 1;
		} else if (XaxisTemp < -1) {
			XaxisTemp = -1;
		}

		if (config.chgPlat != 0) {
			// Y clamped to -120..20 gives about -1 to 0.167.
			Yaxis = transform.localPosition.y / 120.0f;
		}

		// Reads the manager's Y before this frame's write below.
		if (btlUImanage.Yaxis < -0.5f) {
			innerJSsprite.color = new Color (1, 0, 0, innerJSsprite.color.a);
		} else {
			innerJSsprite.color = new Color (1, 1, 1, innerJSsprite.color.a);
		}

		if (config.chgPlat != 0) {
			// Eases small tilts: t=0.5 gives (0.25+1)/3≈0.42, t=1 gives 1; the sign is restored
			// below.
			Xaxis = (XaxisTemp * XaxisTemp + Mathf.Abs (XaxisTemp) + Mathf.Abs (XaxisTemp)) / 3;
		}

		if (XaxisTemp < 0) {
			Xaxis *= -1;
		}

		if (config.chgPlat == 1) {
			btlUImanage.Xaxis = Xaxis;
			btlUImanage.Yaxis = Yaxis;
		} else if (config.chgPlat == 2) {
			btlUImanage.Yaxis = Yaxis;
			print (Yaxis);
		}
		
		if (autoResetSw) {
			autoResetTimer += Time.deltaTime;
			if (autoResetTimer > 0.1f) {
				autoCenterStick ();
			}
		}
	}

	//スティックを自動で真ん中に戻す
	private void autoCenterStick ()
	{
		// Each frame x shrinks by 1/1.4 and y halves, so 130 becomes about 92.9.
		float tempX = transform.localPosition.x / 1.4f;
		float tempY = transform.localPosition.y / 2.0f;
		transform.localPosition = new Vector3 (tempX, tempY, 0);
	}
}
