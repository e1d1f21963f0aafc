/*
 * Lists single-player missions from the local SQLite game database and prepares the chosen one for
 * play. loadData raises a static flag, and the next Update reads mission ids 1 to 39 into the
 * static singleData table. It then walks the ids in ascending order, placing a row for each
 * mission that the player's level and scenario progress unlock. detailInnerNum maps each row
 * number to its mission id; viewDetail and decideMission look the mission up through it using
 * selectedNumber.
 */
using UnityEngine;

public class menuSingle : MonoBehaviour {
	
	SQLiteDB db;
	private string dbPath;
	
	public GameObject mainPanel=null;
	private TweenPosition mainPanelTween;

	private static bool openSw=false;

	public UIPanel rootPanel;
	private static bool loadSw;
	private float loadPanelTimer;
	private float loadPanelDeray;
	/// <summary>
	/// Row i holds mission id i: 0 is the name, 1 the unlock level, 2 the required scenario, 3 the
	/// prize, 4 the exp, 5 the difficulty, 6 the map, 7 param1 (parsed as the time limit) and 8 the
	/// detail text.
	/// </summary>
	private static string[,] singleData = new string[40,10];

	public int selectedNumber = 0;
	private static int lineCounter = 0;
	private GameObject[] deleteObj = new GameObject[40];
	private int currentMissionNum=1;
	/// <summary>
	/// Maps row number to mission id and is filled as rows are placed. Index 0 is unused.
	/// </summary>
	private int[] detailInnerNum = new int[41];
	
	
	public UILabel infoLabel;
	public UILabel prizeLabel;
	public UILabel infoTitle;
	public UISprite mapImage;
	public TweenPosition viewPanelTween;
	
	void Start () {
		lineCounter=0;
		
		db = new SQLiteDB (); 
		if (Application.platform == RuntimePlatform.Android){
			dbPath = Application.persistentDataPath+"/gameDataCopyed.db";
		}else{
			dbPath = Application.streamingAssetsPath+"/gameData.db";
		}
		
		loadSw = false;
		loadPanelTimer = 0;
		loadPanelDeray =0;
		selectedNumber = 0;
		currentMissionNum=1;
		
		mainPanelTween = mainPanel.GetComponent<TweenPosition>();

	}
	
