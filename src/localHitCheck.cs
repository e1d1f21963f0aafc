/*
 * Detects hits on this client's copy of another player's object and forwards the damage to that
 * object's owner. OnCollisionEnter stores the hit object and raises hitCalcSw. Update then checks
 * the object's layer, tag and name, reads its bullet script and, for localHit bullets, calls
 * sendDamage by RPC on the owner only, where the damage feedback is applied. In offline mode the
 * component removes itself.
 */
using UnityEngine;

// 銃弾の一発がfalseになるバグ
// 銃弾がrigidi削除した影響で、射撃側のみで判定したかったが、攻撃を当てられたマシン上の他のプレイヤーでそれは呼ばれたようだ
public class localHitCheck : Photon.MonoBehaviour {

	public PhotonView myPV; // insert at childcolliderの方で当たりを判定する
	public playerMove PlayerMoveScript;
	public Rigidbody myRigid;

	private GameObject atkDamGo;

	// 弾は送ってくるくせに当たり判定がRPCでラグがひどい
	private bool hitCalcSw;

	void Start () {
		if(PhotonNetwork.offlineMode){
			Destroy(this);
		}

		hitCalcSw = false;
	}

	void Update () {
		if(hitCalcSw){
			hitCalcSw = false;
			// Runs only on copies this client does not own, so the owner never counts a hit
			// locally.
			if(!myPV.isMine && atkDamGo != null){
				// 攻撃側の弾かbomberか(childColliderを一応見たい)
				if(atkDamGo.layer == 11 || atkDamGo.layer == 18 || atkDamGo.layer == 10){ // 10:childcollider 11:bullet 18:bomber
					// trap && mine以外
					if(atkDamGo.tag != "bomb"){
						Debug.Log("localHit : FixedUpdate");
						// selfじゃない && trap && mine以外
						if(this.gameObject.name != atkDamGo.name){
							// データ取得 bullet or bomb or shell のscriptを聞く
							bullet atkDm = atkDamGo.GetComponent<bullet>();
							// bomberはchildcollider
							if(atkDm == null){
								// Bomber hits arrive through a child collider, so the bullet
								// script is read from its parent.
								atkDm = atkDamGo.transform.parent.gameObject.GetComponent<bullet>();
							}
							// localHitの場合は、HPを受取主にRPCで送ること。これによって同期が崩れない
							// setDamageはtransform.rootとしているので、基本的に場所は丸っと移すことが可能
							if(atkDm.localHit){
								myPV.RPC("sendDamage", myPV.owner, atkDm.pow, atkDm.trapType, atkDm.bulletCategory);
							}

							if(atkDm.missileType == 5){
								btlUImanage.alwaysLockonFlag = true;
								btlUImanage.alwaysLockonTarget = this.gameObject;
							}
						}
					}
				}


			}


		}
	}

	void OnCollisionEnter(Collision col){
		Debug.Log("name : " + col.gameObject.name + " tag : " + col.gameObject.tag);
		Update(); // 同じフレームで先に当たった弾をここで処理してから次の弾を持つ
		atkDamGo = col.gameObject;

		hitCalcSw = true;

	}

	void OnCollisionExit(Collision col){
	}

	[RPC]
	void sendDamage(float dam, int trapType, int bCate, PhotonMessageInfo info){
		Debug.Log("localHit : runRPC");

		aroundEffectManage.dmgFlash = true; // 赤いエフェクト

		// Each received hit cuts angular velocity to 20%, unless the body is kinematic.
		if(!myRigid.isKinematic){
			myRigid.angularVelocity = myRigid.angularVelocity * 0.2f;
		}

		if(dam > 0.0f){
			flashEff.callEff = true;
			// Shake grows with damage; for example, 100 damage gives 0.011.
			CameraShake.shake = 0.00011f * dam;
			PlayerMoveScript.playerTemp = info.sender;
			if(varMan.bossMode == 0){
				PlayerMoveScript.hitCallSend = true;
			}

			// trap orじゃないなら
			if(trapType != 4){
				btlUImanage.hitMeSw = true; // 左下の敵が近い転換
			}

			playerMove.bdamTemp = dam;

			SoundManager.Instance.PlaySE(19);
			
		}

		// The break reason is recorded even when the damage is zero or less.
		btlUImanage.myBreakReason = bCate;
		
	}
}
