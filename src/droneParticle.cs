/*
 * Plays the attached particle effect once when the watched object dies: controlObj's bullet power,
 * or its basicDrone health if breakableBullet is off, reaching zero or below. onceSw stops it from
 * restarting on later frames.
 */
using UnityEngine;

public class droneParticle : MonoBehaviour {

	public GameObject controlObj;
	basicDrone bdSc;
	bullet bltSc;
	ParticleSystem myParticle;
	bool onceSw;

	public bool breakableBullet;
	// Use this for initialization
	void Start () {
		if (breakableBullet)
		{
			bltSc = controlObj.GetComponent<bullet>();
		}
		else 
		{
			bdSc = controlObj.GetComponent<basicDrone>();
		}
		myParticle = this.GetComponent<ParticleSystem>();
		onceSw = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (breakableBullet)
		{
			if (bltSc.pow <= 0f && !onceSw)
			{
				myParticle.Play();
				onceSw = true;
			}
		}
		else 
		{ 
			if (bdSc.health <= 0f && !onceSw)
			{
				myParticle.Play();
				onceSw = true;
			}
		}
	}
}
