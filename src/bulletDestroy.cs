/*
 * Hides the visible mesh of any bullet that hits this object and can later destroy the remembered
 * bullet one second after delSw is switched on. Only copies not owned locally keep Update running.
 */
using UnityEngine;

public class bulletDestroy : Photon.MonoBehaviour {
	private bool delSw;
	private float timer;
	private GameObject delGo;

	void Awake () {
		// Disabling only stops Update; Unity still sends collision messages to a disabled script,
		// so owner copies still hide bullets.
		if(photonView.isMine){
			enabled = false;
		}

	}

	void Start () {
	
	}

	void OnCollisionEnter(Collision col){
		// bomb and bullet : OFF (シェルの渦を直す際、どうせoffになっているやつを殺す必要はないということで。)
		if(col.gameObject.tag == "bullet"){
			delGo = col.gameObject;
			// The bullet must have a direct child named "blt" carrying a MeshRenderer.
			MeshRenderer bltMr = col.gameObject.transform.FindChild("blt").gameObject.GetComponent<MeshRenderer>();
			bltMr.enabled = false;
		}
	}
	
	void Update () {
		// Time accumulates only while delSw is set; at one second the remembered object is
		// destroyed and both timer and switch are reset.
		if(delSw){
			timer += Time.deltaTime;

			if(timer >= 1.0f){
				Destroy(delGo);

				timer = 0.0f;
				delSw = false;
			}
		}
	}
}
