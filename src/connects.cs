/*
 * Controls one client's race start-up. About 2 seconds after the scene starts, it spawns the stage
 * prefab. It then waits myID more seconds before spawning and enabling the local player, marks
 * that player's "ready" property "2", and enables the manager scripts. Until the race starts it
 * checks every player's "ready" value. Once all are "2", or 12 seconds have passed, an 8-second
 * countdown hides the three number UIs in turn. The race then starts through the raceStart RPC
 * online, or directly offline, and the component destroys itself.
 */
using UnityEngine;
using System.Collections;

public class connects : Photon.MonoBehaviour
{
	private PhotonView myPV;
	private ExitGames.Client.Photon.Hashtable customPlayerPropaties;
	private ExitGames.Client.Photon.Hashtable customRoomPropaties;
	
	//ロードの処理
	private bool repeatOnce;
	
	/// <summary>
	/// Scene time used for the 2-second load delay.
	/// </summary>
	private float loadingTimer;
	
	//UIROOTを配置するオブジェクト
	public GameObject UIROOT;
	public GameObject UICOUNT;
	public GameObject UIt01;
	public GameObject UIt02;
	public GameObject UIt03;
	public float startTimer;
	
	private bool tempLoad;
	
	/// <summary>
	/// Time since the scene started, used to start the countdown after 12 seconds even if some
	/// players never report ready.
	/// </summary>
	private float forceStartTimer;
	
	//PC版では、入室を同時刻にやっているのでmyIDによる遅延を設ける
	private float loadTimeShiftTimer;
	private bool loadTimerShiftSw;
	/// <summary>
	/// Read from the "pID" player property. It serves both as the spawn delay in seconds and as the
	/// spawn slot.
	/// </summary>
	private int myID;
	
	//ロード後に起動するスクリプト
	public scManager script01;
	public racingManage script02;
	public UISc script03;
	
	//README//
	//このスクリプトは、ゲームスタートのコントロールと、ネットワークの接続コントロールを行っている
	
	//入室と同時に準備開始
	//参加してる奴がスタートフラグ立てたらスタート
	
	// Use this for initialization
	void Awake ()
	{
		
	}
	
	void Start ()
	{
		btlUImanage.lastPlayMode = varMan.playMode;
		btlUImanage.lastCorseNum = int.Parse( varMan.selectMapCode );
		Physics.gravity = new Vector3( 0f, -9.8f, 0f );
		
		//キーロック解除（アイテムボックスを押した時に押せなくなるのでこれを設置
		config.keyLock = false;
		startTimer = 0;
		
		forceStartTimer = 0;
		
		loadTimeShiftTimer = 0;
		loadTimerShiftSw = false;
		myID = int.Parse( PhotonNetwork.player.customProperties["pID"].ToString() );
		
		// Offline mode is forced by config or by playMode 99 before any networking call in this
		// component.
		if( config.photonOffLine || varMan.playMode == 99 )
		{
			PhotonNetwork.offlineMode = true;
		}
		
		myPV = PhotonView.Get( this );
	}
	
	void OnGUI()
	{
		if( config.debugText )
		{
			GUILayout.Label( PhotonNetwork.connectionStateDetailed.ToString() );
		}
	}
	
