/*
 * Runs a boss vehicle. Update regenerates energy, switches boost on and off, refreshes the list of
 * player targets, applies damage queued by collisions, and plays the break sequence once the
 * shared health in btlUImanage.bossHealth reaches zero. FixedUpdate runs one steering routine,
 * which sets targetAngle and astTargetPos. It then applies normal thrust or boost, keeps the body
 * upright, and moves the boss back to a start point if its height leaves the 0 to 60 range.
 * Collisions only record the object that was hit, and the next Update turns it into damage through
 * atkDam. bossWeapon components read usingLeft, usingRight, usingAssist, targetVector and
 * currentEnergy from this component, and write currentEnergy back.
 */
using UnityEngine;
using System;

public class bossCPU : MonoBehaviour
{
    public bool battleMode;
    public int cpuType;
    public string cpuName;
    /// <summary>
    /// health is only a copy of btlUImanage.bossHealth, refreshed every 0.1 s after the race
    /// starts; damage is always applied to the shared static value.
    /// </summary>
    public float maxHealth, health, def;
    public float maxEnergy, currentEnergy, energyReg;
    /// <summary>
    /// bstCoe is copied into maxBstSpd only in Start, so when bossAI01 or bossAI02 later changes
    /// bstCoe, the boost speed cap stays the same. bstUsage is taken from energy on every physics
    /// step while boosting.
    /// </summary>
    public float maxSpeed, bstAccel, bstCoe, bstUsage;
    public float cornering, acceleration, shockAbsorbCoe, lockonRange, lockTime;
    public Rigidbody myRigid;
    private GameObject astTmpObj;
    private Vector3 astTargetPos;
    private triggerReturn trSc;
    private float maxBstSpd;
    private bool bstSw;
    /// <summary>
    /// targetAngle is a signed angle in degrees to astTargetPos; it is negative when the target
    /// lies to the left.
    /// </summary>
    private float bstTimer, targetAngle;
    private bool movingStop;
    /// <summary>
    /// bossWeapon reads these flags to allow left, right and assist weapons to fire; the AI phases
    /// set them and nothing here clears them.
    /// </summary>
    public bool usingLeft, usingRight, usingAssist;
    public bossWeapon wep01, wep02, wep03, wep04;
    public GameObject droneWep1, droneWep2, droneWep3, droneWep4;
    public static float atkRate = 1f;
    /// <summary>
    /// Three lock slots filled by tgtLockCalc: slot 0 aims droneWep1 and right weapons, slot 1 aims
    /// droneWep2 and left weapons, slot 2 aims every other weapon.
    /// </summary>
    public GameObject[] targetVector;
    /// <summary>
    /// Slot 0 holds the "fireTarget" child of the "myPlayer" object, slots 1 to 4 the same child of
    /// the first four "Player"-tagged objects; a slot is null when there is no such object.
    /// </summary>
    public GameObject[] playerGo;
    /// <summary>
    /// bossWeapon divides this distance by bullet speed to get the lead time for its aim.
    /// </summary>
    public float targetRange;
    private Vector3 posNearPlus;
    private float atkTargetAngle;
    private bool lockoned;
    private float lockonCalcTimer, playerSearchTimer, targetRefreshTimer;
    /// <summary>
    /// OnCollisionEnter sets atkDamSw and atkDamGo, and Update consumes them, so damage is applied
    /// on the frame loop rather than inside the physics callback.
    /// </summary>
    private bool atkDamSw;
    private GameObject atkDamGo;
    private float bdamTemp;
    /// <summary>
    /// Zero means the break sequence has not started; once health is zero it counts seconds up to
    /// the 4 s destroy point.
    /// </summary>
    private float breakTimer;
    public Animator myAnim;
    public int bstState, subState;
    public AudioSource breakSnd;
    private bool onceSw;
    private float zeroOneTimer;
    /// <summary>
    /// Counts how long boost has been locked out by a type-3 missile hit; it resets at 5 s.
    /// </summary>
    private float errBstTimer;
    private bool enabledBstError;
    /// <summary>
    /// Set to 0 in Start; bossWeapon type-3 assist weapons fire only when this is nonzero.
    /// </summary>
    public int myCurrentRank;
    public GameObject particleObj;

