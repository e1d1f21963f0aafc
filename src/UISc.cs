/*
 * Whenever another script raises breakMesSw, shows "name BREAK!" (Japanese when gameLang is 0) for
 * showTime seconds; the flag is cleared at once so each break shows once.
 */
using UnityEngine;

// レース画面：ブレイクされた機体の名前をしばらく出す
public class UISc : MonoBehaviour {

	public static string breakPlayerName = "";
	public static bool breakMesSw = false; //ブレイク時に立てる

	public UILabel breakLabel;
	public float showTime = 3.0f;
	float breakTimer;

	void Start () {
		breakMesSw = false;
		breakLabel.text = string.Empty;
	}

	void Update () {
		if(breakMesSw){
			breakMesSw = false;
			if(config.gameLang == 0){
				breakLabel.text = breakPlayerName + " ブレイク！";
			}
			else{
				breakLabel.text = breakPlayerName + " BREAK!";
			}
			// A new break restarts the full showTime.
			breakTimer = showTime;
		}

		//時間が来たら消す
		if(breakTimer > 0){
			breakTimer -= Time.deltaTime;
			if(breakTimer <= 0){
				breakLabel.text = string.Empty;
			}
		}
	}
}
