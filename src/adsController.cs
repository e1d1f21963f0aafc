/*
 * Gates the start of play behind an optional ad. Start either activates the three game objects and
 * destroys itself at once, or picks an ad provider and prepares it. Update then shows the ad or
 * gives up, and once isAdsCancel is true it activates the same objects, clears
 * btlUImanage.showAdsFlag and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class adsController : MonoBehaviour {

	public GameObject mainGameSys;
	public GameObject machineFrame;
	public GameObject mainUI;
	private bool isAdsCancel;
	private float adsCancelTimer;
	private int selectAdsType;//0:unity 1:KicCloud


	// Use this for initialization
	void Start () {
		if (btlUImanage.showAdsFlag) {
			//広告抽選
			isAdsCancel = false;
			adsCancelTimer = 0f;
			selectAdsType = 0;//0:unity 1:KicCloud
			// Ads are skipped at player level 4 or below, when removeAd is 1, or when the platform
			// lacks support.
			if (varMan.playerLv <= 4) isAdsCancel = true;
			//広告抽選
			//広告削除
			if (varMan.removeAd == 1) isAdsCancel = true;
			//広告削除

			if (Advertisement.isSupported == false)  {
				isAdsCancel = true;
			}

			//UnityAds
			if (config.gameLang == 0 && isAdsCancel == false) {
				// Only reached when gameLang is 0: lot runs 0 to 99, so values 90 to 99, ten in a
				// hundred, pick type 1.
				int lot = UnityEngine.Random.Range (0, 100);
                if (lot >= 90) selectAdsType = 1;
			} 
			if(selectAdsType == 0) {
                if (!isAdsCancel) {
                    if (Application.platform == RuntimePlatform.Android) {
                        Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
                    } else {
                        Advertisement.Initialize ("YOUR_UNITY_ADS_TEST_GAME_ID", false);
                    }
                }
                // Checked right after Initialize; if the ads are not initialized yet, the ad is
                // cancelled rather than waited for.
                if (!Advertisement.isInitialized) {
					isAdsCancel = true;
				}
			} else if (selectAdsType == 1) {
				//KiiCloudUPCアドイン
			}
		} else {
			// With no ad requested, the game starts immediately and showAdsFlag keeps its value.
			mainGameSys.SetActive (true);
			machineFrame.SetActive (true);
			mainUI.SetActive (true);
			Destroy (this.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if (isAdsCancel == false) {
			if(selectAdsType == 0) {
				//UnityAds
				if (Advertisement.isReady(null)) {
					ShowOptions options = new ShowOptions();
					options.pause = true;
					// Whatever the result, the callback lets the next Update restore the game.
					options.resultCallback = result => {
						isAdsCancel = true;
					};
					Advertisement.Show (null, options);
				} else {
					// If no ad is ready within 3 seconds of summed frame time, the game starts
					// without one.
					adsCancelTimer += Time.deltaTime;
					if (adsCancelTimer > 3f) {
						isAdsCancel = true;
					}
				}
			} else if (selectAdsType == 1) {
				//KiiCloudUPCアドイン
				varMan.appCCloud.Ad.ShowCutinView();
				isAdsCancel = true;
			}
		} else {
			mainGameSys.SetActive (true);
			machineFrame.SetActive (true);
			mainUI.SetActive (true);
			btlUImanage.showAdsFlag = false;
			Destroy (this.gameObject);
		}
	}

}