    /// <summary>
    /// tmpContBack is 1 during a random spin-out, and tmpContTimer times that spin-out up to 8 s.
    /// </summary>
    int tmpContBack;
    float tmpContTimer;

    public PhotonView myPV;
    private float syncTimer;

    public GameObject optionalObj01, optionalObj02, optionalObj03, optionalObj04;
    void Awake()
    {

    }
    void Start()
    {
        onceSw = true;
        zeroOneTimer = 0;
        playerSearchTimer = 0;
        // bossWeapon copies this name into each bullet's bulletOwnerName.
        gameObject.name = "99999";
        bstState = 0;
        subState = 0;
        maxHealth = btlUImanage.bossHealth;
        health = maxHealth;
        currentEnergy = maxEnergy;
        // Fixes the boost speed cap at the Start-time bstCoe.
        maxBstSpd = bstCoe;
        errBstTimer = 0;
        enabledBstError = false;
        myCurrentRank = 0;
        bstSw = false;
        movingStop = false;
        lockoned = false;
        lockonCalcTimer = 0;
        playerGo = new GameObject[5];
        // Gives the PhotonView the fixed ID 999, which the syncHealth RPC is sent through.
        myPV.viewID = 999;
        tmpContTimer = 0;
        tmpContBack = 0;
        targetVector = new GameObject[3];
        targetRefreshTimer = 0;
        breakTimer = 0;
        syncTimer = 0;

    }

    void Update()
    {
        // Runs once when the race starts, to trigger the start animation.
        if ( onceSw && btlUImanage.raceStart )
        {
            onceSw = false;
            if ( myAnim != null )
            {
                myAnim.SetBool( "anStart" , true );
            }
        }

        // Every 0.1 s energy grows by energyReg, plus 1 when btlUImanage.nowRank is 0. With
        // energyReg 1.4 that is 14 per second, or 24 per second, capped at maxEnergy.
        zeroOneTimer += Time.deltaTime;
        if ( zeroOneTimer >= 0.1f && btlUImanage.raceStart )
        {
            zeroOneTimer = 0;


            if ( btlUImanage.nowRank == 0 )
            {
                currentEnergy += energyReg + 1;
            }
            else
            {
                currentEnergy += energyReg;
            }
            if ( currentEnergy > maxEnergy )
            {
                currentEnergy = maxEnergy;
            }

            health = btlUImanage.bossHealth;
        }


        // Boost is off while the target is more than 20° off the nose or a boost error is active.
        // Otherwise it uses hysteresis: with maxEnergy 100 it turns on above 80, stays on down to
        // 40 and turns off below 40; between 40 and 80 the previous state holds.
        if ( ( Mathf.Abs( targetAngle ) > 20 ) || enabledBstError )
        {
            bstSw = false;
        }
        else
        {
            if ( currentEnergy > maxEnergy * 0.8f )
            {
                bstSw = true;
            }
            else
            {
                if ( currentEnergy < maxEnergy * 0.4f )
                {
                    bstSw = false;
                }
            }
        }

        // A boost lockout from a type-3 missile clears itself after 5 s.
        if ( enabledBstError )
        {
            errBstTimer += Time.deltaTime;
            if ( errBstTimer > 5 )
            {
                enabledBstError = false;
                errBstTimer = 0;
            }
        }

        // Rebuilds the target list every 3 s. It assumes each found player has a "fireTarget"
        // child, and ignores any "Player" object after the fourth.
        playerSearchTimer += Time.deltaTime;
        if ( playerSearchTimer >= 3 )
        {
            playerSearchTimer = 0;
            GameObject tmpMyPlayerGO = GameObject.FindGameObjectWithTag( "myPlayer" );
            playerGo[0] = tmpMyPlayerGO != null ? tmpMyPlayerGO.transform.FindChild( "fireTarget" ).gameObject : null;
            GameObject[] tmpAllPlayerGO = GameObject.FindGameObjectsWithTag( "Player" );
            if ( tmpAllPlayerGO.Length > 0 )
            {
                playerGo[1] = tmpAllPlayerGO[0].gameObject.transform.FindChild( "fireTarget" ).gameObject;
            }
            else
            {
                playerGo[1] = null;
            }
            if ( tmpAllPlayerGO.Length > 1 )
            {
                playerGo[2] = tmpAllPlayerGO[1].gameObject.transform.FindChild( "fireTarget" ).gameObject;
            }
            else
            {
                playerGo[2] = null;
            }
            if ( tmpAllPlayerGO.Length > 2 )
            {
                playerGo[3] = tmpAllPlayerGO[2].gameObject.transform.FindChild( "fireTarget" ).gameObject;
            }
            else
            {
                playerGo[3] = null;
            }
            if ( tmpAllPlayerGO.Length > 3 )
            {
                playerGo[4] = tmpAllPlayerGO[3].gameObject.transform.FindChild( "fireTarget" ).gameObject;
            }
            else
            {
                playerGo[4] = null;
            }
        }

        // Handles only the last collision recorded since the previous Update, caps one hit at
        // 50000, and sends the new health to the other clients before clamping it at zero here.
        if ( atkDamSw )
        {
            atkDamSw = false;
            atkDam( atkDamGo );
            if ( bdamTemp > 50000 )
            {
                bdamTemp = 50000;
            }
            btlUImanage.bossHealth -= bdamTemp;
            myPV.RPC( "syncHealth" , PhotonTargets.Others , btlUImanage.bossHealth );
            if ( btlUImanage.bossHealth < 0 )
            {
                btlUImanage.bossHealth = 0;
            }
            bdamTemp = 0;
        }

        // On the first frame at zero health (breakTimer still 0) it plays the sound, stops the
        // body, shows particles, starts the break animation, mutes animator layers 1, 2 and 4, and
        // posts the break message. After 4 s it sets health to -1000 and destroys the boss.
        if ( btlUImanage.bossHealth <= 0 )
        {
            if ( breakTimer == 0 )
            {
                breakSnd.Play();
                myRigid.velocity = Vector3.zero;
                particleObj.SetActive( true );
                if ( myAnim != null )
                {
                    myAnim.SetBool( "breakMe" , true );
                    myAnim.SetLayerWeight( 1 , 0 );
                    myAnim.SetLayerWeight( 2 , 0 );
                    myAnim.SetLayerWeight( 4 , 0 );
                }
                UISc.breakPlayerName = cpuName;
                UISc.breakMesSw = true;
                btlUImanage.messageNumber = 3;
            }
            else if ( breakTimer >= 4 )
            {
                btlUImanage.bossHealth = -1000f;
                Destroy( this.gameObject );
            }

            breakTimer += Time.deltaTime;
        }
        if ( btlUImanage.raceStart )
        {
            syncTimer += Time.deltaTime;
            if ( syncTimer > 5 )
            {
                syncTimer = 0;
            }
        }
    }

