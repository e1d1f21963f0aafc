/*
 * Drives a player's Animator and its boost, break and running sounds from a packed integer,
 * moveState, whose ones, tens, hundreds and thousands digits each carry a separate state. The
 * owner sets moveState and sends it with nowPosState through OnPhotonSerializeView. Other clients
 * receive it into moveStateRcv, and only they turn the digits into Animator parameters and layer
 * weights. Sounds, tagging and the break state are handled on both sides.
 */
using UnityEngine;

public class ntPlayerAnimState : Photon.MonoBehaviour {
	public int moveState;
	int moveStateRcv;

	PhotonView myPV;
	Animator anim;
	public int moveStateOne;
	public int moveStateTwo;
	public int moveStateThree;
	public int moveStateFour;

	float bstState;

	bool onceSw = false;

	public AudioSource myBstSource;
	public AudioSource myBrkSource;
	bool myBstSESw = false;

	public AudioSource myRunningSourse;

	public string nowPosState;

	// Use this for initialization
	void Start () {
		myPV = PhotonView.Get(this);
		anim = gameObject.GetComponent<Animator>();
		myBstSource.volume = 0.9f;
		myBrkSource.volume = 0.9f;

		myBstSESw = true;
		nowPosState = "00000";
	}
	
	// Update is called once per frame
	void Update () {
		if (btlUImanage.raceStart && !onceSw) {
			anim.SetBool ("anStart", true);
			onceSw = true;
		}

		// For example, moveState 9034 gives One 4, Two 3, Three 0 and Four 9. That sets anBleY and
		// anBleX to -1, turns on layer 2 with graLR 0, and further down triggers the break.
		if (!myPV.isMine) {
			moveState = moveStateRcv;
			moveStateOne = moveState % 10;//自分用
			moveStateTwo = (moveState / 10) % 10;//前方視点
			moveStateThree = (moveState / 100) % 10;//後方視点
			moveStateFour = (moveState / 1000) % 10;

			if(moveStateOne == 1 || moveStateOne == 4 || moveStateOne == 5){
				anim.SetFloat("anBleY", -1.0f);
			}
			else{
				anim.SetFloat("anBleY", 0.0f);
			}

			if(moveStateOne == 2 || moveStateOne == 4){//左ブレード
				anim.SetFloat("anBleX", -1.0f);
			}
			else if(moveStateOne == 3 || moveStateOne == 5){//右ブレード
				anim.SetFloat("anBleX", 1.0f);
			}
			else{//なし
				anim.SetFloat("anBleX", 0.0f);
			}

			Debug.Log("moveState4 _ " + moveStateFour);
			if(moveStateFour == 8){
				anim.SetInteger("jkr", 1);
			}
			else if(moveStateFour == 7){
				anim.SetInteger("jkr", 0);
				anim.SetLayerWeight(4, 0.0f);
			}
			else if(moveStateFour == 6){
				anim.SetInteger("jkr", 2);
				anim.SetLayerWeight(4, 1.0f);
				anim.SetInteger("graSelect", 0);
			}
			else if(moveStateFour == 5){
				anim.SetInteger("graSelect", 1);
			}

			if(moveStateTwo == 3){//視点回し開始
				anim.SetLayerWeight(2, 1.0f);
				anim.SetFloat("graLR", 0.0f);
				anim.SetInteger("graSelect", 1);
			}
			else if(moveStateThree == 3){
				anim.SetLayerWeight(2, 1.0f);
				anim.SetFloat("graLR", 1.0f);
				anim.SetInteger("graSelect", 1);
			}
			else if(moveStateThree == 4 || moveStateTwo == 4){//視点回し終了
				anim.SetInteger("graSelect", 0);
				endAnimSw = true;
			}


			// Fade-out for layers 2 and 4: the weight holds for two seconds, then falls as (4 - t)
			// * 0.5, giving 1.0 at t=2, 0.5 at t=3 and 0 at t=4, when the timer resets.
			if(endAnimSw){
				endAnimTimer += Time.deltaTime;
				if(endAnimTimer >= 2.0f){
					anim.SetLayerWeight(2, ( 4.0f - endAnimTimer) * 0.5f);
					anim.SetLayerWeight(4, ( 4.0f - endAnimTimer) * 0.5f);
					if(endAnimTimer >= 4.0f){
						endAnimTimer = 0;
						endAnimSw = false;
					}
				}
			}
			if(moveStateTwo == 6){
				anim.SetLayerWeight(4, 1.0f);
				anim.SetFloat("sniLR", 0.0f);
				anim.SetInteger("sniSelect", 1);
			}
			else if(moveStateTwo == 7){
				anim.SetInteger("sniSelect", 0);
				endAnimSw = true;
			}

			if(moveStateThree == 6){
				anim.SetLayerWeight(4, 1.0f);
				anim.SetFloat("sniLR", 1.0f);
				anim.SetInteger("sniSelect", 1);
			}
			else if(moveStateThree == 7){
				anim.SetInteger("sniSelect", 0);
				endAnimSw = true;
			}

		}
		else{
			moveStateOne = moveState % 10;//自分用
			moveStateTwo = (moveState / 10) % 10;//前方視点
			moveStateThree = (moveState / 100) % 10;//後方視点
			moveStateFour = (moveState / 1000) % 10;
		}

		// Ones digit 1, 4 or 5 means boosting. myBstSESw starts true, so the owner's first
		// non-boost frame starts the running sound. Later frames only set its volume to
		// runningSpeed times 0.004, capped at 1, so speed 100 gives 0.4.
		if(moveStateOne == 1 || moveStateOne == 4 || moveStateOne == 5){
			if(myBstSESw == false){
				myBstSource.Play();
				myRunningSourse.Stop();
				myBstSESw = true;

				if(myPV.isMine){
					SoundManager.Instance.PlaySE(6);
				}
			}
		}
		else{
			myBstSource.Stop();
			if(myPV.isMine){
				if(myBstSESw){//ブースト停止時
					myRunningSourse.Play();
				}
				else{//走ってる時
					float myVol= btlUImanage.runningSpeed * 0.004f;
					if(myVol > 1.0f){
						myVol = 1.0f;
					}
					myRunningSourse.volume = myVol;
				}
			}
			myBstSESw = false;
		}

		// Thousands digit 9 is the break state. The break sound plays only on the frame breakMe
		// turns from false to true, and remote machines' parents are untagged while broken.
		if(moveStateFour == 9){
			if(anim.GetBool("breakMe") == false){
				myBrkSource.Play();
			}
			anim.SetBool("breakMe", true);
			anim.SetLayerWeight(1, 0.0f);
			anim.SetLayerWeight(2, 0.0f);
			anim.SetLayerWeight(4, 0.0f);
			anim.SetInteger("jkr", 0);

			if(myPV.isMine == false){//他プレイヤーなら
				transform.parent.gameObject.tag = "Untagged";//当たり判定をなくす
			}
		}
		else{
			anim.SetBool("breakMe", false);
			if(myPV.isMine == false){
				// Remote machines get the "Player" tag back, except in play mode 3 on any map code
				// other than "10".
				if(varMan.playMode == 3 && varMan.selectMapCode != "10"){
					transform.parent.gameObject.tag = "Untagged";
				}
				else{
					transform.parent.gameObject.tag = "Player";
				}
			}
		}

	}

	bool endAnimSw = false;
	float endAnimTimer = 0;

	/// <summary>
	/// The read order must match the write order: an int, then a string.
	/// </summary>
	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info) {
		if (stream.isWriting) {
			stream.SendNext (moveState);
			stream.SendNext (nowPosState);

		} else {
			moveStateRcv = (int)stream.ReceiveNext ();
			nowPosState = (string)stream.ReceiveNext ();
		}
	}

}
