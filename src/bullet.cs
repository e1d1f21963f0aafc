/*
 * Runs one networked projectile or trap from spawn to removal. Start resolves targetGo from
 * targetID and sets up state for each kind of shot: the blade power delay, the grenade prefab
 * path, the sniper height, the player lists for traps and the paradox candidates. Update ages the
 * object against lifeTime and switches collision layers. FixedUpdate steers the Rigidbody toward
 * targetGo. OnCollisionEnter shortens the remaining life. Flags such as bladeSw, grenadeSw,
 * sniperBullet, breakable, paradoxBullet, trapType and missileType choose which branches run, and
 * several branches share powTimer, howmingTimer and breakTimer. OnDestroy spawns a follow-up
 * grenade or starRain object from grenadeName.
 */
using UnityEngine;

public class bullet : Photon.MonoBehaviour
{
	/// <summary>
	/// Age in seconds. Update destroys the object once it reaches lifeTime. Collisions set it to
	/// lifeTime - 0.05 so removal comes a moment later.
	/// </summary>
	public float killTimer;
	/// <summary>
	/// A value of 9999 or more turns ageing off, so killTimer is never advanced and collision kills
	/// have no effect.
	/// </summary>
	public float lifeTime;
	public float pow;
	/// <summary>
	/// Holds the blade's real pow while pow is kept at zero during the blade's start-up delay.
	/// </summary>
	private float powTemp;
	private GameObject targetGo;
	/// <summary>
	/// -1 means no target. 123456 selects the local player's fireTarget. Any other value is looked
	/// up as a PhotonView ID or as a GameObject name.
	/// </summary>
	public int targetID = -1;
	public bool hormingSw = false;
	private Rigidbody myRigid;
	public float param01;
	public float param02;
	public int bulletCategory = 1;
	public bool bladeSw = false;
	/// <summary>
	/// Shared by the blade delay, the missile homing delay and grenades, so only one of these kinds
	/// should use it at a time.
	/// </summary>
	private float powTimer;
	public int trapType = 0;
	public bool grenadeSw = false;
	public PhotonPlayer bulletOwner;
	
	public bool bulletHorming = false;
	public float howmingLimit = 0;
	/// <summary>
	/// Shared by the 0.8 second trap layer delay in Update and the homing duration check in
	/// FixedUpdate.
	/// </summary>
	private float howmingTimer = 0;
	
	private Vector3 targetPos;
	
	/// <summary>
	/// Resources path that OnDestroy instantiates, used for grenades and for missileType 4.
	/// </summary>
	private string grenadeName;
	public bool sniperBullet;
	public int missileType = 0;
	public float bulletSpd;
	private float currentHeight;
	public float snipeRange;
	private GameObject snipePlayer;
	private PhotonPlayer myPhotonPlayer;
	
	/// <summary>
	/// Time an ownerless projectile waits before Update moves it to another layer.
	/// </summary>
	private float singleCPUtimer = 0;
	public bool bossBld;
	
	//Breakable
	public bool breakable = false;
	public bool localHit = false;
	/// <summary>
	/// Set by OnCollisionEnter and consumed in the next Update, so damage is applied outside the
	/// physics callback.
	/// </summary>
	private bool atkDamSw;
	private GameObject atkDamGo;
	private float bdamTemp;
	/// <summary>
	/// Shared between the breakable countdown and the paradox retarget timing.
	/// </summary>
	private float breakTimer;
	public bool notVanish = false;
	public string bulletOwnerName;
	
	// PARADOX MISSILE //
	public bool paradoxBullet = false;
	private GameObject[] paradoxObjects;
	/// <summary>
	/// 0 until the first target is chosen. Values 1 to 7 shorten the retarget interval by 0.1 s per
	/// step.
	/// </summary>
	private int paradoxState = 0;

	// RETURN MISSILE //
	public bool returnMe = false;

	// TRAP //
	private GameObject[] playerContainer;
	private GameObject homingTarget;
	private GameObject myPlayerObject;
	private Vector3 t6DefaultPosition;