    /// <summary>
    /// In battle mode, cpuType 0 and 1 select the two boss AIs and any other value does no
    /// steering; outside battle mode the checkpoint steering is used.
    /// </summary>
    void FixedUpdate()
    {
        if ( battleMode )
        {
            if ( cpuType == 0 )
            {
                bossAI01();
            }
            else if ( cpuType == 1 )
            {
                bossAI02();
            }
        }
        else
        {
            stearingAssist();
        }

        // Thrust runs only while the boss is alive, the race has started and no spin-out is in
        // progress.
        if ( ( btlUImanage.bossHealth > 0 ) && btlUImanage.raceStart && !movingStop )
        {
            // While boosting, bstTimer grows 0.05 per step, so the force ramps up: after 20 steps
            // it is bstAccel × 1. Above maxBstSpd no force is added, and speed is clamped to
            // maxBstSpd × (3.05 − shockAbsorbCoe), for example 400 × 2.05 = 820. Energy drains
            // with no floor here; the 40% hysteresis check in Update ends the boost.
            if ( bstSw )
            {
                bstTimer += 0.05f;
                bstState = 1;
                if ( myRigid.velocity.magnitude < maxBstSpd )
                {
                    myRigid.AddForce( transform.TransformDirection( Vector3.forward ) * bstAccel * bstTimer );
                }
                else
                {
                    if ( myRigid.velocity.magnitude > maxBstSpd * ( 3.05f - shockAbsorbCoe ) )
                    {
                        myRigid.velocity = myRigid.velocity.normalized * ( maxBstSpd * ( 3.05f - shockAbsorbCoe ) );
                    }
                }
                currentEnergy -= bstUsage;
            }
            else
            {
                // Normal drive adds 100 × acceleration below maxSpeed and clamps speed at maxSpeed
                // × (3.2 − shockAbsorbCoe), for example 180 × 2.0 = 360 when shockAbsorbCoe is
                // 1.2.
                bstTimer = 0;
                bstState = 0;
                if ( myRigid.velocity.magnitude < maxSpeed )
                {
                    myRigid.AddForce( transform.TransformDirection( Vector3.forward ) * 100 * acceleration );
                }
                else
                {
                    if ( myRigid.velocity.magnitude > maxSpeed * ( 3.2f - shockAbsorbCoe ) )
                    {
                        myRigid.velocity = myRigid.velocity.normalized * ( maxSpeed * ( 3.2f - shockAbsorbCoe ) );
                    }
                }
            }
        }

        if ( myAnim != null )
        {
            myAnim.SetFloat( "anBleY" , -bstTimer );
        }

        // Removes pitch and roll spin so that only yaw rotation remains.
        Vector3 myRolling = myRigid.angularVelocity;
        myRigid.angularVelocity = new Vector3( 0 , myRolling.y , 0 );

        Vector3 neutralHeight = -transform.up;
        Vector3 currentHeight = transform.TransformDirection( -Vector3.up );
        RaycastHit hit;

        // Casts up to 240 units along local down. On a non-"gnd" hit the tilt is reset to yaw
        // only. On "gnd" it compares the ray with its reflection in the xy and zy planes: flat
        // ground hit straight on gives −1 in both, so the rotation is kept, and the tilt is reset
        // when either value rises above −0.5. With no hit, nothing changes.
        if ( Physics.Raycast( this.transform.position , neutralHeight , out hit , 240 ) )
        {
            Vector3 hitAfter = hit.point - this.transform.position;
            hitAfter = hitAfter.normalized;
            Vector3 refVec = Vector3.Reflect( hitAfter , hit.normal );
            refVec = refVec.normalized;
            float myMemoryRotY = this.transform.localRotation.eulerAngles.y;
            Debug.Log( hit.collider.tag );
            if ( hit.collider.tag == "gnd" )
            {
                Vector2 aAfter = new Vector2( hitAfter.x , hitAfter.y );
                Vector2 aRef = new Vector2( refVec.x , refVec.y );
                float sK1 = Vector2.Dot( aAfter , aRef );

                Vector2 bAfter = new Vector2( hitAfter.z , hitAfter.y );
                Vector2 bRef = new Vector2( refVec.z , refVec.y );
                float sK2 = Vector2.Dot( bAfter , bRef );
                if ( sK1 > -0.5f || sK2 > -0.5f )
                {
                    transform.rotation = Quaternion.Euler( new Vector3( 0 , myMemoryRotY , 0 ) );
                }

            }
            else
            {
                transform.rotation = Quaternion.Euler( new Vector3( 0 , myMemoryRotY , 0 ) );
            }
        }

        // The racing attack runs only outside battle mode and after the local player's target has
        // been found.
        if ( ( btlUImanage.raceStart ) && ( playerGo[0] != null ) )
        {
            if ( !battleMode )
            {
                atkAIbasicRacing();
            }
        }


        // Moves the boss back to (0, 10, 0) if it falls below 0 or rises above 60.
        if ( ( this.transform.position.y < 0 ) || ( this.transform.position.y > 60 ) )
        {
            this.transform.position = new Vector3( 0 , 10 , 0 );
        }



    }

