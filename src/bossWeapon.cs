/*
 * Fires one boss weapon on a timer. On each physics step after the race starts, reloadTimer grows
 * until it reaches wRate. When this weapon's left, right or assist role matches the bossCPU usage
 * flag, it aims at a predicted point from distLoger and spawns a bullet with fireBullet. It reads
 * lock targets, rank and targetRange from mainSc and takes energy from it.
 */
using UnityEngine;

public class bossWeapon : MonoBehaviour
{
    public bossCPU mainSc;
    public Rigidbody myRigid;

    public bool assistWep;
    public bool leftWep, rightWep;
    public float wPow, wRate, wUsage, wSpd;
    public string wBulletName;
    public int wNofA, wType;
    private float reloadTimer;
    private float mixBltSpd;
    public Transform mousePos;
    private Vector3[] posLog = new Vector3[2];

    void Awake()
    {

    }

    void Start()
    {
        reloadTimer = 0;
        if ( !assistWep )
        {
        }
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        if ( btlUImanage.raceStart )
        {
            reloadTimer += Time.deltaTime;
            // The timer resets only when a shot fires, so a weapon that is ready but not allowed
            // fires on the first step its flag turns on.
            if ( reloadTimer >= wRate )
            {
                string targetID = "123456";
                mixBltSpd = myRigid.velocity.magnitude + wSpd;
                Vector3 targetAim = distLoger();
                if ( leftWep && mainSc.usingLeft )
                {
                    reloadTimer = 0;
                    fireBullet( targetAim , int.Parse( targetID ) );
                    // Energy is taken per shot with no check of what is left.
                    mainSc.currentEnergy -= wUsage;
                }
                if ( rightWep && mainSc.usingRight )
                {
                    reloadTimer = 0;
                    fireBullet( targetAim , int.Parse( targetID ) );
                    mainSc.currentEnergy -= wUsage;
                }
                // Assist weapons use the ammo count wNofA instead of energy. Type 3 ignores
                // usingAssist but fires only when myCurrentRank is nonzero.
                if ( assistWep && mainSc.usingAssist && wNofA > 0 && wType != 3 )
                {
                    reloadTimer = 0;
                    fireBullet( targetAim , int.Parse( targetID ) );
                    wNofA--;
                }
                if ( assistWep && wNofA > 0 && wType == 3 && mainSc.myCurrentRank != 0 )
                {
                    reloadTimer = 0;
                    fireBullet( targetAim , int.Parse( targetID ) );
                    wNofA--;
                }
            }
        }
    }

    /// <summary>
    /// Left weapons track lock slot 1, right weapons slot 0, and others slot 2. The last two
    /// samples give a velocity of (difference × 21). For example, a 1-unit move is 21 units/s; with
    /// targetRange 300 and bullet speed 600 the lead time is 0.5 s, so the aim is 10.5 units ahead
    /// and then 1 unit lower. With a null target the sample repeats, and the aim falls on the last
    /// known point.
    /// </summary>
    Vector3 distLoger()
    {

        posLog[1] = posLog[0];
        if ( leftWep )
        {
            if ( mainSc.targetVector[1] != null )
            {
                posLog[0] = mainSc.targetVector[1].transform.position;
            }
        }
        else if ( rightWep )
        {
            if ( mainSc.targetVector[0] != null )
            {
                posLog[0] = mainSc.targetVector[0].transform.position;
            }
        }
        else
        {
            if ( mainSc.targetVector[2] != null )
            {
                posLog[0] = mainSc.targetVector[2].transform.position;
            }
        }

        Vector3 moveSpeed = ( posLog[0] - posLog[1] ) * 21;
        float delayRate = ( mainSc.targetRange / mixBltSpd );
        Vector3 estimateArea = moveSpeed * delayRate + posLog[0];
        estimateArea = new Vector3( estimateArea.x , estimateArea.y - 1 , estimateArea.z );

        return estimateArea;
    }


    /// <summary>
    /// Loads "bullet/" + wBulletName from Resources at the muzzle, copies the weapon's stats and
    /// the boss's name into it, and gives it an instant velocity of mixBltSpd (boss speed plus
    /// wSpd) toward the aim point.
    /// </summary>
    void fireBullet( Vector3 enemyPos , int enID )
    {
        GameObject bullet = Instantiate( Resources.Load( "bullet/" + wBulletName ) , mousePos.position , Quaternion.identity ) as GameObject;
        global::bullet bltScript = bullet.GetComponent<global::bullet>();
        bltScript.pow = wPow;
        bltScript.targetID = enID;
        bltScript.howmingLimit = 0;
        bltScript.bulletSpd = mixBltSpd;
        bltScript.bulletOwnerName = mainSc.gameObject.name;
        if ( wType == 1 )
        {
            bltScript.param01 = 99;
        }
        else if ( wType == 2 )
        {
            bltScript.sniperBullet = false;
        }
        bullet.layer = 8;
        Vector3 shotVec = ( enemyPos - mousePos.position ).normalized;
        Vector3 bulletVec = mixBltSpd * shotVec;
        bullet.GetComponent<Rigidbody>().AddForce( bulletVec , ForceMode.VelocityChange );
    }


}