	// Use this for initialization
	void Awake ()
	{

	}

	void Start ()
	{
		singleCPUtimer = 0;
		
		myRigid = GetComponent<Rigidbody>();

		//光線トラップならfireTargetにタゲリング
		if( targetID != -1 )
		{
			// Offline or in playMode 3, the target is first looked up by GameObject name. Online,
			// the PhotonView ID is checked first.
			if( PhotonNetwork.offlineMode || varMan.playMode == 3 )
			{
				//自プレイヤーのfireTargetを殺している場合の処理
				if( targetID == 123456 )
				{
					targetGo = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject.transform.FindChild("fireTarget").gameObject;
				}
				else if( GameObject.Find( targetID.ToString() ) != null )
				{
					targetGo = GameObject.Find( targetID.ToString() ).gameObject.transform.FindChild("fireTarget").gameObject;
				}
				else
				{
					// No object has that name, so homing is disabled. Trap types 7 and 9 still
					// need targetGo because FixedUpdate moves them toward it or onto it.
					bulletHorming = false;
					if( trapType==7 || trapType==9 )
					{
						if( PhotonNetwork.offlineMode )
						{
							targetGo = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject;
						}
						else
						{
							targetGo = PhotonView.Find( targetID ).gameObject;
						}
					}
				}
			}
			else
			{
				//自プレイヤーのfireTargetを殺している場合の処理
				if( targetID == 123456 )
				{
					targetGo = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject.transform.FindChild("fireTarget").gameObject;
				}
				else if( PhotonView.Find( targetID ) == null && GameObject.Find( targetID.ToString() ) == null )
				{
					// Neither lookup found anything, so targetGo stays null and homing is off.
					bulletHorming = false;
				}
				else if( PhotonView.Find( targetID ) == null )
				{
					Debug.Log(targetID);
					targetGo = GameObject.Find( targetID.ToString() ).gameObject.transform.FindChild("fireTarget").gameObject;
					Debug.Log("tgt_"+targetGo.name);
				}
				else
				{
					// Types 7 and 9 follow the object's root. Every other type aims at its
					// fireTarget child.
					if( trapType == 7 || trapType == 9 )
					{
						targetGo = PhotonView.Find( targetID ).gameObject;
					}
					else
					{
						targetGo = PhotonView.Find( targetID ).gameObject.transform.FindChild("fireTarget").gameObject;
					}
				}
			}
		}
		
		//ブードーブレード用 ブレード剣をひっつかせるぜ
		if( bladeSw )
		{
			if( !bossBld )
			{
				// Pins the blade to its parent's origin and keeps it harmless until Update
				// restores pow after param01*0.2 seconds. For example, param01 = 5 gives one
				// second with pow 0.
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;

				{
					powTemp = pow;
					pow = 0;
				}
			}
		}
		
		//GRENADE手榴弾用
		if( grenadeSw )
		{
			powTimer = 0;

			// Maps the weapon number in param01 to the prefab OnDestroy spawns. 28 and 35 share
			// gre01, and 29 and 3 share gre02.
			if( param01 == 28 )
			{
				grenadeName = "bullet/gre01";
			}
			else if( param01 == 29 || param01 == 3 )
			{
				grenadeName = "bullet/gre02";
			}
			else if( param01 == 30 )
			{
				grenadeName = "bullet/gre03";
			}
			else if( param01 == 31 )
			{
				grenadeName = "bullet/gre04";
			}
			else if( param01 == 32 )
			{
				grenadeName = "bullet/gre05";
			}
			else if( param01 == 33 )
			{
				grenadeName = "bullet/gre07";
			}
			else if( param01 == 34 )
			{
				grenadeName = "bullet/gre08";
			}
			else if( param01 == 35 )
			{
				grenadeName = "bullet/gre01";
			}
			else if( param01 == 36 )
			{
				grenadeName = "bullet/gre09";
			}
            else if (param01 == 40)
            {
                grenadeName = "bullet/gre06";
            }
            else if( param01 == 99 )
			{
				grenadeName = "bullet/gre99";
			}
		}

		//offlineの敵ミサイルと空中機雷
		if( missileType == 4 )
		{
			// missileType 4 reuses grenadeName for the starRain prefab spawned in OnDestroy.
			grenadeName = "bullet/starrain";
		}
		
		//スナイパー用射程数をとる
		if( sniperBullet )
		{
			// The spawn height is recorded once so FixedUpdate can hold the bullet level.
			currentHeight = transform.position.y;
			snipePlayer = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject;
			myPhotonPlayer = snipePlayer.GetComponent<PhotonView>().owner;
			// Cleared so a sniper bullet only homes after the local player comes within
			// snipeRange.
			targetGo = null;
		}
		
		if( breakable )
		{
			atkDamSw = false;
			bdamTemp = 0;
			breakTimer = 0;
		}
		
		//透明トラップ用
		if( trapType == 5 )
		{
			// A snapshot taken at spawn, so players that appear later are never considered by trap
			// type 5.
			playerContainer = GameObject.FindGameObjectsWithTag( "Player" );
			myPlayerObject = GameObject.FindGameObjectWithTag( "myPlayer" ); 
		}
		
		//ローリングブレード用配置
		if( trapType == 6 )
		{
			t6DefaultPosition = gameObject.transform.localPosition;
		}
		
		//bullet名設定
		if( PhotonNetwork.offlineMode )
		{
			// A name is built only when none was given and an owner exists. For example, owner ID
			// 3 gives "Player3".
			if( bulletOwnerName == string.Empty && bulletOwner != null )
			{
				bulletOwnerName = "Player" + bulletOwner.ID;
			}
		}
		else
		{
			if( bulletOwnerName == string.Empty && bulletOwner != null )
			{
				bulletOwnerName = "Player" + bulletOwner.ID;
			}
		}
		
		//PARADOXMISSILE用OBJ検出
		if( paradoxBullet )
		{
			GameObject[] tempObjs = GameObject.FindGameObjectsWithTag( "Player" );
			// The array is one longer than the "Player"-tagged list so the last slot can hold the
			// local player, who is tagged "myPlayer".
			paradoxObjects = new GameObject[ tempObjs.Length + 1 ];
			
			for( int i=0; i < tempObjs.Length; i++ )
			{
				paradoxObjects[i] = tempObjs[i];
			}
			
			paradoxObjects[ paradoxObjects.Length - 1 ] = GameObject.FindGameObjectWithTag( "myPlayer" );
			
			// breakTimer doubles as the paradox timer.
			breakTimer = 0;
			paradoxState = 0;
		}
	}