    void OnCollisionEnter( Collision col )
    {
        // Contacts on layers 10, 11, 18 and 25 queue damage; any other contact pushes the boss to
        // its right with 100 × acceleration.
        if ( ( col.gameObject.layer == 10 ) || ( col.gameObject.layer == 11 ) || ( col.gameObject.layer == 18 ) || col.gameObject.layer == 25 )
        {
            atkDamGo = col.gameObject;
            atkDamSw = true;
        }
        else
        {
            myRigid.AddForce( transform.TransformDirection( Vector3.right ) * 100 * acceleration );
        }
    }
    void OnCollisionStay( Collision col )
    {
        // Layer 25 is not listed here, so layer-25 objects that stay in contact also get the
        // sideways push.
        if ( ( col.gameObject.layer == 10 ) || ( col.gameObject.layer == 11 ) || ( col.gameObject.layer == 18 ) )
        {
        }
        else
        {
            myRigid.AddForce( transform.TransformDirection( Vector3.right ) * 100 * acceleration );
        }
    }
    /// <summary>
    /// Steers toward the next checkpoint whenever the touched trigger changes.
    /// </summary>
    void stearingAssist()
    {
        if ( astTmpObj != trSc.currentTouchTrigger )
        {
            astTmpObj = trSc.currentTouchTrigger;
            // The trigger's name is read as a number, and the next sibling gets a two-digit name:
            // "07" gives "08", "09" gives "10". When that sibling is missing, "01" is used, which
            // wraps the lap.
            int reNumber = Mathf.RoundToInt( float.Parse( astTmpObj.name ) );
            reNumber += 1;
            string nextNumberStr;
            if ( reNumber < 10 )
            {
                nextNumberStr = "0" + reNumber.ToString();
            }
            else
            {
                nextNumberStr = reNumber.ToString();
            }
            if ( astTmpObj.transform.parent.gameObject.transform.FindChild( nextNumberStr ) != null )
            {
                astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild( nextNumberStr ).transform.position;
            }
            else
            {
                astTargetPos = astTmpObj.transform.parent.gameObject.transform.FindChild( "01" ).transform.position;
            }
            // Moves the aim point up to 10 units in x and z and puts it at y 0, so the racing line
            // varies.
            float rdmx = UnityEngine.Random.Range( -10.0f , 10.0f );
            float rdmz = UnityEngine.Random.Range( -10.0f , 10.0f );
            astTargetPos = new Vector3( astTargetPos.x + rdmx , 0 , astTargetPos.z + rdmz );
        }
        Vector3 forwardLine = this.transform.TransformDirection( Vector3.forward );
        Vector3 targetVector = astTargetPos - this.transform.position;
        targetAngle = Vector3.Angle( forwardLine , targetVector );
        Vector3 cross = Vector3.Cross( forwardLine , targetVector );
        if ( cross.y < 0 )
        {
            targetAngle = -targetAngle;
        }

        // The angle is clipped to ±30 and scaled for the anBleX animation value: 45° gives 1.0 and
        // −15° gives −0.5. The torque below still uses the unclipped angle.
        float clipAstAngle = targetAngle;
        if ( clipAstAngle > 30 )
        {
            clipAstAngle = 30;
        }
        else if ( clipAstAngle < -30 )
        {
            clipAstAngle = -30;
        }

        float calcAstAngle = clipAstAngle / 30.0f;
        if ( myAnim != null )
        {
            myAnim.SetFloat( "anBleX" , calcAstAngle );
        }
        myRigid.AddTorque( Vector3.up * targetAngle * 0.90f * cornering );


        // On turns of 32° or more, above speed 80, velocity is multiplied by acceleration when
        // that value is at most 1; for example 0.9 removes 10% per step.
        if ( ( targetAngle >= 32 ) || ( targetAngle <= -32 ) )
        {
            if ( ( myRigid.velocity.magnitude > 80 ) && ( acceleration <= 1 ) )
            {
                myRigid.velocity *= acceleration;
            }
        }

        // Damps the spin and removes 9% of the sideways speed each step, so a sideways speed of 50
        // becomes 45.5.
        myRigid.angularVelocity *= 0.95f;
        Vector3 tmpStr = myRigid.velocity;
        myRigid.velocity = tmpStr - this.transform.right * Vector3.Dot( tmpStr , this.transform.right ) * 0.09f;
    }

