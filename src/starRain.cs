/*
 * Start passes pow, owner, param01 and target to every bullet in the object's tree, once; after
 * that the object drifts by parentVelocity each frame and destroys itself, children included,
 * after killTime seconds.
 */
using UnityEngine;

// 星の雨：ミサイルが消えた所から、抱えた弾をミサイルの勢いのまま降らせる
public class starRain : MonoBehaviour {

	//bulletから引き継ぐ
	public float pow;
	public PhotonPlayer bulletOwner;
	public float param01;
	public int targetID = -1;
	public Vector3 parentVelocity;

	public float killTime = 5.0f;
	float timer;

	void Start () {
		//子の弾に威力・持ち主・ターゲットを渡す
		foreach(bullet b in GetComponentsInChildren<bullet>()){
			b.pow = pow;
			b.bulletOwner = bulletOwner;
			b.param01 = param01;
			b.targetID = targetID;
		}
	}

	void Update () {
		transform.position += parentVelocity * Time.deltaTime;

		//時間がたったら自滅
		timer += Time.deltaTime;
		if(timer >= killTime){
			Destroy(gameObject);
		}
	}
}
