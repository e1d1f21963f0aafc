using UnityEngine;
using UnityEngine.UI;

public class backRolling : MonoBehaviour {

	public bool toggleSw;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		Vector3 a;
		a = new Vector3 (0, 0.08f, 0);
		if (toggleSw) {
			a *= -1f;
		}
		this.transform.Rotate (a);
	}
}
