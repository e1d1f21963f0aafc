/*
 * Lists in-game mail read from the local SQLite game database, highest visible id first, and shows
 * the detail of a selected mail. loadData raises a static flag, and the next Update reads mail ids
 * 1 to 39 into the static singleData table. On a timer, each later pass then scans downward from
 * currentMailNum for the next mail the player may see and places one row for it. Each row is named
 * by its mail id, which viewDetail reads back through selectedNumber.
 */
using UnityEngine;

public class menuMail : MonoBehaviour {
	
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
	/// Row i holds mail id i: column 0 is the sender, 1 the required level, 2 the required
	/// scenario, 3 the present, 4 the message and 5 the title. Row 0 is unused.
	/// </summary>
	private static string[,] singleData = new string[40,6];

	public int selectedNumber = 0;
	private static int lineCounter = 0;
	private GameObject[] deleteObj = new GameObject[40];
	private int currentMailNum=39;
	
	
	public UILabel infoLabel;
	public UILabel prizeLabel;
	public UILabel infoTitle;
	public UISprite mapImage;
	public TweenPosition viewPanelTween;
	public GameObject presentBtn;
	
	void Start () {
		lineCounter=0;
		db = new SQLiteDB ();
		// On Android the database is read from a copy under persistentDataPath; elsewhere it is
		// read directly from streamingAssetsPath.
		if (Application.platform == RuntimePlatform.Android){
			dbPath = Application.persistentDataPath+"/gameDataCopyed.db";
		}else{
			dbPath = Application.streamingAssetsPath+"/gameData.db";
		}
		
		loadSw = false;
		loadPanelTimer = 0;
		loadPanelDeray =0;
		selectedNumber = 0;
		currentMailNum=39;
		
		mainPanelTween = mainPanel.GetComponent<TweenPosition>();

	}
	
	void Update () 
	{
		mainPanelTween.from = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.from.y,mainPanelTween.from.z);
		mainPanelTween.to = new Vector3 (mainPanel.transform.localPosition.x,mainPanelTween.to.y,mainPanelTween.to.z);

		if (openSw == true) {
			openSw = false;
			lineCounter = 1;
			loadPanelDeray = 0;
			db.Open(dbPath);
			if(config.encryptedDB)
			{
				db.Key(config.wbduabia);
			}
			// Every id from 1 to 39 needs a row, since the scan below calls int.Parse on these
			// values and a slot that was never filled is null.
			for(int i =1;i<40;i++){
				string query = "SELECT * FROM mail WHERE id = "+i;
				
				SQLiteQuery qr = new SQLiteQuery( db,query);
				while ( qr.Step() ){
					singleData[i,0]=qr.GetString("mailFrom");
					singleData[i,1]=qr.GetInteger("sendLv").ToString();
					singleData[i,2]=qr.GetInteger("require").ToString();
					singleData[i,3]=qr.GetString("present");
					singleData[i,4]=qr.GetString("mes");
					singleData[i,5]=qr.GetString("title");
				}
				
			}
			db.Close();
			loadSw = true;
			
		}
		
