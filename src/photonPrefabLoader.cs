/*
 * Lets the master client spawn the shared game-system scene object, gameSysRace in scene 3 or
 * gameSys in scene 2, trying again each frame while none is held; other clients never spawn it.
 */
using UnityEngine;

public class photonPrefabLoader : MonoBehaviour {

	GameObject PVContainerGo;

	void Start () {
	}
	
	void Update () {
		if( PVContainerGo == null && PhotonNetwork.isMasterClient ){
			if (Application.loadedLevel == 3) {
				PVContainerGo = PhotonNetwork.InstantiateSceneObject ("gameSysRace", Vector3.zero, Quaternion.identity, 0, null);
			} else if (Application.loadedLevel == 2) {
				PVContainerGo = PhotonNetwork.InstantiateSceneObject ("gameSys", Vector3.zero, Quaternion.identity, 0, null);
			}
		}
	}
}
