/*
 * Drives a spawned blast. On the damaging instance, Start picks a maximum radius from weaponNo and
 * Update grows the sphere collider toward it. Instances with kleinSw instead pull nearby players
 * and drones toward the blast in FixedUpdate. Blasts owned by anyone but the local player move to
 * layer 11, and the non-damaging copy of weapon 32 gets a larger particle look for its owner.
 * Every instance destroys itself after killTime, and ghostSw steers the body at targetGo.
 */
using UnityEngine;

public class grenade : Photon.MonoBehaviour
{
	public float pow;
	public float weaponNo;
	private float maxArea;
	private SphereCollider SCtemp;
	private float nowRadius;
	public float killTime;
	private float timer;
	public PhotonPlayer bulletOwner;
	public bool enabledDam = true;
	public ParticleSystem myParticle;
	public bool kleinSw;
	private GameObject myPlayerGo;
	private GameObject[] searchTarget;
	private GameObject[] searchTarget2;
	public AudioSource bombSound;
	public GameObject targetGo;
	public bool ghostSw;

	void Start ()
	{
		//他機からはダメージ判定なし
		if (enabledDam) {
			//最大範囲指定
			if (weaponNo == 28) {
				// A weaponNo with no case here keeps maxArea at 0, so its collider does not grow
				// past its starting radius.
				maxArea = 7.5f;
			} else if (weaponNo == 29) {
				maxArea = 9.0f;
			} else if (weaponNo == 30) {
				maxArea = 4.0f;
			} else if (weaponNo == 31) {
				maxArea = 18.0f;
			} else if (weaponNo == 40) {
				maxArea = 50.0f;
			} else if (weaponNo == 99) {
				maxArea = 30.0f;
			}
			if (!kleinSw) {
				if (weaponNo != 34) {
					SCtemp = GetComponent<SphereCollider> ();
					nowRadius = SCtemp.radius;
				}
			} else {
				// Targets are gathered once, so objects tagged after this blast spawns are not
				// pulled.
				searchTarget = GameObject.FindGameObjectsWithTag ("Player");
				searchTarget2 = GameObject.FindGameObjectsWithTag ("drone");
				myPlayerGo = GameObject.FindGameObjectWithTag ("myPlayer");
			}


			PhotonView view = GameObject.FindGameObjectWithTag ("myPlayer").gameObject.GetComponent<PhotonView> ();
			//プレイヤー以外の攻撃はプレイヤーにダメージを与えないようにする
			if (bulletOwner != view.owner) {
				// Moves the blast to layer 11 unless the local player's view owns it, so only the
				// local player's own blasts keep their default layer.
				gameObject.layer = 11;
			}

			//音を鳴らす
			bombSound.Play ();
		} else {
			if (weaponNo == 32) {
				PhotonView view2 = GameObject.FindGameObjectWithTag ("myPlayer").gameObject.GetComponent<PhotonView> ();
				if (bulletOwner == view2.owner) {
					myParticle.emissionRate = 6;
					myParticle.startSize = 200;
				}
			}
		}
	}

	void Update ()
	{
		if (enabledDam && !kleinSw) {
			//設定した最大範囲まで広がる
			if (nowRadius < maxArea) {
				if (weaponNo != 34) {
					// Grows 50 units per second; from radius 1 to 7.5 that takes about 0.13 s, and
					// the last step can pass maxArea by up to one frame's growth.
					nowRadius += Time.deltaTime * 50;
					SCtemp.radius = nowRadius;
				}
			}
		}

		//時間がたったら自滅
		timer += Time.deltaTime;
		if (timer >= killTime) {
			Destroy (gameObject);
		}
	}

	void FixedUpdate ()
	{
		if (kleinSw) {
			float dis = Vector3.Distance (gameObject.transform.position, myPlayerGo.transform.position);
			if (dis <= 180) {
				Debug.Log ("klein radius : " + dis);
				Vector3 oHouyou = gameObject.transform.position - myPlayerGo.transform.position;
				// Force points from the target toward the blast and fades linearly with distance:
				// at 80 units it is (180 − 80) × 5.5 = 550, and at 180 it is zero.
				myPlayerGo.GetComponent<Rigidbody> ().AddForce (oHouyou.normalized * (180 - dis) * 5.5f);
			}

			//CPU
			foreach (GameObject target in searchTarget) {
				float dis2 = Vector3.Distance (gameObject.transform.position, target.transform.position);
				if (dis2 <= 180) {
					Debug.Log ("klein radius cpu : " + dis2);
					Vector3 oHouyou = gameObject.transform.position - target.transform.position;
					target.GetComponent<Rigidbody> ().AddForce (oHouyou.normalized * (180 - dis2) * 5.5f);
				}
			}

			//drone
			foreach (GameObject target in searchTarget2) {
				float dis3 = Vector3.Distance (gameObject.transform.position, target.transform.position);
				if (dis3 <= 180) {
					Debug.Log ("klein radius drone : " + dis3);
					Vector3 oHouyou = gameObject.transform.position - target.transform.position;
					target.GetComponent<Rigidbody> ().AddForce (oHouyou.normalized * (180 - dis3) * 5.5f);
				}
			}
		}

		//真・ゴースト用
		if (ghostSw) {
			if (targetGo != null) {
				Vector3 tdir = targetGo.transform.position - transform.position;
				tdir = tdir.normalized;
				// Velocity is overwritten every physics step, so the body heads straight at
				// targetGo at 280 units per second whatever other forces act on it.
				GetComponent<Rigidbody> ().velocity = 280 * tdir;
			}
		}
	}
}