	void Update ()
	{
		loadingTimer += Time.deltaTime;
		// Runs once. Stages 04, 04a and 07 are not instantiated here.
		if( !repeatOnce && loadingTimer >= 2.0f )
		{
			//ロードが出来た！シフトタイマーへと張り付かせろ！
			loadTimerShiftSw = true;
			
			//ので、ロードは終了し、再びこの中で実行されないようにしといてね♡
			repeatOnce = true;
			
			//ステージに依存するオブジェクト配置ここにいれよう（？）
			if( btlUImanage.mapName != "course/stage04" &&
				btlUImanage.mapName != "course/stage04a" &&
				btlUImanage.mapName != "course/stage07" )
			{
				GameObject gTemp2 = Instantiate( Resources.Load( btlUImanage.mapName ) ) as GameObject;
			}
		}
		else if( repeatOnce )
		{
			//プレイヤーはロード出来た！次へ飛ばせ！
			if( GameObject.FindGameObjectWithTag( "myPlayer" ) != null && PhotonNetwork.player.customProperties["ready"].ToString() != "2" )
			{
				PhotonNetwork.player.SetCustomProperties( new ExitGames.Client.Photon.Hashtable { { "ready", "2" } } );
			}
			
			// After loading, these are enabled every frame. script01 is optional.
			if( script01 != null )
			{
				script01.enabled = true;
			}
			script02.enabled = true;
			script03.enabled = true;
		}

		//シフトタイマーが上がっていてプレイヤーは入室可能であるならば入室せよ
		if( loadTimerShiftSw )
		{
			loadTimeShiftTimer += Time.deltaTime;
			
			//myIDに1秒ずつずらす
			if( loadTimeShiftTimer > myID )
			{
				loadTimerShiftSw = false;
				playerLoad();
			}
		}
		
		//startTimerが完了してない状態ならこの中て
		if( !btlUImanage.raceStart )
		{
			//まだそれぞれのが出来てないかもしれない場合の処理
			tempLoad = false;
			
			foreach( PhotonPlayer p in PhotonNetwork.playerList )
			{
				// Any player whose value is not "2" keeps the countdown waiting.
				string temp = p.customProperties["ready"].ToString();
				if( temp != "2" )
				{
					tempLoad = true;
				}
			}
			
			//強制開始プロセスはここに
			forceStartTimer += Time.deltaTime;
			
			if( !tempLoad || forceStartTimer > 12 )
			{
				startTimer += Time.deltaTime;
				
				// Order matters: the largest threshold is tested first. For example, at startTimer
				// 5 only UIt02 is hidden that frame, because UIt03 was hidden earlier.
				if( startTimer >= 8.0f )
				{
					SoundManager.Instance.PlaySE(5);		//カウントダウン後音
					
					if( !btlUImanage.raceStart )
					{
						if( !PhotonNetwork.offlineMode )
						{
							myPV.RPC( "raceStart", PhotonTargets.All );
						}
						else
						{
							btlUImanage.raceStart = true;
							UICOUNT.SetActive( false );
							UIROOT.SetActive( true );
							
							if( btlUImanage.recordGamePlay )
							{
								if( varMan.playMode != 99 )
								{
									Everyplay.StartRecording();
								}
							}
							
							Destroy( this );
						}
					}
					
					// In language 0, supportVoice 1 to 5 selects voice clips 0 to 4. Other
					// languages play clip 65 only for supportVoice 1.
					if( config.gameLang == 0 )
					{
						if( config.supportVoice == 1 )
						{
							SoundManager.Instance.PlayVoice(0);
						}
						else if( config.supportVoice == 2 )
						{
							SoundManager.Instance.PlayVoice(1);
						}
						else if( config.supportVoice == 3 )
						{
							SoundManager.Instance.PlayVoice(2);
						}
						else if( config.supportVoice == 4 )
						{
							SoundManager.Instance.PlayVoice(3);
						}
						else if( config.supportVoice == 5 )
						{
							SoundManager.Instance.PlayVoice(4);
						}
					}
					else
					{
						if( config.supportVoice == 1 )
						{
							SoundManager.Instance.PlayVoice(65);
						}
					}
				}
				else if( startTimer >= 6f )
				{
					UIt01.SetActive( false );
				}
				else if( startTimer >= 4 )
				{
					UIt02.SetActive( false );
				}
				else if( startTimer >= 2 )
				{
					UIt03.SetActive( false );
				}
				else if( startTimer >= 0 )
				{
					UICOUNT.SetActive( true );
				}
			}
		}
	}
	
