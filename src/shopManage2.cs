using UnityEngine;

public class shopManage2 : MonoBehaviour {
	
	/// <summary>
	/// Item key passed to the appCCloud purchase API, both to read how many coins the server holds
	/// and to reset that count to zero once they are credited.
	/// </summary>
	private const string categoryId = "BACOINS";
	
	/// <summary>
	/// Section shown on the shop screen: 0 is the item list, 1 is the machine/parts view. The
	/// button handlers set it, and Update compares it with tmpSection to detect a change.
	/// </summary>
	private int currentSection;
	private int tmpSection;
	/// <summary>
	/// 1-based index of the selected item; slot nowNum - 1 is read from each 11-entry table below,
	/// so valid values are 1 to 11.
	/// </summary>
	public int nowNum;
	/// <summary>
	/// When true, the next Update redraws the item panel for nowNum and clears the flag, so it must
	/// be set again after any change to the selection or the coin count.
	/// </summary>
	public bool refreshSw;
	
	public UILabel uiTitle;
	public UILabel uiDetail;
	
	public UILabel uiCurrentBC;
	public UILabel uiNeedBC;
	
	public UILabel uiConfirmText;
	
	public UILabel uiNotAvailable;
	
	public GameObject itemGameObject;
	public GameObject itemTitle;
	
	public GameObject machineGameObject;
	public GameObject machineTitle;
	
	public GameObject buyBtnGo;
	public GameObject cantBuyBtnGo;
	public GameObject openPurchaseGo;
	
	public UIButton removeAdBtn;
	
	
	string[] titleContainer = new string[11]{
		"",
		"BaCoin : 2",
		"BaCoin : 4",
		"BaCoin : 9",
		"BaCoin : 19",
		"BaCoin : 39",
		"BaCoin : 80",
		"ブーストプラン : １日",
		"ブーストプラン : ７日",
		"JKR開放",
		"広告除去"
	};
	
	string[] detailContainer = new string[11]{
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"カラー開放、保存枠拡張、即時修理、パーツ購入などにはBaCoinが必要です。",
		"購入後１日間、獲得経験値、獲得賞金、パーツの入手確率が増加します。",
		"購入後７日間、獲得経験値、獲得賞金、パーツの入手確率が増加します。",
		"最高難度ミッションを開放します。\n(このミッションでしか入手できないパーツがあります)",
		"ゲーム中の広告を除去します。"
	};
	
	string[] titleContainer2 = new string[11]{
		"BaCoin : 1",
		"BaCoin : 2",
		"BaCoin : 4",
		"BaCoin : 9",
		"BaCoin : 19",
		"BaCoin : 39",
		"BaCoin : 80",
		"BoostPlan : 1day",
		"BoostPlan : 7days",
		"JKR Unlocks",
		"Removes ads"
	};
	
	string[] detailContainer2 = new string[11]{
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"To unlock new colors, additional save slots, instant repair, and new parts, you'll need BaCoin.",
		"Earn more experience, more prize money, and have a better chance of getting parts for one day after purchase.",
		"Earn more experience, more prize money, and have a better chance of getting parts for seven days after purchase.",
		"Unlocks the highest-difficulty mission. \n(Some parts can only be earned on this mission)",
		"Removes ads from the game."
	};
	
	/// <summary>
	/// BaCoin price per item. Entries 1 to 7 are coin packs bought through the store, so their
	/// price is 0 and they never reach the BC check.
	/// </summary>
	int[] needBCcontainer = new int[11]{
		0,
		0,
		0,
		0,
		0,
		0,
		0,
		4,
		24,
		32,
		10
	};
	
