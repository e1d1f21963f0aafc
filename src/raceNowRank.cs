/*
 * Tracks one racer's lap and track position from the rank trigger colliders it touches, and works
 * out the local player's race rank for btlUImanage. OnTriggerEnter stores the name of the last
 * trigger, and Update parses that name into a position number. A small backward step in position
 * marks reverse running, and a clean return to trigger "01" counts a lap. Offline or in playMode
 * 3, the owner writes lap, position and direction to btlUImanage. Online, the owner packs lap and
 * position into npasSc.nowPosState and remote copies unpack it. Map "6" ranks by player "time"
 * properties, and map "10" does nothing here.
 */
using UnityEngine;

public class raceNowRank : Photon.MonoBehaviour {


	/// <summary>
	/// Name of the last rank trigger entered. It must parse as a number, because Update parses it
	/// every frame.
	/// </summary>
	private string colName;
	private bool reverseRun;
	public int nowLap = 1;
	public float posNow;
	/// <summary>
	/// Position held before the most recent change, used to detect direction.
	/// </summary>
	private float posLog;
	/// <summary>
	/// Set once posNow reaches 2 and never cleared here, so standing on "01" at the start cannot
	/// count a lap.
	/// </summary>
	private bool runCheck;
	private float posTemp;
	/// <summary>
	/// In the player paths this follows posNow except across large jumps. In the CPU path it counts
	/// trigger changes instead. Either way a lap needs it above 10.
	/// </summary>
	private float countPos;

	private PhotonView myPV;

	/// <summary>
	/// 99 by default. checkRank sets 0, 1 or 99 on other racers' copies.
	/// </summary>
	public int nonPlayerNowRank;

	private float checkTimer;

	public bool cpuMode;

	public ntPlayerAnimState npasSc;
	private string nowLapSendTmp;
	private string nowPosSendTmp;

	void Start () {
		posNow = 1;
		posLog = 1;
		nowLap = 1;
		colName = "01";
		countPos = 0;
		checkTimer = 0;
		nonPlayerNowRank = 99;

		if (varMan.playMode == 99 && cpuMode) {
			nonPlayerNowRank = 0;
			this.enabled = false;
		}

		if (!cpuMode) {
			// The PhotonView is taken from the parent object, so this component must sit on a
			// child of the networked racer.
			myPV = PhotonView.Get (gameObject.transform.parent.gameObject);

			btlUImanage.nowRank = 0;

		}
	}