	void playerLoad()
	{
		//player生成準備
		customPlayerPropaties = new ExitGames.Client.Photon.Hashtable();
		customPlayerPropaties = PhotonNetwork.player.customProperties;
		myID = int.Parse( customPlayerPropaties["pID"].ToString() );
		
		//player生成
		Vector3 tempVec;
		GameObject tempPlayerObject;
		// Maps other than 6 and 10 line players up along X using (myID-3)*4, so myID 1 gives -8
		// and myID 5 gives 8. Spawn height is 65 on maps 7 and 8, otherwise 2.5.
		if( varMan.selectMapCode != "6" && varMan.selectMapCode != "10" )
		{
			if( varMan.selectMapCode == "7" || varMan.selectMapCode == "8" )
			{
				tempVec = new Vector3( 0f, 65f, 0f );
			}
			else
			{
				tempVec = new Vector3( 0f, 2.5f, 0f );
			}
			
			tempVec.x = (myID-3)*4;
			tempPlayerObject = PhotonNetwork.Instantiate( "Player", tempVec, Quaternion.identity, 0 );
		}
		else if( varMan.selectMapCode == "6" )
		{
			// Maps 6 and 10 spawn the player at the scene object named "0"+myID. On map 6 the
			// player faces "01"; on map 10 it faces "00".
			GameObject tempGo = GameObject.Find( "0"+myID.ToString() );
			tempVec = new Vector3( tempGo.transform.position.x, tempGo.transform.position.y, tempGo.transform.position.z );
			tempPlayerObject = PhotonNetwork.Instantiate( "Player", tempVec, Quaternion.identity, 0 );
			tempPlayerObject.transform.rotation = Quaternion.LookRotation( GameObject.Find( "01" ).transform.position - tempPlayerObject.transform.position );
		}
		else
		{
			GameObject tempGo = GameObject.Find( "0"+myID.ToString() );
			tempVec = new Vector3( tempGo.transform.position.x, tempGo.transform.position.y, tempGo.transform.position.z );
			tempPlayerObject = PhotonNetwork.Instantiate( "Player", tempVec, Quaternion.identity, 0 );
			tempPlayerObject.transform.rotation = Quaternion.LookRotation( GameObject.Find( "00" ).transform.position - tempPlayerObject.transform.position );
		}
		
		//操作設定（プレイヤー操作のスクリプトを呼び出し
		playerMove myPmSc = tempPlayerObject.GetComponent<playerMove>();
		// Turns on control, camera, animation, UI and audio listener, and makes the rigidbody
		// non-kinematic on this client's own spawned instance only.
		myPmSc.enabled = true;
		
		//自分のカメラを起動させます
		GameObject tempCamObject = tempPlayerObject.transform.FindChild("inner").transform.FindChild("cameraPivot")
			.transform.FindChild("Main Camera").gameObject;
		Camera tempCamera = tempCamObject.GetComponent<Camera>();
		tempCamera.enabled = true;
		
		//自分のアニメーションを起動させます
		playerAnim myPlrAnimSc = tempPlayerObject.transform.FindChild("inner").gameObject.GetComponent<playerAnim>();
		myPlrAnimSc.enabled = true;
		
		//UIに必要なスクリプトを起動
		sendUIdata myUISc = tempPlayerObject.transform.FindChild("inner").GetComponent<sendUIdata>();
		myUISc.enabled = true;
		
		//オーディオリスナーを起動
		AudioListener tempListener = tempPlayerObject.GetComponent<AudioListener>();
		tempListener.enabled = true;
		
		//リジットボディを起動
		Rigidbody tempRig = tempPlayerObject.GetComponent<Rigidbody>();
		tempRig.isKinematic = false;
		
		//TAGをmyPlayerにする。レイヤー14に指定する
		tempPlayerObject.tag = "myPlayer";
		tempPlayerObject.layer = 14;
	}
	
	[RPC]
	private void raceStart()
	{
		btlUImanage.raceStart = true;
		UICOUNT.SetActive( false );
		UIROOT.SetActive( true );
		
		// Written straight into the local property table, not through SetCustomProperties. The
		// time value is string concatenation, so battleRoyalCount 3 and sMaxHealth 100 give
		// "03100".
		PhotonNetwork.player.customProperties["ready"] = "1";
		PhotonNetwork.player.customProperties["time"] = "0"+btlUImanage.battleRoyalCount+btlUImanage.sMaxHealth;
		
		if( btlUImanage.recordGamePlay )
		{
			Everyplay.StartRecording();
		}
		
		Destroy(this);
	}
}
