/*
 * Controls one particle system in one of two modes. In the normal mode, the emission rate follows
 * the player's Rigidbody speed at 0.2 per unit, or 0.8 once btlUImanage.ORSw is set, so speed 50
 * gives 10 or 40. In the death mode, the system plays once, 0.7 s into the parent's break state
 * (moveStateFour 9), and re-arms when that state ends.
 */
using UnityEngine;

public class particleMan : MonoBehaviour {
	ParticleSystem myParticle;
	public GameObject player;
	float mySpd;
	public bool normalParticle = true;
	ntPlayerAnimState myAnimState;
	bool onceSw;
	float deathTimer;

	// Use this for initialization
	void Start () {
		myParticle = gameObject.GetComponent<ParticleSystem>();

		if(normalParticle == false){//特別なパーティクルの場合
			myAnimState = transform.parent.gameObject.GetComponent<ntPlayerAnimState>();
			onceSw = false;
			deathTimer = 0;
		}
		else{
			if(config.effectQuality == 0){//エフェクトが要らない場合
				myParticle.enableEmission = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(normalParticle){//スピードと煙の量が連動ンするパーティクルの場合
			mySpd = player.GetComponent<Rigidbody>().velocity.magnitude;

			if(btlUImanage.ORSw){//リザルト表示後の場合
				myParticle.emissionRate = mySpd * 0.8f;
			}
			else{//普段
				myParticle.emissionRate = mySpd * 0.2f;
			}
		}
		else{//死んだときのパーティクルの場合
			if(myAnimState.moveStateFour == 9){
				deathTimer += Time.deltaTime;
				if(onceSw == false && deathTimer >= 0.7f){
					myParticle.Play();
					onceSw = true;
				}
			}
			else{
				onceSw = false;
				deathTimer = 0;
			}
		}

	}
}