	void Update () {

		if (varMan.selectMapCode != "6" && varMan.selectMapCode != "10") {

			if (posNow >= 2)
				runCheck = true;

			if ((PhotonNetwork.offlineMode || varMan.playMode == 3) && !cpuMode) {//offline no touch
				checkTimer += Time.deltaTime;
				if (checkTimer >= 0.1f) {
					checkTimer = 0f;

					if (varMan.playMode == 99) {
						btlUImanage.nowRank = 0;
					} else if (myPV.isMine) {
						btlUImanage.nowRank = checkRank ();
					}
					if( varMan.playMode == 3 ){
						if (myPV.isMine) {
							nonPlayerNowRank = btlUImanage.nowRank;
						} else {
							nonPlayerNowRank = 6;//default value
						}
					} else {
						nonPlayerNowRank = btlUImanage.nowRank;
					}
				}

				// Entering trigger "12" after "11" gives posLog 11 and posNow 12. Touching the
				// same trigger again changes nothing.
				posTemp = float.Parse (colName, System.Globalization.CultureInfo.InvariantCulture);
				if (posTemp != posNow) {
					posLog = posNow;
					posNow = posTemp;
				}

				// Only a drop of one position counts as reverse. Going from 12 to 11 is reverse
				// (11 < 12 and 13 > 12), while wrapping from 40 to 1 is not, because 3 > 40 fails.
				if (posNow < posLog && posNow + 2 > posLog) {
					reverseRun = true;
				} else {
					reverseRun = false;
				}

				if (colName == "01") {
					if (!reverseRun && runCheck && countPos > 10) {
						if (btlUImanage.maxLap != 99) {
							nowLap++;
						}
						reverseRun = true;
						countPos = 0;
						if (nowLap == btlUImanage.maxLap) {
							btlUImanage.messageNumber = 2;
						}
					}
				}

				// A jump of 16 or more leaves countPos unchanged. With countPos 30 and posNow 1,
				// 14 < 1 fails, so countPos stays 30 and the lap check at "01" passes.
				if (posLog + 16 > posNow && countPos + 16 > posNow && countPos - 16 < posNow) {
					countPos = posNow;
				}
				if (PhotonNetwork.offlineMode || myPV.isMine) {
					if (btlUImanage.maxLap != 99) {
						btlUImanage.nowLap = nowLap;
					}
					btlUImanage.reverseRun = reverseRun;
					btlUImanage.nowPos = posNow;
				}
			} else {//Photon Using
				if (!cpuMode) {
					if (myPV.isMine) {
						checkTimer += Time.deltaTime;
						if (checkTimer >= 0.1f) {

							checkTimer = 0f;
							btlUImanage.nowRank = checkRank ();

							nowLapSendTmp = nowLap.ToString ();
							// Zero-pads to a fixed five characters, for example lap 3 and position
							// 7 give "03007". Readers split it at index 2 with widths 2 and 3.
							if (nowLapSendTmp.Length == 1) {
								nowLapSendTmp = "0" + nowLapSendTmp;
							}
							nowPosSendTmp = Mathf.RoundToInt (posNow).ToString ();
							if (nowPosSendTmp.Length == 1) {
								nowPosSendTmp = "00" + nowPosSendTmp;
							} else if (nowPosSendTmp.Length == 2) {
								nowPosSendTmp = "0" + nowPosSendTmp;
							}
							npasSc.nowPosState = nowLapSendTmp + nowPosSendTmp;
						}
						posTemp = float.Parse (colName, System.Globalization.CultureInfo.InvariantCulture);
						if (posTemp != posNow) {
							posLog = posNow;
							posNow = posTemp;
						}
						if (posNow < posLog && posNow + 2 > posLog) {
							reverseRun = true;
						} else {
							reverseRun = false;
						}
						if (colName == "01") {
							if (!reverseRun && runCheck && countPos > 10) {
								nowLap++;
								reverseRun = true;
								countPos = 0;
								if (nowLap == btlUImanage.maxLap) {
									btlUImanage.messageNumber = 2;
								}
							}
						}

						if (posLog + 16 > posNow && countPos + 16 > posNow && countPos - 16 < posNow) {
							countPos = posNow;
						}
						btlUImanage.nowLap = nowLap;
						btlUImanage.reverseRun = reverseRun;
						btlUImanage.nowPos = posNow;
					} else {

						// Non-owned copies take lap and position only from the synced string and
						// ignore their own triggers.
						nowLapSendTmp = npasSc.nowPosState.Substring (0, 2);
						nowPosSendTmp = npasSc.nowPosState.Substring (2, 3);

						posNow = float.Parse (nowPosSendTmp);
						nowLap = int.Parse (nowLapSendTmp);

					}
				} else {//cpu

					posTemp = float.Parse (colName, System.Globalization.CultureInfo.InvariantCulture);
					if (posTemp != posNow) {
						posLog = posNow;
						posNow = posTemp;
						// CPU racers count each trigger change, so ten changes since the last lap
						// are needed.
						countPos++;
					}
					if (posNow < posLog && posNow + 2 > posLog) {
						reverseRun = true;
					} else {
						reverseRun = false;
					}
					if (colName == "01") {
						Debug.Log( "rev_" + reverseRun + " runChk_" + runCheck + " countPos_" + countPos );
						if (!reverseRun && runCheck && countPos > 10) {
							nowLap++;
							reverseRun = true;
							countPos = 0;
							// CPU racers end the race once the lap count goes past maxLap. Players
							// only show message 2 when the count equals maxLap.
							if (btlUImanage.maxLap < nowLap) {
								btlUImanage.messageNumber = 1;
								btlUImanage.raceEnd = true;
							}
						}
					}
				}


			}
		} else if (varMan.selectMapCode == "6") {//BR

			// Battle royale rank is refreshed every 0.5 seconds, and only for the owning player.
			checkTimer += Time.deltaTime;
			if (checkTimer >= 0.5f) {
				checkTimer = 0f;

				if (!cpuMode) {
					if (PhotonNetwork.offlineMode || varMan.playMode == 3 ) {
						if (myPV.isMine) {
							btlUImanage.nowRank = checkRankBR (true);
						}
					} else {
						if (myPV.isMine) {
							btlUImanage.nowRank = checkRankBR (false);
						}
					}
				}
			}
		}
	}

