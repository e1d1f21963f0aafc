using UnityEngine;

public class preRaceCamManage : MonoBehaviour {

	private float timer;
	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		if (timer > 0.5f) {
			timer = 0;
			if( GameObject.FindGameObjectWithTag ("myPlayer") ){
				Destroy (gameObject);

				SoundManager.Instance.PlaySE (5);

			}
		}

		if (Input.GetKeyDown (KeyCode.I)) {
		}
	
	}
}