	void Update () 
	{
		mainPanelTween.from = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.from.y,mainPanelTween.from.z);
		mainPanelTween.to = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.to.y,mainPanelTween.to.z);

		if(openSw==true ){
			openSw = false;
			lineCounter =1;
			loadPanelDeray=0;
			db.Open(dbPath);
			if(config.encryptedDB)
			{
				db.Key(config.wbduabia);
			}
			for(int i =1;i<40;i++){
				string query = "SELECT * FROM single WHERE id = "+i;
				
				SQLiteQuery qr = new SQLiteQuery( db,query);
				while ( qr.Step() ){
					singleData[i,0]=qr.GetString("name");
					singleData[i,1]=qr.GetInteger("unlockLv").ToString();
					singleData[i,2]=qr.GetInteger("require").ToString();
					singleData[i,3]=qr.GetInteger("prize").ToString();
					singleData[i,4]=qr.GetInteger("exp").ToString();
					singleData[i,5]=qr.GetInteger("difficulty").ToString();
					singleData[i,6]=qr.GetInteger("map").ToString();
					singleData[i,7]=qr.GetString("param1");
					singleData[i,8]=qr.GetString("detail");
				}
				
			}
			db.Close();
			loadSw = true;
			
		}
		
		// A mission that fails the checks leaves loadSw set, so the next frame tests the following
		// id without waiting for the timer.
		if (lineCounter >=1 && loadSw==true ) {
			
			if(varMan.playerLv >= int.Parse(singleData[currentMissionNum,1])){
				int tmpPoint = int.Parse(singleData[currentMissionNum,2]);
				if(tmpPoint==0){
					tmpPoint=1;
				}else if(tmpPoint==99){
					tmpPoint=40;
				}
				// A require of 0 always passes, 99 checks scenarioFlag[39], and any other n checks
				// scenarioFlag[n-1].
				if(singleData[currentMissionNum,2]=="0" || varMan.scenarioFlag[tmpPoint-1]=="1"){
					detailInnerNum[lineCounter]=currentMissionNum;
					
					
					
					float ypos = 175 - (lineCounter-1) * 45;
					
					float xpos = transform.localPosition.x *-1 - 25;
					GameObject obj = Instantiate(Resources.Load("gui/singleRowBack"),Vector3.zero,Quaternion.identity)as GameObject;
					deleteObj[lineCounter] = obj;
					// Rows are named by row number, not by mission id; detailInnerNum translates
					// back.
					obj.name = lineCounter.ToString();
			
					UISprite sprite = obj.GetComponent<UISprite>();
					obj.transform.parent = transform;
					obj.transform.localScale = new Vector3(1,1,1);
					sprite.width = Mathf.RoundToInt(rootPanel.width)-50;
					obj.transform.localPosition = new Vector3(xpos,ypos,0);
					UIButton btn = obj.GetComponent<UIButton>();
					EventDelegate.Add(btn.onClick, viewDetail);
					EventDelegate.Add(btn.onClick, viewPanelTween.PlayForward);
					EventDelegate.Add(btn.onClick, mainPanelTween.PlayReverse);
					
					UILabel label1 = obj.transform.FindChild("name").gameObject.GetComponent<UILabel>();
					UILabel label2 = obj.transform.FindChild("detail").gameObject.GetComponent<UILabel>();
					label1.text = "★"+singleData[currentMissionNum,5]+"　"+singleData[currentMissionNum,0];
					// A scenarioFlag[id-1] other than "0" marks the mission as cleared.
					if(varMan.scenarioFlag[currentMissionNum-1]=="0"){
						label2.text = string.Empty;
					}else{
						label2.text = "クリア済";
					}
					loadSw = false;
				}
			}  
				currentMissionNum++;
				// Past id 39, loadPanel resets both counters and ends the run.
				if(currentMissionNum > 39){
					loadPanel();
				}
			
		}
		
		if (lineCounter >=1) {
			loadPanelTimer += Time.deltaTime;
			loadPanelDeray += Time.deltaTime;
		}
		// loadPanel also waits for loadSw to be cleared, that is, for a row to have been placed.
		// Rows therefore follow 0.05 seconds apart once the run is 0.5 seconds old.
		if (loadPanelTimer >= 0.05f && loadPanelDeray >=0.5f && loadSw==false) {
			
			loadPanel();
		}
	}
	

	
	public void loadData(){
		openSw=true;
		lineCounter=1;
	}

	private void loadPanel(){
		lineCounter++;
		loadSw = true;
		loadPanelTimer = 0;
		if (lineCounter > 39 || currentMissionNum > 39) {
			Debug.Log("#check point#");
			lineCounter=0;
			currentMissionNum = 1;
		}
	}
	
	public void deletePanel(){
		for(int i=1;i<40;i++){
			if(deleteObj[i]!=null){
				Destroy(deleteObj[i]);
			}
		}
	}

	public void viewDetail(){
		int id = detailInnerNum[selectedNumber];
		string difficultyStr = string.Empty;
		// Difficulty 1 to 10 gives that many stars; any other value leaves the string empty.
		if(int.Parse(singleData [id, 5])==1){
			difficultyStr ="★";
		}else if(int.Parse(singleData [id, 5])==2){
			difficultyStr ="★★";
		}else if(int.Parse(singleData [id, 5])==3){
			difficultyStr ="★★★";
		}else if(int.Parse(singleData [id, 5])==4){
			difficultyStr ="★★★★";
		}else if(int.Parse(singleData [id, 5])==5){
			difficultyStr ="★★★★★";
		}else if(int.Parse(singleData [id, 5])==6){
			difficultyStr ="★★★★★★";
		}else if(int.Parse(singleData [id, 5])==7){
			difficultyStr ="★★★★★★★";
		}else if(int.Parse(singleData [id, 5])==8){
			difficultyStr ="★★★★★★★★";
		}else if(int.Parse(singleData [id, 5])==9){
			difficultyStr ="★★★★★★★★★";
		}else if(int.Parse(singleData [id, 5])==10){
			difficultyStr ="★★★★★★★★★★";
		}
		
		infoTitle.text = singleData [id, 0];
		if(varMan.scenarioFlag[id-1]=="0"){
			prizeLabel.text ="獲得資金　＃　"+ singleData [id, 3]+"\n獲得経験値　＃　"+ singleData [id, 4];
		}else{
			// A cleared mission pays a third, with integer division done before rounding: a prize
			// of 1000 gives 333 and 200 exp gives 66.
			prizeLabel.text ="獲得資金　＃　"+ Mathf.RoundToInt(int.Parse(singleData[id, 3])/3)+"\n獲得経験値　＃　"+Mathf.RoundToInt(int.Parse(singleData[id, 4])/3);
		}
		
		infoLabel.text = singleData [id, 8] +"\n\n難易度 "+difficultyStr;
		
		// Map codes other than 1 to 4 leave both the sprite and selectMapCode unchanged.
		if(singleData [id, 6] == "1"){
			mapImage.spriteName ="c01";
			varMan.selectMapCode	= "1";
		}else if(singleData [id, 6] == "2"){
			mapImage.spriteName ="c02";
			varMan.selectMapCode	= "2";
		}else if(singleData [id, 6] == "3"){
			mapImage.spriteName ="c03";
			varMan.selectMapCode	= "3";
		}else if(singleData [id, 6] == "4"){
			mapImage.spriteName = "c04";
			varMan.selectMapCode = "4";
		}
		

	}
	
	public void decideMission(){
		int id = detailInnerNum[selectedNumber];
		if(config.roomInfoOpen)
		{
			PhotonNetwork.Disconnect();
		}
		SoundManager.Instance.PlaySE(0);
		
		varMan.singleModeSelected = id;
		// Follows the same reward rule as viewDetail, so the amounts shown match the amounts
		// stored.
		if(varMan.scenarioFlag[id-1]=="0"){
			varMan.snglPrizeVal = int.Parse(singleData [id, 3]);
			varMan.snglExpVal = int.Parse(singleData [id, 4]);
		}else{
			varMan.snglPrizeVal = Mathf.RoundToInt(int.Parse(singleData[id, 3])/3);
			varMan.snglExpVal =Mathf.RoundToInt(int.Parse(singleData[id, 4])/3);
		}
		// param1 must parse as a float, since float.Parse throws otherwise.
		varMan.snglTimeLimit = float.Parse(singleData [id, 7]);
		
		Application.LoadLevel(1);
	}
	
	public void canselMission(){
		SoundManager.Instance.PlaySE(2);
	}
}