    /// <summary>
    /// Sets bdamTemp from the object that hit. Any other tag leaves bdamTemp at the 0 that Update
    /// reset it to, so that hit does no damage.
    /// </summary>
    void atkDam( GameObject colGo )
    {
        if ( ( colGo.tag == "bullet" ) || ( colGo.layer == 25 ) )
        {
            // The bullet component is looked for on the object first, then on its parent.
            bullet bltStatus = colGo.GetComponent<bullet>();
            if ( bltStatus == null )
            {
                bltStatus = colGo.transform.parent.gameObject.GetComponent<bullet>();
            }
            // Bullet damage is pow − def, but never less than 30% of pow: pow 100 with def 90
            // gives 10, raised to 30; pow 100 with def 20 gives 80.
            bdamTemp = bltStatus.pow - def;
            if ( bdamTemp < bltStatus.pow * 0.30f )
            {
                bdamTemp = Mathf.Round( bltStatus.pow * 0.30f );
            }
            // A type-1 trap slows the boss to 40% of its speed and removes the trap object; a
            // type-3 missile starts the 5 s boost lockout.
            if ( bltStatus.trapType == 1 )
            {
                myRigid.velocity *= 0.40f;
                Destroy( colGo );
            }
            if ( bltStatus.missileType == 3 )
            {
                enabledBstError = true;
            }

            if ( bltStatus.bulletOwner != null )
            {
                btlUImanage.hitEnSw = true;
            }
        }
        else if ( colGo.tag == "bomb" )
        {
            grenade bltStatus = colGo.GetComponent<grenade>();
            // Bomb damage is pow − def with a floor of 0; it has no 30% minimum.
            bdamTemp = bltStatus.pow - def;
            if ( bdamTemp < 0 )
            {
                bdamTemp = 0;
            }
            if ( bltStatus.bulletOwner != null )
            {
                btlUImanage.hitEnSw = true;
            }
        }
    }
    /// <summary>
    /// Phases are checked from lowest health upward. The 25% phase needs playMode 0 or stage 53;
    /// otherwise a boss at 20% health falls through to the 50% phase. In the 25% and 80% phases it
    /// chases the farthest player, in the 50% phase the nearest, and above 80% it heads for (0, 8,
    /// 0).
    /// </summary>
    void bossAI01()
    {
        if ( btlUImanage.bossHealth < maxHealth * 0.25f && ( varMan.playMode == 0 || varMan.singleModeSelected == 53 ) )
        {
            wep03.wBulletName = "trap01xx2";
            wep03.wRate = 4.5f;
            wep01.wRate = 0.8f;
            wep01.wSpd = 520;
            energyReg = 2.2f;
            lockonRange = 500.0f;
            float targetDist = 0;
            // The search starts at 0 with a "farther than" test, so it finds the farthest live
            // target; with no target, astTargetPos keeps its old value.
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist < kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
        }
        else if ( btlUImanage.bossHealth < maxHealth * 0.5f )
        {
            // The search starts at infinity with a "nearer than" test, so it finds the nearest
            // target.
            float targetDist = Mathf.Infinity;
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist > kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
            maxSpeed = 180.0f;
            bstCoe = 400.0f;
            energyReg = 1.4f;
            wep01.wRate = 1.0f;
            wep02.wRate = 4.0f;
            optionalObj01.SetActive( true );
            optionalObj02.SetActive( true );
        }
        else if ( btlUImanage.bossHealth < maxHealth * 0.8f )
        {
            float targetDist = 0;
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist < kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
            wep01.wRate = 1.3f;
            wep02.wRate = 6.0f;
            usingAssist = true;
        }
        else
        {
            astTargetPos = new Vector3( 0 , 8 , 0 );
            usingLeft = true;
            usingRight = true;
        }

        // The random value is an integer from 1 to 449, so each physics step has a 1 in 449 chance
        // of starting a spin-out.
        int meteor = UnityEngine.Random.Range( 1 , 450 );
        if ( meteor == 20 )
        {
            tmpContBack = 1;
        }


        // During the 8 s spin-out, thrust stops through movingStop, a constant yaw torque spins
        // the boss, and lock-on and drone aiming pause.
        if ( tmpContBack == 1 )
        {
            movingStop = true;
            tmpContTimer += Time.deltaTime;
            myRigid.AddTorque( Vector3.up * 800 * cornering );
            if ( tmpContTimer > 8 )
            {
                movingStop = false;
                tmpContTimer = 0;
                tmpContBack = 0;
            }
        }
        else
        {
            Vector3 forwardLine = this.transform.TransformDirection( Vector3.forward );
            Vector3 targetVector = astTargetPos - this.transform.position;
            targetAngle = Vector3.Angle( forwardLine , targetVector );
            Vector3 cross = Vector3.Cross( forwardLine , targetVector );
            if ( cross.y < 0 )
            {
                targetAngle = -targetAngle;
            }

            // Within 700 units of the origin it steers by torque; farther out it turns 70% of the
            // way toward facing the origin on each step.
            if ( Vector3.Distance( Vector3.zero , this.transform.position ) < 700 )
            {
                myRigid.AddTorque( Vector3.up * targetAngle * 8.0f * cornering );

                if ( ( targetAngle >= 32 ) || ( targetAngle <= -32 ) )
                {
                    if ( ( myRigid.velocity.magnitude > 80 ) && ( acceleration <= 1 ) )
                    {
                        myRigid.velocity *= acceleration;
                    }
                }
            }
            else
            {
                transform.rotation = Quaternion.Slerp( transform.rotation , Quaternion.LookRotation( Vector3.zero - this.transform.position ) , 0.7f );
            }

            tgtLockCalc();
            weaponAngleControl();
        }

        // Damps the spin more lightly than in racing (0.98) and removes 9% of the sideways speed.
        myRigid.angularVelocity *= 0.98f;
        Vector3 tmpStr = myRigid.velocity;
        myRigid.velocity = tmpStr - this.transform.right * Vector3.Dot( tmpStr , this.transform.right ) * 0.09f;
    }

