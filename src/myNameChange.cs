using UnityEngine;

public class myNameChange : MonoBehaviour {
	float timer;
	PhotonView myPV;

	// Use this for initialization
	void Start () {
		myPV = PhotonView.Get(this);

	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer >= 0.2f){
			this.gameObject.name = "Player" + myPV.ownerId.ToString ();
		}
	}
}
