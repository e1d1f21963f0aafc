/*
 * Drives the local player's particle effect from static flags set elsewhere. Start removes it when
 * effect quality is 0 or another player owns it online, then picks a start color. Update checks
 * the flags every 0.1 s.
 */
using UnityEngine;

public class aroundEffectManage : MonoBehaviour {
	public ParticleSystem myParticle;
	/// <summary>
	/// Static, so a damage flash is consumed by whichever instance reads it first.
	/// </summary>
	public static bool bstFlash = false;
	public static bool dmgFlash;
	
	public PhotonView myPV;
	void Start () {
		if(config.effectQuality == 0){
			Destroy(gameObject);
		}
		
		if(!PhotonNetwork.offlineMode){
			if(myPV.isMine == false)	Destroy(gameObject);			
		}
		
		
		// Only the character at index 6 counts; anything outside "1" to "8" keeps the default
		// color.
		if(varMan.prtsColor.Substring(6,1) == "1"){
  			myParticle.startColor = new Color(0.0F, 0.78F, 1.00F);   
  		}else if(varMan.prtsColor.Substring(6,1) == "2"){
  			myParticle.startColor = new Color(0.65F, 0.00F, 1.00F);
  		}else if(varMan.prtsColor.Substring(6,1) == "3"){
  			myParticle.startColor = new Color(0.57F, 1.00F, 0.00F);
  		}else if(varMan.prtsColor.Substring(6,1) == "4"){
  			myParticle.startColor = new Color(1.00F, 0.00F, 0.43F);
  		}else if(varMan.prtsColor.Substring(6,1) == "5"){
  			myParticle.startColor = new Color(1.00F, 0.43F, 0.00F);
  		}else if(varMan.prtsColor.Substring(6,1) == "6"){
  			myParticle.startColor = new Color(0.00F, 0.85F, 0.90F);
  		}else if(varMan.prtsColor.Substring(6,1) == "7"){
  			myParticle.startColor = new Color(1.00F, 1.00F, 1.00F);			
  		}else if(varMan.prtsColor.Substring(6,1) == "8"){
  			myParticle.startColor = new Color(1.00F, 1.00F, 1.00F);
  		}
  		
  		timer = 0f;	
  		dmgTimer = 0f;	
	}
	
	bool dmgFlashControl;
	float dmgTimer;
	float timer;
	
	
	void Update () {
		timer += Time.deltaTime;
		
		if(timer > 0.1f){
			timer = 0f;
			if(bstFlash){
				myParticle.emissionRate = 4f;		
			}else{
				myParticle.emissionRate = 1f;				
			}
			
			if(dmgFlash){
				dmgFlashControl = true;
				dmgFlash = false;
				myParticle.emissionRate = 18f;
			}	
			
			// Checked last, so 8 overrides the burst rate on this tick.
			if(btlUImanage.ORSw){
				myParticle.emissionRate = 8f;
			}
	
		}
		
		// Runs every frame, holding 18 for 0.4 s, then dropping to 1 until the next tick.
		if(dmgFlashControl){
			dmgTimer += Time.deltaTime;
			
			if(dmgTimer > 0.4f){
				dmgTimer = 0f;
				dmgFlashControl = false;
				myParticle.emissionRate = 1f;
				
			}else{
				myParticle.emissionRate = 18f;
			}
		}
	}
}