	private int currentServerCoins = 0;
	/// <summary>
	/// Holds the amount just added to numOfTicket, so it can be taken back if saving fails.
	/// </summary>
	private int currentServerCoinsBack = 0;
	private float BCrefreshTimer;
	private float serverCoinProccessingDelay;
	// Use this for initialization
	void Start () {

		// Runs before anything else so that coins that have expired are already cleared when the
		// panel first shows the balance.
		deleteCoinsChk();
		nowNum = 1;
		refreshSw = true;
		
		BCrefreshTimer = 0;
		serverCoinProccessingDelay = 0;
		
		// A value of 1 means ad removal is already owned, so its button is disabled.
		if(varMan.removeAd == 1){
			removeAdBtn.isEnabled = false;	
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		//ボタンアクション画面切り替え
		if(tmpSection != currentSection){
			tmpSection = currentSection;
			
			if(currentSection == 0){
				
				itemGameObject.SetActive(true);
				itemTitle.SetActive(true);
				
				machineGameObject.SetActive(false);
				machineTitle.SetActive(false);
				
			}else if(currentSection == 1){//アームパーツ
				
				itemGameObject.SetActive(false);
				itemTitle.SetActive(false);
				
				machineGameObject.SetActive(true);
				machineTitle.SetActive(true);
				
				//リストクリア
				uiTitle.text = "";
				uiDetail.text = "";
				
				uiNeedBC.text = "";
				uiCurrentBC.text = "";
				
				buyBtnGo.SetActive(false);
				cantBuyBtnGo.SetActive(false);
				
			}
			
		}

		//アイテム情報
		if(currentSection == 0 && refreshSw){
			
			refreshSw = false;
			
			if(config.gameLang == 0){
				
				uiTitle.text = titleContainer[nowNum - 1];
				uiDetail.text = detailContainer[nowNum - 1];
				
			}else{
				
				uiTitle.text = titleContainer2[nowNum - 1];
				uiDetail.text = detailContainer2[nowNum - 1];
				
			}
			
			
			//アイテム追加購入
			if(nowNum > 7){
				
				if(needBCcontainer[nowNum - 1] == 0){
				 uiNeedBC.text = "";
				}else{
				 uiNeedBC.text = needBCcontainer[nowNum - 1] + " BC";
				}
				
				if(config.gameLang == 0){
					uiCurrentBC.text = "所持BaCoin " + varMan.numOfTicket + " BC";
				}else{
					uiCurrentBC.text = "Current BaCoin " + varMan.numOfTicket + " BC";
				}
				
				
				// Example: with 30 BC and the 7-day boost (nowNum 9, price 24), 30 >= 24, so the
				// buy button and the confirmation text ("30 → 6") are shown.
				if(varMan.numOfTicket >= needBCcontainer[nowNum - 1]){
					
					// The unlock and ad-removal items can be bought only once, so an owned one
					// shows "already activated" instead of a buy button.
					if(nowNum == 10 && varMan.openJKR){
						
						 buyBtnGo.SetActive(false);
						 cantBuyBtnGo.SetActive(true);
						 
						 if(config.gameLang == 0){
						 	uiNotAvailable.text = "購入済み";
						 }else{
						 	uiNotAvailable.text = "Already activated";
						 }
						 
						 openPurchaseGo.SetActive(false);
						
					}else if(nowNum == 11 && varMan.removeAd == 1){
						
						 buyBtnGo.SetActive(false);
						 cantBuyBtnGo.SetActive(true);
						 
						 if(config.gameLang == 0){
						 	uiNotAvailable.text = "購入済み";
						 }else{
						 	uiNotAvailable.text = "Already activated";
						 }
						 
						 openPurchaseGo.SetActive(false);
						
					}else{
					
						 buyBtnGo.SetActive(true);
						 cantBuyBtnGo.SetActive(false);
						 
						 openPurchaseGo.SetActive(false);
						 
						 
						 if(config.gameLang == 0){
						 	uiConfirmText.text = "現在の所持BaCoin # "+varMan.numOfTicket+" BC\n"
									 		+"必要BaCoin # "+needBCcontainer[ nowNum - 1 ]+" BC\n\n"
									 		+"↓\n\n"
									 		+"購入後のBaCoin # "+(varMan.numOfTicket - needBCcontainer[ nowNum - 1 ])+" BC";
						 }else{
						 	uiConfirmText.text = "Currently owned BaCoin: "+varMan.numOfTicket+" BC\n"
											+"BaCoin Needed: "+needBCcontainer[ nowNum - 1 ]+" BC\n\n"
											+"↓\n\n"
											+"BaCoin After Purchase: "+(varMan.numOfTicket - needBCcontainer[ nowNum - 1 ])+" BC";
						 }
				 	
					}
					
				}else{
					
					 buyBtnGo.SetActive(false);
					 cantBuyBtnGo.SetActive(true);
					 
					 if(config.gameLang == 0){
					 	uiNotAvailable.text = "BCが足りません";
					 }else{
					 	uiNotAvailable.text = "Not enough BC";
					 }
					 
					 openPurchaseGo.SetActive(false);
					 
				}
				
			}else{
				
				 uiNeedBC.text = "";
				 
				 uiCurrentBC.text = "";
				 
				 buyBtnGo.SetActive(false);
				 cantBuyBtnGo.SetActive(false);
				 
				 openPurchaseGo.SetActive(true);
				 
			}
			
		}
		
		// Once the timer passes 3 seconds it is not reset, so the server coin count is read on
		// every later frame.
		BCrefreshTimer += Time.deltaTime;
		if(BCrefreshTimer > 3.0f){
			
			currentServerCoins = varMan.appCCloud.Purchase.GetItemCount(categoryId);
			
		}
		
		serverCoinProccessingDelay += Time.deltaTime;
		// Server coins are credited only after 5 seconds have passed since the last credit
		// attempt. The counter is reset at the end of this block whether the save works or not.
		if(currentServerCoins > 0 && serverCoinProccessingDelay > 5.0f){
			
			varMan.numOfTicket += currentServerCoins;
			currentServerCoinsBack = currentServerCoins;
			currentServerCoins = 0;
			
			//最後にコインを購入した日時を記録する
			varMan.lastOrderCoinDate = varMan.bonusDataServer;
			
			//保存処理
			bool setDataSw = varMan.saveBasicData();
			if(!setDataSw){
				setDataSw = varMan.saveBasicData();	
			}
			
			// On failure the added coins are taken back out of numOfTicket, and the server count
			// is left as it is.
			if(!setDataSw){
				
				currentServerCoins = currentServerCoinsBack;
				varMan.numOfTicket -= currentServerCoinsBack;
				currentServerCoinsBack = 0;
				currentServerCoins = 0;
				
				if(PlayerPrefs.HasKey("npcs")){
					PlayerPrefs.SetInt("npcs", currentServerCoins + PlayerPrefs.GetInt("npcs"));
				}else{
					PlayerPrefs.SetInt("npcs", currentServerCoins);
				}
				
			}else{
				// Zeroing the server count only after a successful save keeps the same coins from
				// being credited again on the next read.
				varMan.appCCloud.Purchase.SetItemCount(categoryId, 0);
				currentServerCoinsBack = 0;
			}
			
			serverCoinProccessingDelay = 0;
		}
		
		
		
			
		//ローカルに記録してあったコインを処理対象に戻す
		if(PlayerPrefs.HasKey("npcs")){
			
			currentServerCoins += PlayerPrefs.GetInt("npcs");
			PlayerPrefs.DeleteKey("npcs");
			
		}
	
		
		
	}
	
	/// <summary>
	/// Clears every BaCoin if more than about 180 days have passed since the last coin order. Both
	/// dates are strings whose first 8 characters are year (4 digits), month (2) and day (2). The
	/// stored value "0" means no order has been made yet.
	/// </summary>
	private void deleteCoinsChk () {
		
		//BaCoinの期限処理
		if(varMan.lastOrderCoinDate != "0"){ //初回起動時ではない場合
			
			float diffDate = 0;
			
			int lastDD = int.Parse( varMan.lastOrderCoinDate.Substring(6,2) );
			int nowDD = int.Parse( varMan.bonusDataServer.Substring(6,2) );
			int lastMM = int.Parse( varMan.lastOrderCoinDate.Substring(4,2) );
			int nowMM = int.Parse( varMan.bonusDataServer.Substring(4,2) );
			int lastYYYY = int.Parse( varMan.lastOrderCoinDate.Substring(0,4) );
			int nowYYYY = int.Parse( varMan.bonusDataServer.Substring(0,4) );
			
			// The day count is approximate: 365 days per year and 30.4 per month. Example: a
			// 6-month gap with the same day gives 6 × 30.4 = 182.4, which is over 180, so the
			// balance is reset.
			diffDate = (nowYYYY - lastYYYY) * 365f;
			diffDate += (nowMM - lastMM) * 30.4f;
			diffDate += (nowDD - lastDD) * 1f;
			
			Debug.Log("#コインを購入してから何日が経過したか#"+diffDate);
			
			//６ヶ月以上経過していたら、消去する
			if(diffDate > 180){
				
				varMan.numOfTicket = 0;
				
			}
			
		}
		
	}
	
	public void btacMisc(){
		SoundManager.Instance.PlaySE(1);
		
		currentSection = 0;
	}
	
	public void btacParts(){
		SoundManager.Instance.PlaySE(1);
		
		currentSection = 1;
	}
	
	public void moveAssemble(){
		SoundManager.Instance.PlaySE(1);
		
		Application.LoadLevel(5);
	}
	
	public void returnMain(){
		SoundManager.Instance.PlaySE(2);
		
		Application.LoadLevel(6);
	}
	
	public void moveBlackMarket(){
		SoundManager.Instance.PlaySE(1);
		
		Application.LoadLevel(10);
	}
	
	public void showPurchaseWindow(){
		SoundManager.Instance.PlaySE(1);
		
		varMan.appCCloud.Purchase.OpenPurchaseView();
	}
	
	/// <summary>
	/// Deducts the price without checking the balance. It relies on Update showing the buy button
	/// only when numOfTicket covers the price.
	/// </summary>
	public void purchaseOtherContent(){
		SoundManager.Instance.PlaySE(0);
		
		varMan.numOfTicket -= needBCcontainer[nowNum - 1];
		
		long bstPlanAddTime = 0;
		
		//ブーストを購入していた場合
		if(nowNum == 8){
			
			// The boost time is counted in minutes: 8 × 60 × 3 = 1440, which is one day.
			bstPlanAddTime += (8 * 60 * 3);
			
			if(varMan.bstPlanDate == "0"){
				// Ticks divided by TicksPerMinute gives the current time in whole minutes. If a
				// boost is still stored, the new time is added to its end value instead, so bought
				// boosts stack.
				varMan.bstPlanDate = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute + bstPlanAddTime).ToString();
			}else{
				varMan.bstPlanDate = (bstPlanAddTime + long.Parse( varMan.bstPlanDate )).ToString();
			}
			
		}else if(nowNum == 9){
			
			// 60 × 8 × 21 = 10080 minutes, which is seven days.
			bstPlanAddTime += (60 * 8 * 21);
			
			if(varMan.bstPlanDate == "0"){
				varMan.bstPlanDate = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute + bstPlanAddTime).ToString();
			}else{
				varMan.bstPlanDate = (bstPlanAddTime + long.Parse( varMan.bstPlanDate )).ToString();
			}
			
		}else if(nowNum == 10){
			
			varMan.openJKR = true;
			
		}else if(nowNum == 11){
			
			varMan.removeAd = 1;
			
		}
		
		bool setDataSw = varMan.saveBasicData();
		if(!setDataSw){
			setDataSw = varMan.saveBasicData();	
		}
		
		// Makes Update redraw the panel with the new balance and any "already activated" state.
		refreshSw = true;
	}

}