    /// <summary>
    /// Uses the same phase, spin-out and steering scheme as bossAI01, with different numbers.
    /// </summary>
    void bossAI02()
    {

        // The 25% phase needs playMode 0 or stage 73, and it also switches wep04's bullet.
        if ( btlUImanage.bossHealth < maxHealth * 0.25f && ( varMan.playMode == 0 || varMan.singleModeSelected == 73 ) )
        {
            wep03.wBulletName = "trap01xx2";
            wep03.wRate = 4f;
            wep04.wBulletName = "bullet03xx";
            energyReg = 2.2f;
            lockonRange = 540.0f;
            float targetDist = 0;
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist < kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
        }
        else if ( btlUImanage.bossHealth < maxHealth * 0.5f )
        {
            float targetDist = Mathf.Infinity;
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist > kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
            // This phase raises speed and boost stats and turns on all four optional objects.
            maxSpeed = 250.0f;
            bstCoe = 500.0f;
            energyReg = 1.5f;
            optionalObj01.SetActive( true );
            optionalObj02.SetActive( true );
            optionalObj03.SetActive( true );
            optionalObj04.SetActive( true );
        }
        else if ( btlUImanage.bossHealth < maxHealth * 0.8f )
        {
            float targetDist = 0;
            foreach ( GameObject fireT in playerGo )
            {
                if ( fireT != null )
                {
                    float kyori = Vector3.Distance( this.transform.position , fireT.transform.position );
                    if ( targetDist < kyori )
                    {
                        targetDist = kyori;
                        astTargetPos = fireT.transform.position;
                    }
                }
            }
            wep02.wRate = 6.0f;
            usingAssist = true;
        }
        else
        {
            astTargetPos = new Vector3( 0 , 8 , 0 );
            usingLeft = true;
            usingRight = true;
        }

        // Gives the same 1 in 449 chance per step of an 8 s spin-out as bossAI01.
        int meteor = UnityEngine.Random.Range( 1 , 450 );
        if ( meteor == 20 )
        {
            tmpContBack = 1;
        }


        if ( tmpContBack == 1 )
        {
            movingStop = true;
            tmpContTimer += Time.deltaTime;
            myRigid.AddTorque( Vector3.up * 800 * cornering );
            if ( tmpContTimer > 8 )
            {
                movingStop = false;
                tmpContTimer = 0;
                tmpContBack = 0;
            }
        }
        else
        {
            Vector3 forwardLine = this.transform.TransformDirection( Vector3.forward );
            Vector3 targetVector = astTargetPos - this.transform.position;
            targetAngle = Vector3.Angle( forwardLine , targetVector );
            Vector3 cross = Vector3.Cross( forwardLine , targetVector );
            if ( cross.y < 0 )
            {
                targetAngle = -targetAngle;
            }

            // Uses the same 700-unit origin limit and 32° braking rule as bossAI01.
            if ( Vector3.Distance( Vector3.zero , this.transform.position ) < 700 )
            {
                myRigid.AddTorque( Vector3.up * targetAngle * 8.0f * cornering );

                if ( ( targetAngle >= 32 ) || ( targetAngle <= -32 ) )
                {
                    if ( ( myRigid.velocity.magnitude > 80 ) && ( acceleration <= 1 ) )
                    {
                        myRigid.velocity *= acceleration;
                    }
                }
            }
            else
            {
                transform.rotation = Quaternion.Slerp( transform.rotation , Quaternion.LookRotation( Vector3.zero - this.transform.position ) , 0.7f );
            }

            tgtLockCalc();
            weaponAngleControl();
        }

        myRigid.angularVelocity *= 0.98f;
        Vector3 tmpStr = myRigid.velocity;
        myRigid.velocity = tmpStr - this.transform.right * Vector3.Dot( tmpStr , this.transform.right ) * 0.09f;
    }