	//bulletは子供がトラップ判定の為
	//親も子も生存期間はきちんと同じにするように心がけてね

	void Update ()
	{
		//バレットの一般設定
		//***寿命
		if( lifeTime < 9999 )
		{
			// Ageing only runs for finite lifetimes. Destruction happens on the frame killTimer
			// reaches lifeTime.
			killTimer += Time.deltaTime;
			
			//自殺はここで処理
			if( killTimer >= lifeTime )
			{
				selfKill();
			}
		}

		//ブレードへの指定（こっちはブレードじゃないので無視）【変更不可】
		//***
		if( bladeSw )
		{
			if( !bossBld )
			{
				powTimer += Time.deltaTime;
				
				// Restores the stored power once the delay has passed. The transform is re-zeroed
				// every frame so the blade stays on its parent.
				if( powTimer >= param01*0.2f )
				{
					pow = powTemp;
				}
				
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;
			}
		}
		
		//***当たり判定レイヤーの指定
		if( trapType != 0 )
		{
			//トラップの当たり判定は、0.8秒後発生
			howmingTimer += Time.deltaTime;
			
			// Traps get their collision layer only after 0.8 s. Types 2 and 3 go to layer 25.
			// Other types get layer 11 or 10 depending on ownership, map and play mode.
			if( howmingTimer >= 0.8f )
			{
				if( trapType == 2 )
				{
					gameObject.layer = 25;
				}
				else if( trapType == 3 )
				{
					//なんにも当たらないようにしてるよ
					gameObject.layer = 25;
				}
				else
				{
					// Looked up again every frame once the delay has passed.
					myPhotonPlayer = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject.GetComponent<PhotonView>().owner;
					if( bulletOwner != myPhotonPlayer && varMan.selectMapCode != "10" )
					{
						if( varMan.playMode != 3 )
						{
							gameObject.layer = 11;
						}
						else
						{
							gameObject.layer = 10;
						}
					}
					else
					{
						gameObject.layer = 10;
					}
				}
			}
		}

		//***ミサイルの場合のみ有効
		if( missileType == 1 )
		{
			powTimer += Time.deltaTime;
			
			// Missiles start homing 0.5 s after spawn. A returnMe missile also drops its owner and
			// is renamed, which then lets the ownerless branch below act on it.
			if( powTimer > 0.5f )
			{
				hormingSw = true;

				if( returnMe == true )
				{
					gameObject.layer = 11;
					gameObject.name = "Player99";
					bulletOwner = null;
				}
			}
		}
		
		//***SYNC対策・自分の発射物ではない
		if( bulletOwner == null )
		{
			// Offline or in mode 3, an ownerless projectile moves after 0.2 s: blades and their
			// first child go to layer 18, everything else to layer 11.
			if( PhotonNetwork.offlineMode || varMan.playMode == 3 )
			{
				singleCPUtimer += Time.deltaTime;
				if( singleCPUtimer >= 0.2f )
				{
					if( bladeSw )
					{
						gameObject.layer = 18;
						gameObject.transform.GetChild(0).gameObject.layer = 18;
					}
					else
					{
						gameObject.layer = 11;
					}
				}
			}
		}
		
		// The online path for map "10". It shares singleCPUtimer with the branch above, but the
		// two conditions exclude each other.
		if( bulletOwner == null && varMan.selectMapCode == "10" && !PhotonNetwork.offlineMode && varMan.playMode != 3 )
		{
			singleCPUtimer += Time.deltaTime;
			
			if( singleCPUtimer >= 0.3f )
			{
				gameObject.layer = 11;
			}
		}
		
		//ブレイク判定
		if( breakable )
		{
			//atkされた
			if( atkDamSw )
			{
				// Applies the queued hit once and clamps at zero. For example, pow 10 hit by pow 4
				// becomes 6, and a further hit of 8 leaves 0.
				atkDamSw = false;
				atkDam( atkDamGo );
				
				//落とす
				pow -= bdamTemp;
				
				//負けたら0
				if( pow < 0 )
				{
					pow = 0;
				}
				
				bdamTemp = 0;
			}
			
			//pow が0以下になったら壊れます
			if( pow <= 0 )
			{
				// breakTimer is still 0 on the first frame at zero power, so breakMe runs once.
				// The object is destroyed about 3 seconds later.
				if( breakTimer == 0 )
				{
					breakMe();
				}
				else if( breakTimer >= 3 )
				{
					Destroy( gameObject );
				}

				breakTimer += Time.deltaTime;
			}
		}
		
		if( trapType == 5 )
		{
			// A target is chosen only once. Any player within 100 units qualifies, and mode 0
			// skips the owner's objects. Because the loop keeps overwriting, the last match in
			// playerContainer wins.
			if( homingTarget == null )
			{
				if( varMan.playMode == 0 )
				{
					if( Vector3.Distance( gameObject.transform.position, myPlayerObject.transform.position ) <= 100f && myPlayerObject.GetComponent<PhotonView>().owner != bulletOwner )
					{
						homingTarget = myPlayerObject;
					}
				}
				
				for( int i=0; i < playerContainer.Length; i++ )
				{
					if( Vector3.Distance( gameObject.transform.position, playerContainer[i].transform.position ) <= 100f )
					{
						if( varMan.playMode == 0 )
						{
							if( playerContainer[i].GetComponent<PhotonView>().owner != bulletOwner )
							{
								homingTarget = playerContainer[i];
							}
						}
						else
						{
							homingTarget = playerContainer[i];
						}
					}
				}
			}
		} 
		
		if( trapType == 6 )
		{
			// Spins 240 degrees per second around Y.
			this.transform.Rotate( 0f, 240f*Time.deltaTime, 0f );
		}
	}

