/*
 * Drives a two-page mission menu: page one shows class cards and stars unlocked by player level,
 * and choosing a class slides to page two, whose left cards list that class's missions as rows of
 * preLoadSc.singleData. The static fields selectClass and currentSelectNum are shared with
 * starBtn, whose click handlers write them, and with the selectClassNN handlers. Update polls
 * selectClass every 0.2 s and, on a change, redraws the stars and calls refreshCardDetail, which
 * fills the mission panel and copies rewards, drops and map code into varMan. playForSingle or
 * playForCoop then copies the selection into varMan and opens machine select, and pg2PlayGame
 * loads scene 1.
 */
using UnityEngine;

public class rsSalve : MonoBehaviour {

	/// <summary>
	/// Static so starBtn.starBtnAct can set it from a star click; Update detects changes against
	/// selectClassOld, and refreshCardDetail multiplies the base rewards by it.
	/// </summary>
	public static int selectClass = 1;
	/// <summary>
	/// Last selectClass value Update acted on; both start at 1, so no refresh happens until some
	/// handler writes a different class.
	/// </summary>
	private int	selectClassOld = 1;
	/// <summary>
	/// Copy of varMan.playerLv taken once in Start; classLock reads this copy, so a level change
	/// later in the scene does not unlock more cards.
	/// </summary>
	private int playerLvTmp;
	
	/// <summary>
	/// Accumulates frame time so the selection check in Update runs about five times a second
	/// rather than every frame.
	/// </summary>
	private float checkTimer;	
	
	//page1
	public TweenAlpha page1Tween;
	public UISprite mapImage;
	public UILabel mapName;
	public UILabel missionTitle;
	public UILabel missionIntro;
	public UIScrollView rightScrollArea;
	//page2
	public TweenAlpha page2Tween;
	public TweenAlpha page2DetailAreaTween;
	/// <summary>
	/// Row of preLoadSc.singleData for the shown mission; static so starBtn.cardBtnAct can set it,
	/// and each selectClassNN resets it to the first row of its class's block.
	/// </summary>
	public static int currentSelectNum;
	public UILabel missionReport;

	/// <summary>
	/// While true, Update scrolls the right-hand detail area after a 3 s delay counted by
	/// autoScrollTimer.
	/// </summary>
	private bool autoScrollSw;
	private float autoScrollTimer;	
		
	public		GameObject machineSelectGo;
	public		GameObject playerModel;
	/// <summary>
	/// Indexed 0 to 15; classLock disables every card above the level-based open count.
	/// </summary>
	public		UIButton[]	classCard = new UIButton[16];
	public		GameObject[]	classLockObj = new GameObject[16];
	public      GameObject[] leftCard = new GameObject[5];
	public      UILabel[] leftCardLabel = new UILabel[5];
	/// <summary>
	/// One star per class 1 to 15: star i stands for class i+1, filled in Update when i is below
	/// selectClass.
	/// </summary>
	public 		UIButton[] starContainer = new UIButton[15];
	/// <summary>
	/// Indexed by the map code in column 4 of singleData; index 0 is blank, so valid codes run 1 to
	/// 12.
	/// </summary>
	private		string[] mapNameContainer = new string[]{"","The Beginning","For Racer","For Racer[MRR]","Fly me to the sky","Fly me to the sky[MRR]","BascArena","Gear Fortress","Gear Fortress[MRR]","Overflow","The Ending","T.T.H.","Starless"};
	int currentSection = 0;	// 0:chooseClass 1:chooseMap
	
	public		Camera mainCam;
	
	public		UIButton	returnButton;
	public		UIButton[]	tutorialLockBtn = new UIButton[3];
	
	
	void Start () {
		
		checkTimer = 0;
		playerLvTmp = varMan.playerLv;
		autoScrollSw = false;
		autoScrollTimer = 0;
		
		classLock();
		
		// Widens the camera viewport on taller screens: at 1080x1920 the ratio is 0.5625,
		// resizeVal is (0.5625-0.525)*0.30 = 0.01125, giving x 0.16875 and width 0.36125; at ratio
		// 0.525 the rect is left at 0.18/0.35.
		float screenHeight = Screen.height;		
		float screenWidth = Screen.width;		
		float screenRatio = screenHeight / screenWidth;
		float resizeVal = (screenRatio - 0.525f) * 0.30f;
		
		mainCam.rect = new Rect(0.18f - resizeVal,0.18f,0.35f + resizeVal,0.50f);
		
		// With the first tutorial flag "0" only button 0 stays enabled; otherwise, if the second
		// flag is "1", only button 1 stays enabled; in any other case all are left as set in the
		// scene.
		if(varMan.tutorialFlag[0] == "0"){
			tutorialLockBtn[1].isEnabled = false;
			tutorialLockBtn[2].isEnabled = false;
			tutorialLockBtn[3].isEnabled = false;
		}else{
			if(varMan.tutorialFlag[1] == "1"){
				tutorialLockBtn[0].isEnabled = false;
				tutorialLockBtn[2].isEnabled = false;
				tutorialLockBtn[3].isEnabled = false;
			}			
		}
		
	}
	