	void OnGUI(){
		if( !cpuMode && myPV.isMine ){
			if (config.debugText) {
				GUILayout.Space (20f);
				GUILayout.Label ("trriger_" + colName);
				GUILayout.Label ("reverseRun_" + reverseRun);
				GUILayout.Label ("countPos_" + countPos );

			}
		}
	}

	void OnTriggerEnter(Collider col){
		if( col.gameObject.tag == "rankTrigger" ){
			colName = col.gameObject.name;
		}
		if( !cpuMode && col.gameObject.tag == "rankTrigger" && myPV.isMine ){
			btlUImanage.currentTouchTrigger = col.gameObject;
		}
	}
		
	/// <summary>
	/// Returns how many racers are strictly ahead: a higher lap, or the same lap with a higher
	/// posNow. Self is never strictly ahead of itself, so the leader gets 0. It also flags other
	/// racers through nonPlayerNowRank. In singleModeSelected 23 or 55 it falls back to "drone"
	/// tagged objects when no "Player" exists.
	/// </summary>
	private int checkRank(){
		GameObject[] players;
		if( GameObject.FindGameObjectWithTag ("Player") == null ){
			if (varMan.singleModeSelected == 23 || varMan.singleModeSelected == 55) {
				if (GameObject.FindGameObjectWithTag ("drone") != null) {
					players = GameObject.FindGameObjectsWithTag ("drone");
				} else {
					return 0;
				}
			} else {
				return 0;
			}
		} else {
			players = GameObject.FindGameObjectsWithTag ("Player");
		}

		GameObject p1 = players [0];
		int p1NowLap;
		float p1NowPos;

		raceNowRank rnrScTmp;

		int rankResult = 0;


		for (int i = 0; i < players.Length; i++) {

			// A racer without a rankTrigger child makes the result 0 only offline or in playMode
			// 3.
			if (players [i].gameObject.transform.FindChild ("rankTrigger") == null) {
				if (PhotonNetwork.offlineMode || varMan.playMode == 3) {
					Debug.Log ("#return0#");
					return 0;
				}
			}

			rnrScTmp = players [i].gameObject.transform.FindChild ("rankTrigger").gameObject.GetComponent<raceNowRank> ();
			p1NowLap = rnrScTmp.nowLap;
			p1NowPos = rnrScTmp.posNow;

			if (nowLap < p1NowLap) {//nowrunner < this
				rankResult++;
				rnrScTmp.nonPlayerNowRank = 0;
			} else if (nowLap == p1NowLap && posNow < p1NowPos) {//nowrunner < this
				rankResult++;
				rnrScTmp.nonPlayerNowRank = 0;
			} else {
				rnrScTmp.nonPlayerNowRank = 99;
			}


			if (rnrScTmp.nonPlayerNowRank != 99) {
				raceNowRank rnrScNrt = p1.gameObject.transform.FindChild ("rankTrigger").gameObject.GetComponent<raceNowRank> ();
				// p1 advances to the furthest racer seen so far, and whichever of the pair trails
				// gets nonPlayerNowRank 1.
				if (p1 != players [i]) {//差分なかったら同一なので
					if (rnrScNrt.nowLap < rnrScTmp.nowLap || (rnrScNrt.nowLap == rnrScTmp.nowLap && rnrScNrt.posNow < rnrScTmp.posNow)) {
						rnrScNrt.nonPlayerNowRank = 1;
						p1 = players [i];
					} else if (rnrScNrt.nowLap > rnrScTmp.nowLap || (rnrScNrt.nowLap == rnrScTmp.nowLap && rnrScNrt.posNow > rnrScTmp.posNow)) {
						rnrScTmp.nonPlayerNowRank = 1;
					}
				}
			}
		}

		return rankResult;
	}

	/// <summary>
	/// Counts players whose "time" property, taken as its first two characters parsed as an
	/// integer, exceeds battleRoyalCount. In offline mode it returns 0.
	/// </summary>
	private int checkRankBR(bool offLineMd){

		int loseCount = 0;

		if (!offLineMd) {
			foreach (var p in PhotonNetwork.playerList) {
				Debug.Log (p.customProperties [ "time" ].ToString ());
				string myTime = p.customProperties [ "time" ].ToString ().Substring( 0, 2 ) ;
				if (btlUImanage.battleRoyalCount < int.Parse (myTime)) {
					loseCount++;
				}
			}
		}
		return loseCount;
	}
}
