using UnityEngine;

// ルーム(シーン2)：マスタークライアントが部屋の全員をレース(シーン3)へ移す
public class roomMain : Photon.MonoBehaviour {

	void Start () {
		if( PhotonNetwork.isMasterClient ){
			photonView.RPC( "moveRaceScene", PhotonTargets.All );
		}
	}

	[RPC]
	void moveRaceScene(){
		Application.LoadLevel(3);
	}
}
