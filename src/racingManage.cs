/*
 * Each frame, once a started race's lap count passes maxLap, marks the race ended and publishes
 * the player's rank, then opens the result panel after resultDelay seconds.
 */
using UnityEngine;

// レースの管理：ロードが終わるとconnectsが有効にする
// 自機が最終ラップを走り終えたらレース終了、順位を残して結果画面を開く
public class racingManage : MonoBehaviour {

	public raceResult result;
	public float resultDelay = 3.0f;
	float endTimer;

	void Update () {
		bool finished = btlUImanage.nowLap > btlUImanage.maxLap;
		if (btlUImanage.raceStart && !btlUImanage.raceEnd && finished) {
			btlUImanage.raceEnd = true;
			// nowRank counts from 0, so the published rank counts from 1: nowRank 0 is sent as
			// "1".
			PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "rank", (btlUImanage.nowRank + 1).ToString() } });
		}

		//ミッションは1位で終えたときだけ(負けはミッションがfailedUIを出す)、タイムアタックはscTimeatkの終了でも
		if (btlUImanage.raceEnd && (finished && (varMan.playMode == 0 || btlUImanage.nowRank == 0) || varMan.playMode == 2)) {
			endTimer += Time.deltaTime;
			if (endTimer >= resultDelay) {
				result.gameObject.SetActive(true);
				enabled = false;
			}
		}
	}
}