		if (lineCounter >=1 && loadSw==true ){
			bool hitSw=false;
			// Scans downward until a visible mail is found or id 1 has been checked.
			// currentMailNum is decremented even on a hit, so the found mail is currentMailNum+1:
			// starting at 39 with mail 39 visible leaves 38 and names the row "39".
			for(int i=1;i<41;i++){
				if(currentMailNum<=1){
					i=41;
				}
				if(varMan.playerLv >= int.Parse(singleData[currentMailNum,1])){
					int tmpPoint = int.Parse(singleData[currentMailNum,2]);
					// A require of 0 always passes, 99 checks scenarioFlag[39], and any other n
					// checks scenarioFlag[n-1].
					if(tmpPoint==0){
						tmpPoint=1;
					}else if(tmpPoint==99){
						tmpPoint=40;
					}
					if(singleData[currentMailNum,2]=="0" || varMan.scenarioFlag[tmpPoint-1]=="1"){
						i=41;
						hitSw=true;
					}
				}
				currentMailNum--;
			}
			if(hitSw){
				float ypos = 175 - (lineCounter-1) * 45;
				
				float xpos = transform.localPosition.x *-1 - 25;
				GameObject obj = Instantiate(Resources.Load("gui/mailRowBack"),Vector3.zero,Quaternion.identity)as GameObject;
				deleteObj[lineCounter] = obj;
				obj.name = (currentMailNum+1).ToString();
		
				UISprite sprite = obj.GetComponent<UISprite>();
				obj.transform.parent = transform;
				obj.transform.localScale = new Vector3(1,1,1);
				sprite.width = Mathf.RoundToInt(rootPanel.width)-50;
				obj.transform.localPosition = new Vector3(xpos,ypos,0);
				UIButton btn = obj.GetComponent<UIButton>();
				EventDelegate.Add(btn.onClick, viewDetail);
				EventDelegate.Add(btn.onClick, viewPanelTween.Play);
				EventDelegate.Add(btn.onClick, mainPanelTween.PlayReverse);
				
				UILabel label1 = obj.transform.FindChild("name").gameObject.GetComponent<UILabel>();
				UILabel label2 = obj.transform.FindChild("detail").gameObject.GetComponent<UILabel>();
				label1.text = singleData[currentMailNum+1,5];
				label2.text = singleData[currentMailNum+1,0];
			}
				// Cleared even without a hit. After a miss through id 1, currentMailNum is 0, and
				// loadPanel ends the run.
				loadSw = false;
			
		}
		
		if (lineCounter >=1) {
			loadPanelTimer += Time.deltaTime;
			loadPanelDeray += Time.deltaTime;
		}
		if (loadPanelTimer >= 0.05f && loadPanelDeray >=0.5f) {
			
			loadPanel();
		}
	}
	
  
	
	public void loadData(){
		openSw=true;
		lineCounter=1;
	}
	
	private void loadPanel(){
		lineCounter++;
		
		loadPanelTimer = 0;
		// Ends the run after 39 rows, or once the scan has passed id 1, and resets for the next
		// loadData. Otherwise it allows the next row.
		if (lineCounter > 39 || currentMailNum <=0) {
			lineCounter=0;
			currentMailNum=39;
		}else{
			loadSw = true;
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
		
		// selectedNumber indexes singleData by mail id.
		infoTitle.text = singleData [selectedNumber, 5]+"　from : "+singleData[selectedNumber, 0];
		infoLabel.text = singleData [selectedNumber, 4];
		// An empty present column hides the present button.
		if(singleData [selectedNumber, 3]==string.Empty){
			prizeLabel.text ="添付　＃　なし";	
			
			presentBtn.SetActive(false);
		}else{
			prizeLabel.text ="添付　＃　あり";
			presentBtn.SetActive(true);
		}	
		// Senders other than these three keep whichever sprite was shown before.
		if(singleData[selectedNumber,0]=="B.A.S.C."){
			mapImage.spriteName = "logoBasc";
		}else if(singleData[selectedNumber,0]=="BA開発部"){
			mapImage.spriteName ="logoBadev";
		}else if(singleData[selectedNumber,0]=="JKR"){
			mapImage.spriteName ="logoJkr";
		}
	}
	
	
	public void getPresent(){
		
		SoundManager.Instance.PlaySE(0);
		GameObject.Find("gameSys").GetComponent<mainMenu>().lvUpCheck();
		
	}
	
	
	
	public void canselMail(){
		SoundManager.Instance.PlaySE(2);
		// Advances the tutorial message from step 1 to step 2 while tutorial flag 0 is still "0".
		if(varMan.tutorialFlag[0] == "0" && showMessage.tmpNum == 1){
			showMessage.tmpSw=true;
			showMessage.tmpNum = 2;
		}
	}
}