	void Update () {
		
        checkTimer += Time.deltaTime;

        // Throttled block; the timer resets to zero rather than subtracting 0.2, so leftover time
        // is dropped each cycle.
        if (checkTimer > 0.2f){
            checkTimer = 0;

			// Only a change of class triggers the redraw and refreshCardDetail, so a repeated
			// click on the same class does not refresh the panel here.
			if(selectClass != selectClassOld){
				selectClassOld = selectClass;
				
				// Example: selectClass 3 fills stars 0 to 2 and empties stars 3 to 14.
				for(int i=0; i<selectClass;i++){
					starContainer[i].normalSprite = "star";	
				}
				for(int i=selectClass; i<15;i++){
					starContainer[i].normalSprite = "starEmpty";	
				}
			
				
				// Runs after the selectClassNN handler or starBtn has already set
				// currentSelectNum, so the panel shows the row matching the new class.
				refreshCardDetail();			
			}
		}
		
		if(autoScrollSw){
			autoScrollTimer += Time.deltaTime;
			
			if(autoScrollTimer > 3f){
				// Moves up 32 units per second until the area's local y reaches 630, then stops
				// auto-scrolling until autoScrollReset or a class handler turns it back on.
				if(rightScrollArea.gameObject.transform.localPosition.y < 630){
					rightScrollArea.MoveRelative( new Vector3(0,32 * Time.deltaTime,0));	
				}else{
					autoScrollSw = false;
				}					
			}			
		}			
	}
	
	/// <summary>
	/// Recomputes all lock states from scratch each call, so it is rerun by every class handler to
	/// reflect the current selectClass.
	/// </summary>
	void classLock(){
		
		// Integer division opens one class per two levels: level 1 gives 0, level 6 gives 2, level
		// 31 gives 15.
		int openClassNum = (playerLvTmp - 1) / 2;
		
		// Re-enables every star first, because earlier calls may have disabled stars that the new
		// selectClass allows.
		foreach(UIButton child in starContainer){
			child.isEnabled = true;
		}
		
		// Walks down from 15 to openClassNum+1; example with openClassNum 2: cards 3 to 15 and
		// stars 3 to 14 are disabled. Star 15 does not exist, hence the i<15 guard.
		for(int i=15; i>openClassNum; i--){
			classCard[i].isEnabled = false;		
			if(i<15) starContainer[i].isEnabled = false;
			
		}
		
		// Disables the stars for classes below the current one: selectClass 3 disables stars 0 and
		// 1.
		for(int i=0; i<selectClass-1; i++){
			starContainer[i].isEnabled = false;
		}
		
		// Lock overlay 15 is hidden only through varMan.openJKR, never through level.
		if(varMan.openJKR){
			classLockObj[15].SetActive(false);
		}
		
		// Clamped so the overlay loop below stops at 14 and leaves overlay 15 to the openJKR check
		// above.
		if(openClassNum>14)	openClassNum = 14;
		
		// Starts at 1, so overlay 0 is never hidden by this loop; level 6 hides overlays 1 and 2.
		for(int i=1; i<=openClassNum; i++){
			classLockObj[i].SetActive(false);
		}		
		
	}
	
	/// <summary>
	/// On page one this leaves for scene 6; on page two it reverses the three tweens and returns to
	/// page one without changing the selection.
	/// </summary>
	public void backBtn(){
		SoundManager.Instance.PlaySE(2);
		if(currentSection == 0){
			Application.LoadLevel(6);		
		}else if(currentSection == 1){
			currentSection = 0;
			page2Tween.PlayReverse();
			page1Tween.PlayReverse();
			page2DetailAreaTween.PlayReverse();
		}
	}
	