	void OnDestroy()
	{
		// The grenade gets this projectile's position, pow, weapon number and owner. Weapon 36
		// also passes ghostSw and the current target.
		if( grenadeSw )
		{
			GameObject gTemp = Instantiate( Resources.Load( grenadeName ), transform.position, transform.rotation ) as GameObject;
			grenade tempGrenade = gTemp.GetComponent<grenade>();
			
			//powの値で敵に与えるダメージが変化するらしい
			tempGrenade.pow = pow;
			tempGrenade.weaponNo = param01;
			tempGrenade.bulletOwner = bulletOwner;

			if( param01 == 36 )
			{
				tempGrenade.ghostSw = true;
				tempGrenade.targetGo = targetGo;
			}
		}

		if( missileType == 4 )
		{
			// starRain inherits the missile's current velocity and its target ID.
			GameObject gTemp2 = Instantiate( Resources.Load( grenadeName ), transform.position, Quaternion.identity ) as GameObject;
			starRain sTemp = gTemp2.GetComponent<starRain>();
			
			sTemp.pow = pow;
			sTemp.bulletOwner = bulletOwner;
			sTemp.param01 = param01;
			sTemp.targetID = targetID;
			sTemp.parentVelocity = myRigid.velocity;
		}
	}

	//***ホーミングする処理
	void FixedUpdate()
	{
		if( trapType == 5 )
		{
			if( homingTarget != null )
			{
				// Trap type 5 flies straight at its target at a fixed speed of 120 and faces it.
				targetPos = homingTarget.transform.position - transform.position;
				targetPos = targetPos.normalized;
				myRigid.velocity =  120*targetPos;
				transform.rotation = Quaternion.LookRotation( homingTarget.transform.position - transform.position );
			}
		}

		if( trapType == 7 )
		{
			// Trap type 7 chases at speed 200 until it is within 15 units, then holds still while
			// still facing the target.
			if( Vector3.Distance( transform.position, targetGo.transform.position ) > 15 )
			{
				targetPos = targetGo.transform.position - transform.position;
				targetPos = targetPos.normalized;
				myRigid.velocity =  200*targetPos;
			}
			else
			{
				myRigid.velocity = Vector3.zero;
			}

			transform.rotation = Quaternion.LookRotation( targetGo.transform.position - transform.position );
		}

		if( trapType == 9 )
		{
			// Trap type 9 is placed on its target every physics step.
			transform.position = targetGo.transform.position;
		}
		
		//ブレッドのホーミングう（ここでは敵を殺さない・だめだよ）
		if( bulletHorming )
		{
			//ターゲットがnullでない、仕様限界値より小さい、
			if( targetID != -1 && targetGo != null )
			{
				// Velocity is pointed straight at the target at bulletSpd until howmingTimer
				// exceeds howmingLimit. After that the last velocity is kept.
				howmingTimer += Time.deltaTime;
				if( howmingLimit >= howmingTimer )
				{
					targetPos = targetGo.transform.position - transform.position;
					targetPos = targetPos.normalized;
					myRigid.velocity =  bulletSpd*targetPos;
					
					transform.rotation = Quaternion.LookRotation( targetGo.transform.position - transform.position );
				}
			}
		}
		
		//ミサイルホーミング計算
		if( hormingSw )
		{
			//ターゲットがnullでないときのみセカイカイ
			if( targetID != -1 && targetGo != null )
			{
				//ミサイルの指定の距離で飛行仕方変える
				float tempDist = Vector3.Distance( targetGo.transform.position, transform.position );
				
				//100f以上は何も変わらないので100f指定でおｋ
				if( tempDist > 100 )
				{
					tempDist = 100;
				}
				else if( tempDist < 0 )
				{
					tempDist = 0;
				}
				
				//不承不承申し上げながら向いてる方向に力を加える
				transform.rotation = Quaternion.LookRotation( targetGo.transform.position - transform.position );
				//衝突するきわどいところだったら、ドラッグを下げて
				if( tempDist >= 30 )
				{
					myRigid.drag = 0.1f;
				}
				else//回しす、めちゃ回す
				{
					myRigid.drag = 1.1f;
				}
				// Forward acceleration of 75 along the new facing. Speed is then capped, so a
				// magnitude of 600 is rescaled to 550.
				myRigid.AddForce( transform.TransformDirection( Vector3.forward )*75, ForceMode.Acceleration );
				
				//諸般には551以上の速度を上げることは可能だけど、それをすると挙動がおかしくなるので上限で固定
				if( myRigid.velocity.magnitude > 550 )
				{
					myRigid.velocity = myRigid.velocity.normalized*550;
				}
			}
		}
		
		//スナイパー的計算や否や
		if( sniperBullet )
		{
			// Locks Y to the spawn height every physics step.
			transform.position = new Vector3( transform.position.x, currentHeight, transform.position.z );
		}
	
		//他プレイヤースナイパー
		if( sniperBullet && myPhotonPlayer != bulletOwner )
		{
			// Another player's sniper bullet starts steering once the local player is within
			// snipeRange. Once set, targetGo is kept even if the range grows again.
			float tempRange = Vector3.Distance( snipePlayer.transform.position, transform.position );
			if( tempRange <= snipeRange )
			{
				targetGo = snipePlayer.transform.FindChild("fireTarget").gameObject;
			}
			
			if( targetGo != null )
			{
				targetPos = targetGo.transform.position - transform.position;
				targetPos = targetPos.normalized;
				myRigid.velocity =  bulletSpd*targetPos;
			}
		}
		
		if( missileType == 2 )
		{
			// Within 3 units of its target, a type 2 missile sets its age so Update removes it
			// almost at once.
			if( Vector3.Distance( targetGo.transform.position, transform.position ) < 3.0f )
			{
				this.killTimer = this.lifeTime - 0.05f;
				
			}
		}
		
		//PARADOXMISSILE処理
		if( paradoxBullet && paradoxObjects.Length != 0 )
		{
			breakTimer += Time.deltaTime;
			
			// After 0.5 s the target is chosen once as the nearest candidate under 999 units. If
			// none qualifies, it defaults to the first entry.
			if( breakTimer > 0.5f && paradoxState == 0 )
			{
				paradoxState = 1;
				float minDist = 999;
				targetGo = paradoxObjects[0];
				
				foreach( GameObject go in paradoxObjects )
				{
					if( Vector3.Distance( go.transform.position, transform.position ) < minDist )
					{
						if( varMan.playMode == 0 )
						{
							if( go.GetComponent<PhotonView>().owner != bulletOwner )
							{
								targetGo = go;
								minDist = Vector3.Distance( go.transform.position, transform.position );
							}
						}
						else
						{
							targetGo = go;
							minDist = Vector3.Distance( go.transform.position, transform.position );
						}
					}
				}
			}
			else if( breakTimer > ( 1.0f - (paradoxState*0.1f) ) )
			{
				//残念！この計算だと加速し続け秒速聖魔光が発生してしまう！
				breakTimer = 0;
				
				myRigid.velocity = myRigid.velocity.magnitude*((targetGo.transform.position - transform.position).normalized)*1.1f;
				
				if( paradoxState < 7 )
				{
					paradoxState++;
				}
			}
		}
	}
	
