/*
 * On start, only the master client calls moveRaceScene by RPC on all clients, itself included;
 * each sets btlUImanage.mapName from the room's "map" number and loads scene 3.
 */
using System.Collections.Generic;
using UnityEngine;

// ルーム(シーン2)：マスタークライアントが部屋の全員をレース(シーン3)へ移す
public class roomMain : Photon.MonoBehaviour {

	// ルームプロパティ"map"のコース番号とコース(lobbyMainのオフライン時と同じ対応)
	static readonly Dictionary<string, string> courses = new Dictionary<string, string> {
		{ "1", "stage01" }, { "2", "stage02" }, { "3", "stage02r" }, { "4", "stage03" }, { "5", "stage03r" }, { "6", "stage04" },
		{ "7", "stage05" }, { "8", "stage05r" }, { "9", "stage09" }, { "10", "stage07" }, { "11", "stage11" }, { "12", "stage12" },
	};

	void Start () {
		if( PhotonNetwork.isMasterClient ){
			photonView.RPC( "moveRaceScene", PhotonTargets.All );
		}
	}

	[RPC]
	void moveRaceScene(){
		string course;
		// A number not in the table leaves the previous mapName in place, but the scene still
		// loads.
		if( courses.TryGetValue( PhotonNetwork.room.customProperties["map"].ToString(), out course ) ){
			btlUImanage.mapName = "course/" + course;
		}
		Application.LoadLevel(3);
	}
}
