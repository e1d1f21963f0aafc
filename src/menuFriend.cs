/*
 * Shows the signed-in player's friend list through Kii Cloud and handles friend invites, friend
 * details, friend matches and friend removal. Start accepts at most one pending invite from the
 * app-wide friendData bucket into the user's myFriendData bucket. loadData only raises a static
 * flag. The next Update fetches up to 100 friends into the static id and name arrays, and later
 * passes place one row at a time on a timer. Clicking a row runs viewDetail, which reads the
 * friend's userData record by selectedNumber; decideMission and friendDelete use the same index.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;
using System;

public class menuFriend : MonoBehaviour {

	public GameObject mainPanel=null;
	private TweenPosition mainPanelTween;

	/// <summary>
	/// Static, like loadSw, lineCounter and the id and name arrays, so this state is shared by
	/// every menuFriend instance.
	/// </summary>
	private static bool openSw=false;
	
	public UIPanel rootPanel;
	private static bool loadSw;
	private float loadPanelTimer;
	private float loadPanelDeray;
	private static string lvData;
	private static string rankData;
	/// <summary>
	/// Slot 0 is never filled. Friends occupy indices 1 to 100 in query order, and any slot beyond
	/// the friend count stays null.
	/// </summary>
	private static string[] idData = new string[101];
	private static string[] nameData = new string[101];
	
	public int selectedNumber = 0;
	private static int lineCounter = 0;
	/// <summary>
	/// Rows are stored by lineCounter so deletePanel can destroy indices 1 to 99.
	/// </summary>
	private GameObject[] deleteObj = new GameObject[101];
	private int currentMissionNum=1;
	
	
	public UILabel lvLabel;
	public UILabel prizeLabel;
	public UILabel devLavel;
	public UILabel infoTitle;
	public TweenPosition viewPanelTween;
	public GameObject nonFriendObj;
	public GameObject deleteConfirm;

	public UIPanel myScrollPanel;
	
	void Start () {
		lineCounter=0;
		loadSw = false;
		loadPanelTimer = 0;
		loadPanelDeray =0;
		selectedNumber = 0;
		currentMissionNum=1;
		
		mainPanelTween = mainPanel.GetComponent<TweenPosition>();

		if(config.kiiOffLine==false){
			checkInvite();
		}

	}
	
	void Update () 
	{
		// Only the x of both tween ends follows the panel's current x. The tween then moves the
		// panel on y and z without snapping it back horizontally.
		mainPanelTween.from = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.from.y,mainPanelTween.from.z);
		mainPanelTween.to = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.to.y,mainPanelTween.to.z);

		if (openSw == true) {
			openSw = false;
			lineCounter = 1;
			loadPanelDeray = 0;
			KiiQuery objquery = new KiiQuery();
			// A limit of 100 fits idData and nameData, which hold indices 1 to 100.
			objquery.Limit = 100;
			try {
				KiiQueryResult<KiiObject> objs = KiiUser.CurrentUser.Bucket("myFriendData").Query(objquery);
				
				bool findFlag = false;
				int innerC=1;
				foreach (KiiObject obj in objs)
				{
					findFlag=true;
					idData[innerC] = (string)obj["friendid"];
					nameData[innerC] = (string)obj["friendName"];
					innerC++;
				}
				
				if(findFlag==false){
					nonFriendObj.SetActive(true);
				}else{
					nonFriendObj.SetActive(false);
				}
				
			} catch (Exception e) {
				Debug.Log(e);
			}
			loadSw = true;

		}
		
		
		// At most one row is placed per pass. A null name leaves loadSw set, so each following
		// frame skips one more index until currentMissionNum reaches 100 and loadPanel ends the
		// run.
		if (lineCounter >=1 && loadSw==true ) {
			if(nameData[currentMissionNum] != null){
				// Rows stack downward 45 units apart from y 175: lineCounter 1 gives 175, 2 gives
				// 130 and 3 gives 85.
				float ypos = 175 - (lineCounter-1) * 45;
				GameObject obj = Instantiate(Resources.Load("gui/friendRow"),Vector3.zero,Quaternion.identity)as GameObject;
				deleteObj[lineCounter] = obj;
				obj.name = lineCounter.ToString();
				UISprite sprite = obj.GetComponent<UISprite>();
				obj.transform.parent = transform;
				obj.transform.localScale = new Vector3(1,1,1);
				sprite.width = Mathf.RoundToInt(myScrollPanel.width)-50;
				Debug.Log("innerWidth : "+sprite.width);
				obj.transform.localPosition = new Vector3(0,ypos,0);
				UIButton btn = obj.GetComponent<UIButton>();
				
				EventDelegate.Add(btn.onClick, viewDetail);
				EventDelegate.Add(btn.onClick, viewPanelTween.PlayForward);
				EventDelegate.Add(btn.onClick, mainPanelTween.PlayReverse);
				
				UILabel label1 = obj.transform.FindChild("name").gameObject.GetComponent<UILabel>();
				UILabel label2 = obj.transform.FindChild("detail").gameObject.GetComponent<UILabel>();
				label1.text = nameData[currentMissionNum];
				label2.text = string.Empty;
				loadSw = false;
			}  
			currentMissionNum++;
			if(currentMissionNum >= 100){
				loadPanel();
			}
			
		}
		
		
		if (lineCounter >=1) {
			loadPanelTimer += Time.deltaTime;
			loadPanelDeray += Time.deltaTime;
		}
		// Once the run is 0.5 seconds old, loadPanel fires every 0.05 seconds, advancing
		// lineCounter and allowing the next row.
		if (loadPanelTimer >= 0.05f && loadPanelDeray >=0.5f) {
			
			loadPanel();
		}
	}
	
	
	public void loadData(){
		openSw=true;
		lineCounter=1;
	}
	
	private void loadPanel(){
		// When either counter reaches 100 the run ends: lineCounter 0 stops both row placement and
		// the timers in Update.
		lineCounter++;
		loadSw = true;
		loadPanelTimer = 0;
		if (lineCounter >= 100 || currentMissionNum >= 100) {
			Debug.Log("#check point#");
			lineCounter=0;
			currentMissionNum = 1;
		}
	}
	
	public void deletePanel(){
		for(int i=1;i<100;i++){
			if(deleteObj[i]!=null){
				Destroy(deleteObj[i]);
			}
		}
	}
	
	public void viewDetail(){
		string lvStr = string.Empty;
		int prizeInt = 0;
		// If the query fails or finds nothing, the level stays empty and the prize money stays 0.
		// With several matches, the last one wins.
		string friendKiiID = idData[selectedNumber];
		Debug.Log(friendKiiID);

		KiiQuery query = new KiiQuery(KiiClause.Equals("userID",friendKiiID));
		try{
		KiiQueryResult<KiiObject> objs = Kii.Bucket("userData").Query(query);
		
		foreach (KiiObject obj in objs)
		{	
				lvStr= ((int)obj["lv"]).ToString();
				prizeInt = (int)obj["smoney"];
		}
		}catch(Exception e){
			Debug.Log(e);
		}
		
		// The result is decoded by range. A value of 90000 or more carries a deviation score
		// offset by 90000 and is shown to one decimal, so 90052.37 becomes 52.4. A value of 0
		// means a connection error. Anything else is a rank rounded to an integer.
		float rankNum =varMan.onlineRankCheck(prizeInt,true);
		if(rankNum>=90000){
			rankNum -=90000;
			if(config.gameLang==0){
				devLavel.text = "シーズン偏差値 # "+Mathf.RoundToInt(rankNum*10)/10f;
			}else{
				devLavel.text = "PlayerDeviation # "+Mathf.RoundToInt(rankNum*10)/10f;
			}	
		}else if(rankNum==0){
			if(config.gameLang==0){
				devLavel.text = "通信エラー";
			}else{
				devLavel.text = "ConnectionError";
			}
		}else{
			if(config.gameLang==0){
				devLavel.text = "シーズンランク # "+Mathf.RoundToInt(rankNum)+"位";
			}else{
				devLavel.text = "PlayerRank # "+Mathf.RoundToInt(rankNum)+"th";
			}			
		}
		
		if(config.gameLang==0){
			prizeLabel.text = "シーズン獲得賞金 # "+prizeInt+"bm";
			infoTitle.text = nameData[selectedNumber];
			lvLabel.text = "プレイヤーレベル # "+lvStr;
		}else{
			prizeLabel.text = "Prize Money Earned: "+prizeInt+"bm";
			infoTitle.text = nameData[selectedNumber];
			lvLabel.text = "PlayerLevel # "+lvStr;
		}	
		
	}
	
	private void checkInvite(){
		
		// Only the first invite addressed to varMan.kiiUserName is handled per call, because the
		// break ends the loop on the first result; any others wait for a later Start.
		KiiQuery query = new KiiQuery(KiiClause.Equals("myid",varMan.kiiUserName));
		
		try {
			KiiQueryResult<KiiObject> objs = Kii.Bucket("friendData").Query(query);
			
			
			string friendid=string.Empty;
			string friendname=string.Empty;
			string campain=string.Empty;
			int innerWorkC=0;
			KiiObject invite=null;
			
			foreach (KiiObject obj in objs)
			{
				if(innerWorkC==0){
					friendid = (string)obj["friendid"];
					friendname = (string)obj["friendName"];
					campain = (string)obj["campain"];
					invite = obj;
					break;
				}
			}
			
			// friendid stays empty when no invite exists, so everything below is skipped.
			if(friendid!=string.Empty){
								
				KiiQuery query2 = new KiiQuery(KiiClause.Equals("friendid",friendid));
				KiiQueryResult<KiiObject> objs2 = KiiUser.CurrentUser.Bucket("myFriendData").Query(query2);
				
				// Any stored entry with the same friendid means the friend already exists, so only
				// the invite is removed.
				foreach (KiiObject obj2 in objs2)
				{
					Debug.Log("#すでに登録しているため、処理終了#");
					invite.Delete();
					return;
				}
				
				KiiBucket bucket = KiiUser.CurrentUser.Bucket("myFriendData");
				KiiObject newFriend = bucket.NewKiiObject();
				newFriend["friendid"] = friendid;
				newFriend["friendName"] = friendname;
				// The invite is deleted only after Save returns. If Save throws, the catch logs
				// the error and the invite remains for the next Start.
				newFriend.Save();
				invite.Delete();
				
				// The bonus follows the save and the delete, so it is granted only for an invite
				// accepted in this call. An already-stored friend returns earlier without it.
				if(campain=="1"){
					varMan.alertStack[2]=10;
					varMan.playerMoney +=20000;
					bool saved = varMan.saveBasicData();
				}
			}
		} catch (Exception e) {
			Debug.Log(e);
		}
		
	}
	
	/// <summary>
	/// Sets friend-match mode and hands the selected friend's id to btlUImanage before loading
	/// scene 1. An open Photon room connection is dropped first.
	/// </summary>
	public void decideMission(){
		if(config.roomInfoOpen)
		{
			PhotonNetwork.Disconnect();
		}
		SoundManager.Instance.PlaySE(0);
		
		varMan.playMode=0;
		varMan.onlineMatchType = 2;//フレンドマッチ
		btlUImanage.friendID = idData[selectedNumber];
		
		Application.LoadLevel(1);
	}
	
	public void canselMission(){
		SoundManager.Instance.PlaySE(2);
	}

	public void showDeleteConfirm(){
		deleteConfirm.SetActive(true);
	}
	
	public void cancelDelete(){
		deleteConfirm.SetActive(false);
	}
	
	/// <summary>
	/// Removes every myFriendData entry for the selected id. In each myCodeData object, it then
	/// sets the field named by that id to "0". The arrays are replaced with empty ones, so a later
	/// loadData refetches them; existing rows are not destroyed here.
	/// </summary>
	public void friendDelete(){
		string deleteID = idData[selectedNumber];

		KiiQuery query = new KiiQuery(KiiClause.Equals("friendid",deleteID));
		KiiQueryResult<KiiObject> objs = KiiUser.CurrentUser.Bucket("myFriendData").Query(query);
		
		foreach (KiiObject obj in objs)
		{
			obj.Delete();
		}

		query = new KiiQuery();
		KiiQueryResult<KiiObject> objs2 = KiiUser.CurrentUser.Bucket("myCodeData").Query(query);
		
		foreach (KiiObject obj2 in objs2)
		{
			obj2[deleteID]="0";
			obj2.Save();
		}
		
		idData = new string[101];
		nameData = new string[101];

		deleteConfirm.SetActive(false);

	}
	
}