	void selfKill()
	{
		Destroy( gameObject );
	}
	
	void OnCollisionEnter( Collision col )
	{
		// Objects that share this object's name are ignored entirely.
		if( col.gameObject.name == gameObject.name )
		{
			return;
		}
		
		//ブレイクスキルによる当たり判定処理
		if( breakable )
		{
			//ヒットした奴のレイヤーを見てダメージ判定
			if( col.gameObject.layer == 10 || col.gameObject.layer == 11 || col.gameObject.layer == 18 )
			{
				// Hits from layers 10, 11 or 18 queue damage, which Update applies through atkDam.
				atkDamGo = col.gameObject;
				atkDamSw = true;
			}
			
			if( col.gameObject.tag == "myPlayer" || col.gameObject.tag == "drone" || col.gameObject.tag == "boss" )
			{
				//モード2であり、ドローンに当たる場合はだめ
				if( varMan.playMode == 2 && col.gameObject.tag == "drone" )
				{
					
				}
				else
				{
					// Sets the life to 3 seconds in total, so an object already older than that is
					// removed on the next Update.
					lifeTime = 3.0f;
				}
			}
			
			if( col.gameObject.tag == "Player" )
			{
				if( PhotonNetwork.offlineMode )
				{
					lifeTime = 3.0f;
				}
				else if( varMan.playMode == 3 )
				{
					lifeTime = 3f;
				}
			}
		}

		//***光線トラップ以外１うった瞬間に死ねよ
		else if( trapType == 2 )
		{
			// Type 2 traps also vanish when they touch a "bullet"-tagged object.
			if( col.gameObject.tag == "Player" || col.gameObject.tag == "myPlayer" || col.gameObject.tag == "drone" || col.gameObject.tag == "boss" || col.gameObject.tag == "bullet")
			{
				if( !bladeSw )
				{
					if( !notVanish )
					{
						// Leaves 0.05 s of life. Blades and notVanish objects skip this and keep
						// going.
						this.killTimer = this.lifeTime - 0.05f;
					}
				}
			}
		}
		else
		{
			if( col.gameObject.tag == "Player" || col.gameObject.tag == "myPlayer" || col.gameObject.tag == "drone" || col.gameObject.tag == "boss" )
			{
				if( !bladeSw )
				{
					if( !notVanish )
					{
						this.killTimer = this.lifeTime - 0.05f;
					}
				}
			}
		}
		
		if( col.gameObject.tag == "gnd" )
		{
			// Ground contact removes only plain, non-homing, non-blade bullets whose param02 is
			// not 9999.
			if( !bladeSw && trapType==0 && !hormingSw && param02 != 9999 )
			{
				this.killTimer = this.lifeTime - 0.05f;
			}
		}
	}
	
