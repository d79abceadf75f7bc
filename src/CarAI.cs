using UnityEngine;

/// <summary>
/// Car AI zeki bir arabanın  Base ile Extend edildiği, Arabaya toplanabilir ve İşlerlik kazandıran scriptleri nasıl
/// Geliştirdiğimizi gösteren kod bloğudur.
/// 
/// How to Add Script to The Car, how to addFunction, how to Make Script
/// </summary>
public class CarAI : CarEngine
{
    /// <summary>
    /// CNP: current navpoint
    /// </summary>
    public int cnp = 0;
    /// <summary>
    /// PNP: previous navpoint
    /// </summary>
    private int pnp;
    private Vector3[] navPoints;
    private float stayTimer = 0;
    public float stayTime = 3;

    public override void Awake()
    {
        //Hangi NavPiontları kullanıcağımızı belirttyioruz.
        navPoints = GameController.NavPoints;
        base.Awake();
        

    }

    // Use this for initialization
    public override void Start ()
	{
	    base.Start();
	    boost = 1;
    }
	
	// Update is called once per frame
	public override void Update ()
	{
	    Vector3 localTargetDirection = transform.InverseTransformPoint(navPoints[cnp]);
	    float targetAngle = Mathf.Atan2(localTargetDirection.x, localTargetDirection.z)*Mathf.Rad2Deg;

	    // Beyond 10 degrees it steers at full lock; closer in, steering scales down, e.g. 5
	    // degrees gives 0.5.
	    if (Mathf.Abs(targetAngle) > 10)
	    {
	        steer = Mathf.Sign(targetAngle);
	    }
	    else
	    {
	        steer = targetAngle*0.1f;
	    }

        // Within 8 units of the target waypoint it advances, wrapping from the last index back to
        // 0, and remembers the old one as the reset point.
        if (Vector3.Distance(tform.position, navPoints[cnp]) < 8)
        {
            pnp = cnp;
            cnp = (cnp + 1) >= navPoints.Length ? 0 : cnp +1;
        }
        CarIsStaying();

      //AI doğru olsa bile kenar sürtünmesi ile yavaşlayıp kalabiliyor. Bu fonksiyon önlem almaktadır.
        base.Update();
	}

    /// <summary>
    /// Arabanın yolda yavaşlamasını kontrol altına alır.
    /// 
    /// </summary>
    void CarIsStaying()
    {
        // The threshold is on squared speed, so 2 means about 1.41 units per second. Moving
        // faster clears the timer, so only stayTime slow seconds in a row count.
        if (rbody.velocity.sqrMagnitude < 2)
        {
            stayTimer += Time.deltaTime;
            
        }
        else
        {
            stayTimer = 0;
        }
        if(stayTimer > stayTime)
        {
            ReturnToNP();
        }

    }
    /// <summary>
    /// Ai nın sıkıldığında geri gitmesini sağlayan fonksiyon.
    /// </summary>
    void ReturnToNP()
    {
        rbody.angularVelocity = Vector3.zero;
        rbody.velocity = Vector3.zero;
        currentEnginePower = 0;
        tform.rotation = Quaternion.identity;
        // The car is placed on the previous waypoint and then turned to face the current one, so
        // it restarts on the same leg of the loop.
        tform.position = navPoints[pnp];
        //Ai yönlendirilmesi
        tform.LookAt(navPoints[cnp]);
        stayTimer = 0;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    void OnTriggerEnter(Collider col)
    { // Tag belirleme işlemi
        Vector3 relVel = tform.InverseTransformDirection(rbody.velocity); //Absolutevariable
        // Braking only starts when entering a stop zone faster than 10 forward; entering any other
        // trigger sets boost back to 1.
        if (col.tag == "Stop" && relVel.z>10)
        {
            boost = -1;
        }
        else
        {
            boost = 1;
        }
    }

    void OnTriggerStay(Collider col)
    {
        //arabanın anLık Hız değişkeni (Something, Transform direction)
        Vector3 relVel = tform.InverseTransformDirection(rbody.velocity); //Absolutevariable
        // Once forward speed drops below 5 inside the zone, braking is released.
        if (col.tag == "Stop" && relVel.z < 5)
        {
            boost = 1;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Stop")
        {
            boost = 1;
        }
    }

}