	/// <summary>
	/// Every selectClassNN follows this pattern: set the class, switch to page two, play the tweens
	/// forward, reset and restart auto-scroll, rerun classLock, then map the left cards to a
	/// contiguous block of singleData rows. Classes 1 and 2 have three missions, 3 to 5 have four,
	/// and 6 to 15 have five.
	/// </summary>
	public void selectClass01(){
		selectClass = 1;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();		
		
		currentSelectNum = 1;
		
		// Each card's starBtn.myNumber is the row its cardBtnAct writes into currentSelectNum; the
		// label below shows column 0 of that same row.
		leftCard[0].GetComponent<starBtn>().myNumber = 1;
		leftCard[1].GetComponent<starBtn>().myNumber = 2;
		leftCard[2].GetComponent<starBtn>().myNumber = 3;
		
		leftCardLabel[0].text = preLoadSc.singleData[1,0];
		leftCardLabel[1].text = preLoadSc.singleData[2,0];
		leftCardLabel[2].text = preLoadSc.singleData[3,0];
		
		// Hides the unused fourth and fifth cards; later handlers re-show them, so each handler
		// must set both.
		leftCard[3].SetActive(false);
		leftCard[4].SetActive(false);
		
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 2 uses rows 4 to 6.
	/// </summary>
	public void selectClass02(){
		
		selectClass = 2;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		currentSelectNum = 4;
		
		leftCard[0].GetComponent<starBtn>().myNumber = 4;
		leftCard[1].GetComponent<starBtn>().myNumber = 5;
		leftCard[2].GetComponent<starBtn>().myNumber = 6;
		
		leftCardLabel[0].text = preLoadSc.singleData[4,0];
		leftCardLabel[1].text = preLoadSc.singleData[5,0];
		leftCardLabel[2].text = preLoadSc.singleData[6,0];
		
		leftCard[3].SetActive(false);
		leftCard[4].SetActive(false);    
		
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 3 uses rows 7 to 10 and shows the fourth card.
	/// </summary>
	public void selectClass03(){
		
		selectClass = 3;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		currentSelectNum = 7;
		
		leftCard[0].GetComponent<starBtn>().myNumber = 7;
		leftCard[1].GetComponent<starBtn>().myNumber = 8;
		leftCard[2].GetComponent<starBtn>().myNumber = 9;
		leftCard[3].GetComponent<starBtn>().myNumber = 10;
		
		leftCardLabel[0].text = preLoadSc.singleData[7,0];
		leftCardLabel[1].text = preLoadSc.singleData[8,0];
		leftCardLabel[2].text = preLoadSc.singleData[9,0];
		leftCardLabel[3].text = preLoadSc.singleData[10,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(false);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 4 uses rows 11 to 14.
	/// </summary>
	public void selectClass04(){
		selectClass = 4;
		currentSelectNum = 11;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 11;
		leftCard[1].GetComponent<starBtn>().myNumber = 12;
		leftCard[2].GetComponent<starBtn>().myNumber = 13;
		leftCard[3].GetComponent<starBtn>().myNumber = 14;
		
		leftCardLabel[0].text = preLoadSc.singleData[11,0];
		leftCardLabel[1].text = preLoadSc.singleData[12,0];
		leftCardLabel[2].text = preLoadSc.singleData[13,0];
		leftCardLabel[3].text = preLoadSc.singleData[14,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(false);
	    
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 5 uses rows 15 to 18.
	/// </summary>
	public void selectClass05(){
		selectClass = 5;
		currentSelectNum = 15;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 15;
		leftCard[1].GetComponent<starBtn>().myNumber = 16;
		leftCard[2].GetComponent<starBtn>().myNumber = 17;
		leftCard[3].GetComponent<starBtn>().myNumber = 18;
		
		leftCardLabel[0].text = preLoadSc.singleData[15,0];
		leftCardLabel[1].text = preLoadSc.singleData[16,0];
		leftCardLabel[2].text = preLoadSc.singleData[17,0];
		leftCardLabel[3].text = preLoadSc.singleData[18,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(false);
	    
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 6 is the first with five missions, rows 19 to 23, so both extra cards are shown.
	/// </summary>
	public void selectClass06(){
		
		selectClass = 6;
		currentSelectNum = 19;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 19;
		leftCard[1].GetComponent<starBtn>().myNumber = 20;
		leftCard[2].GetComponent<starBtn>().myNumber = 21;
		leftCard[3].GetComponent<starBtn>().myNumber = 22;
		leftCard[4].GetComponent<starBtn>().myNumber = 23;
		
		leftCardLabel[0].text = preLoadSc.singleData[19,0];
		leftCardLabel[1].text = preLoadSc.singleData[20,0];
		leftCardLabel[2].text = preLoadSc.singleData[21,0];
		leftCardLabel[3].text = preLoadSc.singleData[22,0];
		leftCardLabel[4].text = preLoadSc.singleData[23,0];
		
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 7 uses rows 24 to 28.
	/// </summary>
	public void selectClass07(){
		
		selectClass = 7;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		currentSelectNum = 24;
		
		leftCard[0].GetComponent<starBtn>().myNumber = 24;
		leftCard[1].GetComponent<starBtn>().myNumber = 25;
		leftCard[2].GetComponent<starBtn>().myNumber = 26;
		leftCard[3].GetComponent<starBtn>().myNumber = 27;
		leftCard[4].GetComponent<starBtn>().myNumber = 28;
		
		leftCardLabel[0].text = preLoadSc.singleData[24,0];
		leftCardLabel[1].text = preLoadSc.singleData[25,0];
		leftCardLabel[2].text = preLoadSc.singleData[26,0];
		leftCardLabel[3].text = preLoadSc.singleData[27,0];
		leftCardLabel[4].text = preLoadSc.singleData[28,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 8 uses rows 29 to 33.
	/// </summary>
	public void selectClass08(){
		selectClass = 8;
		currentSelectNum = 29;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 29;
		leftCard[1].GetComponent<starBtn>().myNumber = 30;
		leftCard[2].GetComponent<starBtn>().myNumber = 31;
		leftCard[3].GetComponent<starBtn>().myNumber = 32;
		leftCard[4].GetComponent<starBtn>().myNumber = 33;
		
		leftCardLabel[0].text = preLoadSc.singleData[29,0];
		leftCardLabel[1].text = preLoadSc.singleData[30,0];
		leftCardLabel[2].text = preLoadSc.singleData[31,0];
		leftCardLabel[3].text = preLoadSc.singleData[32,0];
		leftCardLabel[4].text = preLoadSc.singleData[33,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Class 9 uses rows 34 to 38.
	/// </summary>
	public void selectClass09(){
		selectClass = 9;
		currentSelectNum = 34;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 34;
		leftCard[1].GetComponent<starBtn>().myNumber = 35;
		leftCard[2].GetComponent<starBtn>().myNumber = 36;
		leftCard[3].GetComponent<starBtn>().myNumber = 37;
		leftCard[4].GetComponent<starBtn>().myNumber = 38;
		
		leftCardLabel[0].text = preLoadSc.singleData[34,0];
		leftCardLabel[1].text = preLoadSc.singleData[35,0];
		leftCardLabel[2].text = preLoadSc.singleData[36,0];
		leftCardLabel[3].text = preLoadSc.singleData[37,0];
		leftCardLabel[4].text = preLoadSc.singleData[38,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 10 uses rows 39 to 43.
	/// </summary>
	public void selectClass10(){
		selectClass = 10;
		currentSelectNum = 39;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 39;
		leftCard[1].GetComponent<starBtn>().myNumber = 40;
		leftCard[2].GetComponent<starBtn>().myNumber = 41;
		leftCard[3].GetComponent<starBtn>().myNumber = 42;
		leftCard[4].GetComponent<starBtn>().myNumber = 43;
		
		leftCardLabel[0].text = preLoadSc.singleData[39,0];
		leftCardLabel[1].text = preLoadSc.singleData[40,0];
		leftCardLabel[2].text = preLoadSc.singleData[41,0];
		leftCardLabel[3].text = preLoadSc.singleData[42,0];
		leftCardLabel[4].text = preLoadSc.singleData[43,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 11 uses rows 44 to 48.
	/// </summary>
	public void selectClass11(){
		selectClass = 11;
		currentSelectNum = 44;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 44;
		leftCard[1].GetComponent<starBtn>().myNumber = 45;
		leftCard[2].GetComponent<starBtn>().myNumber = 46;
		leftCard[3].GetComponent<starBtn>().myNumber = 47;
		leftCard[4].GetComponent<starBtn>().myNumber = 48;
		
		leftCardLabel[0].text = preLoadSc.singleData[44,0];
		leftCardLabel[1].text = preLoadSc.singleData[45,0];
		leftCardLabel[2].text = preLoadSc.singleData[46,0];
		leftCardLabel[3].text = preLoadSc.singleData[47,0];
		leftCardLabel[4].text = preLoadSc.singleData[48,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 12 uses rows 49 to 53.
	/// </summary>
	public void selectClass12(){
		selectClass = 12;
		currentSelectNum = 49;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 49;
		leftCard[1].GetComponent<starBtn>().myNumber = 50;
		leftCard[2].GetComponent<starBtn>().myNumber = 51;
		leftCard[3].GetComponent<starBtn>().myNumber = 52;
		leftCard[4].GetComponent<starBtn>().myNumber = 53;
		
		leftCardLabel[0].text = preLoadSc.singleData[49,0];
		leftCardLabel[1].text = preLoadSc.singleData[50,0];
		leftCardLabel[2].text = preLoadSc.singleData[51,0];
		leftCardLabel[3].text = preLoadSc.singleData[52,0];
		leftCardLabel[4].text = preLoadSc.singleData[53,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 13 uses rows 54 to 58.
	/// </summary>
	public void selectClass13(){
		selectClass = 13;
		currentSelectNum = 54;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 54;
		leftCard[1].GetComponent<starBtn>().myNumber = 55;
		leftCard[2].GetComponent<starBtn>().myNumber = 56;
		leftCard[3].GetComponent<starBtn>().myNumber = 57;
		leftCard[4].GetComponent<starBtn>().myNumber = 58;
		
		leftCardLabel[0].text = preLoadSc.singleData[54,0];
		leftCardLabel[1].text = preLoadSc.singleData[55,0];
		leftCardLabel[2].text = preLoadSc.singleData[56,0];
		leftCardLabel[3].text = preLoadSc.singleData[57,0];
		leftCardLabel[4].text = preLoadSc.singleData[58,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 14 uses rows 59 to 63.
	/// </summary>
	public void selectClass14(){
		selectClass = 14;
		currentSelectNum = 59;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 59;
		leftCard[1].GetComponent<starBtn>().myNumber = 60;
		leftCard[2].GetComponent<starBtn>().myNumber = 61;
		leftCard[3].GetComponent<starBtn>().myNumber = 62;
		leftCard[4].GetComponent<starBtn>().myNumber = 63;
		
		leftCardLabel[0].text = preLoadSc.singleData[59,0];
		leftCardLabel[1].text = preLoadSc.singleData[60,0];
		leftCardLabel[2].text = preLoadSc.singleData[61,0];
		leftCardLabel[3].text = preLoadSc.singleData[62,0];
		leftCardLabel[4].text = preLoadSc.singleData[63,0];
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Class 15 uses rows 64 to 68.
	/// </summary>
	public void selectClass15(){
		selectClass = 15;
		currentSelectNum = 64;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();
		
		leftCard[0].GetComponent<starBtn>().myNumber = 64;
		leftCard[1].GetComponent<starBtn>().myNumber = 65;
		leftCard[2].GetComponent<starBtn>().myNumber = 66;
		leftCard[3].GetComponent<starBtn>().myNumber = 67;
		leftCard[4].GetComponent<starBtn>().myNumber = 68;
		
		leftCardLabel[0].text = preLoadSc.singleData[64,0];
		leftCardLabel[1].text = preLoadSc.singleData[65,0];
		leftCardLabel[2].text = preLoadSc.singleData[66,0];
		leftCardLabel[3].text = preLoadSc.singleData[67,0];
		leftCardLabel[4].text = preLoadSc.singleData[68,0];
		
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Uses selectClass 15, so stars, locks and the reward multiplier match class 15, but maps the
	/// cards to rows 69 to 73.
	/// </summary>
	public void selectClassJKR(){
		selectClass = 15;
		currentSelectNum = 69;
		currentSection = 1;
		page2Tween.PlayForward();
		page1Tween.PlayForward();
		rightScrollArea.ResetPosition();
		autoScrollSw = true;
		autoScrollTimer = 0;
		classLock();

		leftCard[0].GetComponent<starBtn>().myNumber = 69;
		leftCard[1].GetComponent<starBtn>().myNumber = 70;
		leftCard[2].GetComponent<starBtn>().myNumber = 71;
		leftCard[3].GetComponent<starBtn>().myNumber = 72;
		leftCard[4].GetComponent<starBtn>().myNumber = 73;
		
		leftCardLabel[0].text = preLoadSc.singleData[69,0];
		leftCardLabel[1].text = preLoadSc.singleData[70,0];
		leftCardLabel[2].text = preLoadSc.singleData[71,0];
		leftCardLabel[3].text = preLoadSc.singleData[72,0];
		leftCardLabel[4].text = preLoadSc.singleData[73,0];
		
		
	    leftCard[3].SetActive(true);
	    leftCard[4].SetActive(true);
	    
	    SoundManager.Instance.PlaySE(1);

	}
	
	/// <summary>
	/// Reads row currentSelectNum of singleData: column 0 title, 2 base prize, 3 base exp, 4 map
	/// code, 6 to 10 drop parts, 11 rare drop, 12 intro text. Column 4 must parse as an integer
	/// from 1 to 12.
	/// </summary>
	public void refreshCardDetail(){
		missionTitle.text = preLoadSc.singleData[currentSelectNum,0];
		// Pads single-digit map codes with a zero: code "7" gives sprite "c07", code "12" gives
		// "c12".
		if(int.Parse(preLoadSc.singleData[currentSelectNum,4]) >=10){
			mapImage.spriteName = "c" + preLoadSc.singleData[currentSelectNum,4];
		}else{
			mapImage.spriteName = "c0" + preLoadSc.singleData[currentSelectNum,4];			
		}

		mapName.text = "course - " + mapNameContainer[int.Parse(preLoadSc.singleData[currentSelectNum,4])];
		
		// Rewards scale linearly with class: a base exp of 100 at class 3 gives 300.
		int rewardExp = int.Parse(preLoadSc.singleData[currentSelectNum,3]) * selectClass;
		int rewardPrize = int.Parse(preLoadSc.singleData[currentSelectNum,2]) * selectClass;
		
		// Language 0 selects the Japanese text; any other value selects English.
		if(config.gameLang == 0){
			missionIntro.text = preLoadSc.singleData[currentSelectNum,12] + 
				"\n\n獲得経験値：" + rewardExp +	"exp" +
				"\n獲得賞金：" + rewardPrize +	"bm";
		}else{
			missionIntro.text = preLoadSc.singleData[currentSelectNum,12] + 
				"\n\nExperience Earned: " + rewardExp +	"exp" + 
				"\nPrize Money Earned: " + rewardPrize +	"bm";
		}
		
		// Stored in varMan so the play scene can use the same reward values shown here.
		varMan.snglPrizeVal = rewardPrize;
		varMan.snglExpVal = rewardExp;
		
		
		// サルベージ達成率取得
		if(currentSelectNum!=73){
			int rtnSalveCount = 0; 
			Debug.Log("#currentScFlag# " + varMan.scenarioFlag[currentSelectNum-1]);
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(0,1) == "1") rtnSalveCount ++;
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(1,1) == "1") rtnSalveCount ++;
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(2,1) == "1") rtnSalveCount ++;
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(3,1) == "1") rtnSalveCount ++;
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(4,1) == "1") rtnSalveCount ++;
			
			if(varMan.scenarioFlag[currentSelectNum-1].Substring(5,1) == "1"){
				if(config.gameLang == 0){
					missionReport.text = "サルベージ達成率\n" +
					     				"5パーツ中 " + rtnSalveCount + "パーツサルベージ完了\n" +
					     				"レアパーツサルベージ 達成済み";
				}else{
					missionReport.text = "Salvage Completion\n" +
					     				rtnSalveCount + " Parts salvaged of 5 total parts\n" +
					     				"Salvage for rare parts: Complete";
				}
		    }else{
				if(config.gameLang == 0){
					missionReport.text = "サルベージ達成率\n" +
					     				"5パーツ中 " + rtnSalveCount + "パーツサルベージ完了\n" +
					     				"レアパーツサルベージ 未達成";
				}else{
					missionReport.text = "Salvage Completion\n" +
					     				rtnSalveCount + " Parts salvaged of 5 total parts\n" + 
					     				"Salvage for rare parts: Incomplete";
				}					
		    }
		}else{
			missionReport.text = "";
		}
		
		
		// Drop parts and the rare drop are copied for the play scene; they are only updated when
		// this method runs.
		varMan.snglDropParts[0] = preLoadSc.singleData[currentSelectNum,6];			 
		varMan.snglDropParts[1] = preLoadSc.singleData[currentSelectNum,7];
		varMan.snglDropParts[2] = preLoadSc.singleData[currentSelectNum,8];
		varMan.snglDropParts[3] = preLoadSc.singleData[currentSelectNum,9];
		varMan.snglDropParts[4] = preLoadSc.singleData[currentSelectNum,10];
		varMan.snglRareDrop = preLoadSc.singleData[currentSelectNum,11];
		
		// Kept as the raw column 4 string, not the parsed number.
		varMan.selectMapCode = preLoadSc.singleData[currentSelectNum,4];
		
		
		SoundManager.Instance.PlaySE(1);
	}
	
	/// <summary>
	/// Restarts the scroll delay from zero, returns the scroll area to its start and plays the
	/// detail tween forward.
	/// </summary>
	public void autoScrollReset(){
		autoScrollTimer = 0;
		autoScrollSw = true;
		
		rightScrollArea.ResetPosition();
		page2DetailAreaTween.PlayForward();
	}
	
	/// <summary>
	/// Drops any open Photon connection, copies the mission, time limit and class into varMan with
	/// playMode 3 and onlineMatchType 1, then opens machine select and disables the return button
	/// and all five cards until pg2MachineSelectClose.
	/// </summary>
	public void playForCoop(){
		
		if(config.roomInfoOpen)	PhotonNetwork.Disconnect();
		SoundManager.Instance.PlaySE(1);
		
		varMan.singleModeSelected = currentSelectNum;
		// Column 5 is the time limit and must parse as a float.
		varMan.snglTimeLimit = float.Parse(preLoadSc.singleData[currentSelectNum,5]);	
		varMan.snglSelectClass = selectClass;
		machineSelectGo.SetActive(true);
		playerModel.SetActive(true);
		varMan.playMode = 3;
		varMan.onlineMatchType = 1;
		returnButton.isEnabled = false;
		leftCard[0].GetComponent<UIButton>().isEnabled = false;
		leftCard[1].GetComponent<UIButton>().isEnabled = false;
		leftCard[2].GetComponent<UIButton>().isEnabled = false;
		leftCard[3].GetComponent<UIButton>().isEnabled = false;
		leftCard[4].GetComponent<UIButton>().isEnabled = false;
	}
	
	/// <summary>
	/// Same as playForCoop but with playMode 1; onlineMatchType is left at whatever value it
	/// already had.
	/// </summary>
	public void playForSingle(){
		
		if(config.roomInfoOpen)	PhotonNetwork.Disconnect();
		SoundManager.Instance.PlaySE(1);
		
		varMan.singleModeSelected = currentSelectNum;
		varMan.snglTimeLimit = float.Parse(preLoadSc.singleData[currentSelectNum,5]);	
		varMan.snglSelectClass = selectClass;
		machineSelectGo.SetActive(true);
		playerModel.SetActive(true);
		varMan.playMode = 1;
		returnButton.isEnabled = false;
		leftCard[0].GetComponent<UIButton>().isEnabled = false;
		leftCard[1].GetComponent<UIButton>().isEnabled = false;
		leftCard[2].GetComponent<UIButton>().isEnabled = false;
		leftCard[3].GetComponent<UIButton>().isEnabled = false;
		leftCard[4].GetComponent<UIButton>().isEnabled = false;
	}
	
	/// <summary>
	/// Undoes what playForSingle and playForCoop did to the UI, leaving the varMan values they
	/// wrote in place.
	/// </summary>
	public void pg2MachineSelectClose(){
		SoundManager.Instance.PlaySE(2);
		machineSelectGo.SetActive(false);
		playerModel.SetActive(false);
		returnButton.isEnabled = true;
		leftCard[0].GetComponent<UIButton>().isEnabled = true;
		leftCard[1].GetComponent<UIButton>().isEnabled = true;
		leftCard[2].GetComponent<UIButton>().isEnabled = true;
		leftCard[3].GetComponent<UIButton>().isEnabled = true;
		leftCard[4].GetComponent<UIButton>().isEnabled = true;
	}
	
	/// <summary>
	/// Loads scene 1, which relies on the varMan values set by refreshCardDetail and the play
	/// handlers.
	/// </summary>
	public void pg2PlayGame(){
		SoundManager.Instance.PlaySE(0);
		
		Application.LoadLevel(1);
	}
	
	
}