	//Breakableなトラップへのダメージ処理
	void atkDam( GameObject colGo )
	{
		// A bullet collider may sit on a child without the component, in which case the parent's
		// bullet is used. Negative pow is clamped to 0 so a hit can never add power.
		if( colGo.tag == "bullet" )
		{
			bullet temp = colGo.GetComponent<bullet>();
			
			if( temp == null )
			{
				temp = colGo.transform.parent.gameObject.GetComponent<bullet>();
			}
			
			bdamTemp = temp.pow;
			
			//めっちゃ優しいから落とせないようにしとく
			if( bdamTemp < 0 )
			{
				bdamTemp = 0;
			}
		}
		else if( colGo.tag == "bomb" )
		{
			// Bombs deal their grenade pow, also clamped at 0.
			grenade temp = colGo.GetComponent<grenade>();
			bdamTemp = temp.pow;
			
			//めっちゃ優しいから落とせないようにしとく
			if( bdamTemp < 0 )
			{
				bdamTemp = 0;
			}
		}
	}
	
	void breakMe()
	{
		// Untags the object, moves it to layer 22 and disables its BoxCollider so it stops being
		// hit. It then plays its sound while Update waits to destroy it.
		gameObject.tag = "Untagged";
		gameObject.layer = 22;
		if( gameObject.GetComponent<BoxCollider>() != null )
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		
		AudioSource tempSE = GetComponent<AudioSource>();
		tempSE.Play();
	}
}