    void atkAIbasicRacing()
    {
    }

    /// <summary>
    /// Each step, the two drones turn 80% of the way toward lock slots 0 and 1; slot 2 has no
    /// drone.
    /// </summary>
    void weaponAngleControl()
    {
        if ( targetVector[0] != null )
        {
            droneWep1.transform.rotation = Quaternion.Slerp( droneWep1.transform.rotation , Quaternion.LookRotation( targetVector[0].transform.position - droneWep1.transform.position ) , 0.8f );
        }

        if ( targetVector[1] != null )
        {
            droneWep2.transform.rotation = Quaternion.Slerp( droneWep2.transform.rotation , Quaternion.LookRotation( targetVector[1].transform.position - droneWep2.transform.position ) , 0.8f );
        }
    }

    /// <summary>
    /// Every 3 s, each of the three lock slots gets up to 20 random tries. Each try picks an index
    /// below the room's player count and accepts a non-null target within lockonRange; setting a to
    /// 99 ends the tries. If all 20 fail, the slot keeps its old target.
    /// </summary>
    void tgtLockCalc()
    {
        targetRefreshTimer += Time.deltaTime;
        if ( targetRefreshTimer > 3 )
        {
            targetRefreshTimer = 0;
            for ( int a = 0 ; a < 20 ; a++ )
            {
                int rdmGoPlayer = UnityEngine.Random.Range( 0 , PhotonNetwork.room.playerCount );
                if ( ( playerGo[rdmGoPlayer] != null ) && ( Vector3.Distance( this.transform.position , playerGo[rdmGoPlayer].transform.position ) <= lockonRange ) )
                {
                    targetVector[0] = playerGo[rdmGoPlayer];
                    a = 99;
                    Debug.Log(rdmGoPlayer);
                }
            }
            for ( int a = 0 ; a < 20 ; a++ )
            {
                int rdmGoPlayer = UnityEngine.Random.Range( 0 , PhotonNetwork.room.playerCount );
                if ( ( playerGo[rdmGoPlayer] != null ) && ( Vector3.Distance( this.transform.position , playerGo[rdmGoPlayer].transform.position ) <= lockonRange ) )
                {
                    targetVector[1] = playerGo[rdmGoPlayer];
                    a = 99;
                }
            }
            for ( int a = 0 ; a < 20 ; a++ )
            {
                int rdmGoPlayer = UnityEngine.Random.Range( 0 , PhotonNetwork.room.playerCount );
                if ( ( playerGo[rdmGoPlayer] != null ) && ( Vector3.Distance( this.transform.position , playerGo[rdmGoPlayer].transform.position ) <= lockonRange ) )
                {
                    targetVector[2] = playerGo[rdmGoPlayer];
                    a = 99;
                }
            }
        }
    }


    [RPC]
    void syncHealth( float dam )
    {
        Debug.Log( "#recieveHealth#" + dam );
        btlUImanage.bossHealth = dam;
    }

    [RPC]
    void syncPos( Vector3 masterPos )
    {
        this.gameObject.transform.position = masterPos;
    }
}
