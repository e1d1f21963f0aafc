using UnityEngine;

public class sendUIdata : MonoBehaviour {

	private float health;
	private float boost;

	private playerStatus myStatus;

	// Use this for initialization
	void Start () {
		myStatus = GetComponent<playerStatus>();
	}
	
	// Update is called once per frame
	void Update () {
		health = myStatus.health;
		boost = myStatus.boost;
		btlUImanage.updateParam(health,boost);//体力とブーストをUIに配信する関数
		btlUImanage.sMaxHealth = myStatus.maxHealth;
		btlUImanage.sMaxBoost = myStatus.maxBoost;

	}
}
