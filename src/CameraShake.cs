using UnityEngine;

public class CameraShake : MonoBehaviour {

	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;

	// How long the object should shake for.
	public static float shake = 0;
	public static float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;
	bool onceSw;

	// Use this for initialization
	void Awake() {
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	public PhotonView myPV;
	void Start () {
		if(myPV.isMine==false) Destroy(this);
		onceSw = false;
	}

	void OnEnable() {
	}

	void Update() {
		if(shake > 5f)	shake = 5f;
		
		if(!onceSw){
			originalPos = camTransform.localPosition;
			onceSw = true;
		}
		
		if (shake > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shake * 1.4f;
			
			shake -= Time.deltaTime * decreaseFactor;
		} else {
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
