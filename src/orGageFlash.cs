/*
 * Runs the gauge's alpha tween whenever ORSw is set or ORcount is at least one, and stops it
 * otherwise.
 */
using UnityEngine;

public class orGageFlash : MonoBehaviour {

	public TweenAlpha myTween;

	void Start () {
	}

	void FixedUpdate () {
		if( btlUImanage.ORSw || btlUImanage.ORcount >= 1 ){
			myTween.enabled = true;
		} else{	
			myTween.enabled = false;
		}
	}

}
