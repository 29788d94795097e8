/*
 * Pushes a rigidbody rightward each physics step toward a speed cap, in one of three modes chosen
 * in FixedUpdate by the flying and swimming flags: normal running with ground and wall raycasts,
 * flying with a swapped ghost body, or swimming. Public methods and coroutines for jumps, boosts,
 * hits, traps and death are called from elsewhere. They change shared state that the per-step
 * movement then reads: playerSpeedX, hurt, hurtCounter, hurtTime, and the active body and its
 * animator. Update sets fear sounds and animations from the horizontal gap to the object tagged
 * Enemy. FixedUpdate ends every step by updating the camera, even when move is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FakePlayerAbilities : MonoBehaviour
{
    [HideInInspector] public BoxCollider2D playerCollider;
    [HideInInspector] public Rigidbody2D rigidbody2d;
    /// <summary>
    /// Set by Kill and FallDown; once true, those two methods, Trap and BombHurt do nothing on
    /// later calls.
    /// </summary>
    [HideInInspector] public bool dead;
    /// <summary>
    /// Slope under the runner in degrees, where 0 is flat; Move doubles its push at 20 or more.
    /// </summary>
    [HideInInspector] public float groundAngle;

    /// <summary>
    /// Written by WallCheck; GroundCheck lengthens its rays when this lies between 20 and 70.
    /// </summary>
    private float wallAngle;

    [Space(15)] public float jumpHeight;

    /// <summary>
    /// When false, FixedUpdate skips all movement but still updates the camera.
    /// </summary>
    public bool move = true;

    /// <summary>
    /// True while a slowdown is in effect. Hurt, BombHurt, SlowDown, Trap and ProjectileHit set it;
    /// SlowDownWhenHurt and RecoveryWithAcceleration clear it.
    /// </summary>
    private bool hurt;
    /// <summary>
    /// Hits counted since the last recovery; Hurt, BombHurt and ProjectileHit call Kill(true) when
    /// it reaches 3.
    /// </summary>
    private int hurtCounter;

    /// <summary>
    /// Speed cap while hurt; Hurt doubles it when flying.
    /// </summary>
    [Space(15)] public float hurtSpeed;

    [HideInInspector] public bool jumped;
    /// <summary>
    /// Jump and ExternalJump set this and DoubleJump clears it, so one extra jump is allowed per
    /// jump.
    /// </summary>
    [HideInInspector] public bool doubleJump;
    [HideInInspector] public bool wall;
    [HideInInspector] public bool climbing;

    private WallCheckTrigger wallCheckTrigger;

    [Space(15)] public bool grounded;
    public LayerMask groundLayer;
    private Transform groundCheck;
    private float distanceToGround;

    private ScoreCollector scoreCollector;

    private GameObject body;
    [HideInInspector] public Animator anim;
    [HideInInspector] public PlayerSounds playerSound;
    private PlayerSkinSounds emotionSounds;

    private GameObject enemy;
    private float distanceToEnemy;

    private CameraFollow cameraScript;

    private BoostersController boostersControllerScript;

    [Space(15)] public float normalGravity = 8f;

    /// <summary>
    /// Current cap that Move, Fly and Swim push toward; recovery from a hit restores
    /// playerSpeedMax, not playerSpeedDefault.
    /// </summary>
    public float playerSpeedX = 11f;
    public float playerSpeedDefault = 11f;
    public float playerSpeedMax = 35f;
    public float playerForceX = 100f;

    public float hurtTimeDefault = 1f;
    /// <summary>
    /// Base duration of SlowDownWhenHurt, multiplied by that coroutine's argument; repeated hits
    /// lengthen it and recovery resets it to hurtTimeDefault.
    /// </summary>
    private float hurtTime = 1f;
    public float hurtPushX = -2f;
    public float hurtPushY = 5f;

    [Space(15f)] public float fartJumpVelocity = 10f;
    public float fartJumpTime = 1f;

    [Space(15f)] public float fartDashX = 20f;
    public float fartDashY = 15f;
    public float fartDashTime = 0.5f;

    [Space(15f)] public float wallJumpyX = -15f;
    public float wallJumpY = 25f;

    /// <summary>
    /// GroundCheck sets this after casting its rays, so a new length only applies on the next
    /// physics step.
    /// </summary>
    private float groundRayLength = 1f;
    public float flyGravity = 5f;

    public float maxFlyVelocityYAsc = 10f;
    public float maxFlyVelocityYDesc = -15f;

    /// <summary>
    /// ChangeAngle multiplies this by Time.time to get its Slerp factor.
    /// </summary>
    private float smoothAngleTime = .01f;
    /// <summary>
    /// SmoothDamp velocity state carried across frames by Roll.
    /// </summary>
    private float smoothAngleRollVelocity;
    private float smoothVelocityTime = .1f;
    private float smoothAngleRollTime = .5f;


    public bool flying;
    private float flyAngle;
    private bool rolling;

    /// <summary>
    /// SmoothDamp velocity state carried across frames by SlowDownAfterFartDash.
    /// </summary>
    private float smoothVelocity;

    private Quaternion fromRotation;
    private Quaternion toRotation;


    public float swimGravity = 5f;

    public float maxSwimVelocityYAsc = 10f;
    public float maxSwimVelocityYDesc = -10f;

    /// <summary>
    /// SwimJump keeps lifting only while this and swimming are both true.
    /// </summary>
    public bool fakeSwim;

    public bool swimming;

    #region standard functions
	/// <summary>
	/// OnEnable runs before Start, so the collider, wall trigger and score collector are ready when
	/// other objects first call in.
	/// </summary>
	void OnEnable()
    {
        playerCollider = gameObject.GetComponent<BoxCollider2D>();

        wallCheckTrigger = transform.GetComponentInChildren<WallCheckTrigger>();

        scoreCollector = GameObject.FindGameObjectWithTag("ScoreCollector").GetComponent<ScoreCollector>();
    }

    /// <summary>
    /// Order matters here: the rigidbody, body and animator must be fetched before Underwater or
    /// Ghost use them.
    /// </summary>
    void Start()
    {
        //Init
        rigidbody2d = GetComponent<Rigidbody2D>();

        body = transform.Find("Skin").gameObject;
        anim = body.GetComponent<Animator>();

        // The run always starts at the default speed, whatever value the inspector held.
        playerSpeedX = playerSpeedDefault;

        playerSound = GetComponentInChildren<PlayerSounds>();

        emotionSounds = GetComponentInChildren<PlayerSkinSounds>();

        enemy = GameObject.FindGameObjectWithTag("Enemy");

        boostersControllerScript = GameObject.Find("BoosterController").GetComponent<BoostersController>();

        cameraScript = CameraFollow.Instance;

        rigidbody2d.gravityScale = normalGravity;

        if (swimming)
        {
            // Cleared first, so Underwater's guard lets the swim setup run.
            swimming = false;
            Underwater(true);

            anim.SetBool("running", false);
            anim.SetBool("jump", false);
            anim.SetBool("swimming", true);
        }

        if (flying)
        {
            // Ghost swaps in the ghost body, and SpeedUp sets both the current cap and the maximum
            // to 16.5, so hurt recovery also returns to 16.5.
            Ghost();
            SpeedUp(16.5f);
        }
    }


    void Update()
    {
        // Positive when the runner is ahead. For example, runner x 10 and enemy x 7 give 3: the
        // scared animation turns on but no sound plays. Below 1, the sound is requested every
        // frame.
        distanceToEnemy = transform.position.x - enemy.transform.position.x;

        if (distanceToEnemy < 1)
            emotionSounds.PlaySound("scared");

        if (distanceToEnemy < 4)
        {
            anim.SetBool("scared", true);
        }
        else
        {
            anim.SetBool("scared", false);
        }
    }

    private void FixedUpdate()
    {

        // Flying is checked before swimming, so if both flags are set the runner flies. Swimming
        // skips both the ground check and the animation controller.
        if (move)
        {
            //NORMAL PLAYER
            if (!flying && !swimming)
            {
                grounded = GroundCheck();

                WallCheck();

                AnimationController();

                Move();
            }
            //FLYING PLAYER
            else if (flying)
            {
                WallCheck();

                AnimationControllerFlying();

                Fly();
            }
            //SWIMMING PLAYER
            else if (swimming)
            {
                WallCheck();

                Swim();
            }
        }

        cameraScript.CameraUpdate();
    }
    #endregion

    #region private functions
    //CHECKING IF GROUNDED
    private bool GroundCheck()
    {
        // Two downward rays start at the runner's centre height, 0.4 units either side, so the
        // runner still counts as grounded with one foot over an edge.
        RaycastHit2D hits = Physics2D.Raycast(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);
        RaycastHit2D hits2 = Physics2D.Raycast(new Vector2(transform.position.x + 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);

        Debug.DrawRay(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, Color.blue);
        Debug.DrawRay(new Vector2(transform.position.x + 0.4f, transform.position.y), -Vector2.up, Color.blue);

        // The worked cases are a wallAngle of 50 giving 4, 30 giving 2, and 80 or 0 giving 1.
        // Steeper slopes detected ahead need a longer reach to keep contact.
        if (wallAngle > 20 && wallAngle < 70)
        {
            if (wallAngle > 45)
            {
                groundRayLength = 4f;
            }
            else
            {
                groundRayLength = 2f;
            }
        }
        else
        {
            groundRayLength = 1f;
        }

        if (hits || hits2)
        {
            // The angle and distance come from the left ray, or from the right one when only it
            // hits.
            if (!hits)
                hits = hits2;

            // Atan2(normal.x, normal.y) is the normal's tilt from straight up. A flat normal (0,1)
            // gives 0, and a 45° slope with normal (0.707,0.707) gives 45.
            groundAngle = Mathf.Abs(Mathf.Atan2(hits.normal.x, hits.normal.y) * Mathf.Rad2Deg);
            // Set to 9999 when nothing is hit; AnimationController compares it with 0.4.
            distanceToGround = hits.distance - 0.5f;

            // Landing while falling resets jumped. A fall faster than 35 units per second starts a
            // roll about 70% of the time.
            if (rigidbody2d.velocity.y < 0)
            {
                jumped = false;

                if (rigidbody2d.velocity.y < -35)
                {
                    if (UnityEngine.Random.Range(0f, 1f) > 0.3f)
                    {
                        if (!rolling)
                            StartCoroutine(Roll());
                    }
                }
            }

            // Alignment to the ground is skipped while rolling so it does not fight the roll's
            // rotation.
            if (!rolling)
                ChangeAngle(hits.normal);

            return true;
        }
        else
        {
            if (!rolling)
            {
                groundAngle = 0;

                ChangeAngle(new Vector2(0, 1));

                distanceToGround = 9999;
            }

            return false;
        }
    }

    private void ChangeAngle(Vector2 target)
    {
        fromRotation = body.transform.rotation;
        toRotation = Quaternion.FromToRotation(body.transform.up, target) * body.transform.rotation;

        // The Slerp factor grows with total game time and is clamped to 1. At Time.time 20 the
        // body turns 20% of the way each step; after 100 seconds it snaps straight to the target.
        body.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, Time.time * smoothAngleTime);
    }

    /// <summary>
    /// Damps the body's z angle toward -360 each frame. The read-back angle is kept in 0–360, so it
    /// climbs once the rotation wraps past zero; that rise ends the roll and resets the angle. The
    /// first frame is exempt from the check.
    /// </summary>
    private IEnumerator Roll()
    {
        rolling = true;

        bool first = true;

        while (true)
        {
            float previousAngle = body.transform.localEulerAngles.z;

            float newAngle = Mathf.SmoothDamp(body.transform.eulerAngles.z, -360, ref smoothAngleRollVelocity, smoothAngleRollTime);

            body.transform.localEulerAngles = new Vector3(0, 0, newAngle);

            if (previousAngle < body.transform.localEulerAngles.z && !first)
            {
                body.transform.localEulerAngles = new Vector3(0, 0, 0);

                rolling = false;

                yield break;
            }

            first = false;

            yield return null;
        }
    }

    //CHECK IF IM CLIMBING A WALL
    private void WallCheck()
    {
        // Raycasting only happens while the child trigger reports contact. Of the two rightward
        // rays, 0.5 above and 0.5 below centre, the upper one takes priority.
        if (wallCheckTrigger.wall) {

            RaycastHit2D hits = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, 1f, groundLayer);
            RaycastHit2D hits2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.5f), Vector2.right, 1f, groundLayer);

            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, Color.blue);
            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y - 0.5f), Vector2.right, Color.blue);

            if (hits)
            {
                wallAngle = Mathf.Abs(Mathf.Atan2(hits.normal.x, hits.normal.y) * Mathf.Rad2Deg);
            }
            else if (hits2)
            {
                wallAngle = Mathf.Abs(Mathf.Atan2(hits2.normal.x, hits2.normal.y) * Mathf.Rad2Deg);
            }
            else
            {
                wallAngle = 0;
            }

            // A vertical wall's normal (-1,0) gives abs(-90) = 90, so it counts as a wall. A 45°
            // ramp gives 45 and does not count, though GroundCheck then lengthens its rays.
            if (wallAngle > 60 && wallAngle < 100)
            {
                wall = true;
            }
            else
            {
                wall = false;
            }
        }
        else
        {
            wall = false;
        }
    }

    /// <summary>
    /// The multiplier starts at 0.4 and rises 0.1 per frame until it passes 1, then holds. With
    /// maxSwimVelocityYAsc 10 the lift goes 4, 5, 6… and settles near 10 until fakeSwim or swimming
    /// is cleared.
    /// </summary>
    public IEnumerator SwimJump()
    {
        anim.SetBool("swimJump", true);

        float swimmingMultiplier = 0.4f;

        float swimVelocityYAsc = 0;

        while (fakeSwim && swimming)
        {
            if (swimmingMultiplier <= 1)
            {
                swimVelocityYAsc = maxSwimVelocityYAsc * swimmingMultiplier;

                swimmingMultiplier += .1f;
            }
            else
            {
                swimVelocityYAsc = maxSwimVelocityYAsc * swimmingMultiplier;
            }

            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, swimVelocityYAsc);

            anim.SetBool("swimJump", true);

            yield return null;
        }

        anim.SetBool("swimJump", false);

        yield return null;
    }

    //NORMAL JUMP
    public void Jump()
    {
        grounded = false;
        jumped = true;
        doubleJump = true;

        // Only the vertical velocity is replaced, so forward speed carries through the jump.
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);

        anim.SetBool("jump", true);

        playerSound.JumpSound();
    }

    //DOUBLE JUMP
    public void DoubleJump()
    {
        doubleJump = false;
        jumped = true;
        grounded = false;

        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);

        anim.SetTrigger("doubleJump");

        playerSound.JumpSound();
    }

    //CLIMBING
    public IEnumerator Climb()
    {
        bool firstClimb = true;

        while (Input.GetKey(KeyCode.Space))
        {
            if (wall)
            {
                climbing = true;

                playerSound.JumpSound();

                if (!firstClimb)
                {
                    rigidbody2d.velocity = new Vector2(UnityEngine.Random.Range(wallJumpyX - 2, wallJumpyX + 2), UnityEngine.Random.Range(wallJumpY - 2, wallJumpY + 2));
                }
                else
                {
                    rigidbody2d.velocity = new Vector2(wallJumpyX + 3, wallJumpY - 5);

                    firstClimb = false;
                }

                yield return null;
            }

            yield return null;
        }

        climbing = false;
    }


    //PLAYER NORMAL MOVE
    private void Move()
    {
        // Force is only added below the speed cap. Above 5 units per second, or when hurt,
        // climbing or on a wall, the base force is used, doubled on slopes of 20° or more.
        // Otherwise a slow start gets triple force, for example 300 with the defaults.
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (rigidbody2d.velocity.x > 5 || hurt || climbing || wall)
            {
                if (groundAngle < 20)
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX, 0), ForceMode2D.Force);
                }
                else
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX * 2, 0), ForceMode2D.Force);
                }
            }
            else if (!hurt)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX * 3, 0), ForceMode2D.Force);
            }

        }

        // Brakes a slide down a wall. Below -3 units per second it adds 100 upward with the
        // defaults, and below -15 it adds another 200, so at -20 the push is 300.
        if (wall)
        {
            if (rigidbody2d.velocity.y < -3)
            {
                rigidbody2d.AddForce(new Vector2(0, playerForceX), ForceMode2D.Force);

                if (wall)
                {
                    if (rigidbody2d.velocity.y < -15)
                    {
                        rigidbody2d.AddForce(new Vector2(0, playerForceX * 2), ForceMode2D.Force);
                    }
                }
            }
        }
    }

    //SUPER JUMP
    public void FartJump()
    {
        anim.SetTrigger("powerJump");

        // Only vertical speed changes; the x velocity is kept.
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, fartJumpVelocity);

        emotionSounds.PlaySound("fart");

        emotionSounds.PlaySound("boosterFire");

        emotionSounds.PlaySound("dash");

        anim.SetTrigger("bonus");
    }

    //ACCELERATE JUMP
    public void FartDash()
    {
        anim.SetTrigger("powerDash");

        // Both components are replaced, so the dash ignores the current speed; the coroutine below
        // eases x back afterwards.
        rigidbody2d.velocity = new Vector2(fartDashX, fartDashY);

        emotionSounds.PlaySound("fart");

        emotionSounds.PlaySound("boosterFire");

        emotionSounds.PlaySound("dash");

        anim.SetTrigger("bonus");

        // Started by name, so it can also be stopped by name.
        StartCoroutine("SlowDownAfterFartDash");
    }

    private IEnumerator SlowDownAfterFartDash()
    {
        yield return new WaitForSeconds(fartDashTime);

        while (rigidbody2d.velocity.x > playerSpeedX)
        {
            // The target is one below the cap so the damped speed actually drops under
            // playerSpeedX and the loop ends, instead of only approaching it.
            float newSpeed = Mathf.SmoothDamp(rigidbody2d.velocity.x, playerSpeedX - 1, ref smoothVelocity, smoothVelocityTime);

            rigidbody2d.velocity = new Vector2(newSpeed, rigidbody2d.velocity.y);

            yield return null;
        }
    }

    /// <summary>
    /// On a repeat hit, hurtTime rises by 1 only while it is at most 1: the default 1 becomes 2 and
    /// then stops growing. The kill check runs after the push. Each call starts another
    /// SlowDownWhenHurt, and whichever finishes first resets speed, hurtTime and the counter.
    /// </summary>
    public IEnumerator Hurt()
    {
        playerSound.PlayHitSound();

        if (flying)
        {
            playerSpeedX = hurtSpeed * 2;
        }
        else
        {
            playerSpeedX = hurtSpeed;
        }

        hurtCounter++;

        if (hurt)
        {
            if (hurtTime <= 1)
                hurtTime++;
        }

        hurt = true;

        // GroundCheck here also updates groundAngle and the body's rotation.
        if (GroundCheck())
        {
            // The push is held for about 0.1 s, counted in frame time while yielding per frame.
            // On the ground the runner is pushed back; in the air it is pushed forward and higher.
            for (float i = 0f; i < .1f; i += Time.deltaTime)
            {
                rigidbody2d.velocity = new Vector2(hurtPushX, hurtPushY);

                yield return null;
            }
        }
        else
        {
            for (float i = 0f; i < .1f; i += Time.deltaTime)
            {
                // With the defaults the push is (0.5, 10).
                rigidbody2d.velocity = new Vector2(hurtPushX / -4, hurtPushY * 2);

                yield return null;
            }
        }

        if (hurtCounter >= 3)
            Kill(true);

        StartCoroutine(SlowDownWhenHurt(2f));
    }

    /// <summary>
    /// Unlike Hurt, the kill check runs before the push, and the push comes from the arguments. A
    /// hit taken while already hurt starts no new slowdown. Instead it adds 0.8 ×
    /// hurtTimeMultiplier to hurtTime, which lengthens the slowdown already running.
    /// </summary>
    public IEnumerator BombHurt(float pushForceX, float pushForceY, float hurtTimeMultiplier)
    {
        if (!dead)
        {
            float pushX = hurtPushX;

            float pushY = hurtPushY;


            playerSpeedX = hurtSpeed;

            playerSound.PlayHitSound();

            hurtCounter++;

            if (hurtCounter >= 3)
                Kill(true);

            for (float i = 0f; i < .1f; i += Time.deltaTime)
            {
                rigidbody2d.velocity = new Vector2(pushForceX, pushForceY);

                yield return null;
            }


            if (!hurt)
            {
                hurt = true;

                StartCoroutine(SlowDownWhenHurt(hurtTimeMultiplier));
            }
            else
            {
                hurtTime += 0.8f * hurtTimeMultiplier;
            }
        }
    }

    private IEnumerator SlowDownWhenHurt(float hurtMultiplier)
    {
        // The bound is recomputed every frame, so hurtTime added by later hits extends a running
        // slowdown. With hurtTime 1 and multiplier 2 it lasts about 2 seconds.
        for (float i = 0f; i <= hurtTime * hurtMultiplier; i += Time.deltaTime)
        {
            anim.SetBool("hurt", true);
            anim.SetBool("sad", true);

            yield return null;
        }


        // Undoes the Static body type and hidden body set by Trap, but not a death's freeze.
        if (!dead)
            rigidbody2d.bodyType = RigidbodyType2D.Dynamic;

        // Re-shows the body that Trap hid.
        body.SetActive(true);

        hurtTime = hurtTimeDefault;

        hurt = false;

        anim.SetBool("hurt", false);
        anim.SetBool("sad", false);


        // Recovery returns to playerSpeedMax, so a speed raised by SpeedUp survives hits.
        playerSpeedX = playerSpeedMax;

        hurtCounter = 0;
    }

    public void ExternalJump(float howFar, float howHigh)
    {
        grounded = false;
        jumped = true;
        doubleJump = true;

        // A howFar of 0 keeps the current horizontal speed. Unlike Jump, no sound is played.
        if (howFar == 0)
            howFar = rigidbody2d.velocity.x;

        rigidbody2d.velocity = new Vector2(howFar, howHigh);

        anim.SetBool("jump", true);


    }

    public void SpeedUp(float newSpeed)
    {
        // Both values are raised so the new speed is also what hurt recovery returns to.
        playerSpeedX = newSpeed;

        playerSpeedMax = newSpeed;

        anim.SetBool("speedUp", true);

    }

    /// <summary>
    /// No slowdown coroutine is started, so hurt stays set and the cap stays at hurtSpeed until
    /// SlowDownWhenHurt or RecoveryWithAcceleration clears them.
    /// </summary>
    public void SlowDown()
    {
        playerSpeedX = hurtSpeed;

        playerSound.PlayHitSound();

        hurt = true;

    }

    /// <summary>
    /// Replaces the active body and animator with the Ghost child's, and turns off RoughCollider.
    /// Later animation and ChangeAngle calls act on the ghost.
    /// </summary>
    public void Ghost()
    {
        rigidbody2d.gravityScale = flyGravity;

        body.SetActive(false);

        body = transform.Find("Ghost").gameObject;

        body.SetActive(true);

        body.transform.Find("Ghost").gameObject.SetActive(true);

        transform.Find("RoughCollider").gameObject.SetActive(false);

        anim = transform.Find("Ghost/Ghost").gameObject.GetComponent<Animator>();

        flying = true;

        grounded = false;
        jumped = true;
    }

    private void Fly()
    {
        // Below the cap the runner is pushed forward. Against a wall it instead gets a vertical
        // force equal to its own vertical velocity, which strengthens whatever vertical motion it
        // already has.
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (!wall)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX, 0), ForceMode2D.Force);
            }
            else
            {
                rigidbody2d.AddForce(new Vector2(0, rigidbody2d.velocity.y), ForceMode2D.Force);
            }
        }


        // Caps downward speed in flight at maxFlyVelocityYDesc.
        if (rigidbody2d.velocity.y < maxFlyVelocityYDesc)
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, maxFlyVelocityYDesc);
        }
    }

    public IEnumerator GhostJump()
    {
        // Ramps up from 0 to maxFlyVelocityYAsc while Space is held; the animator flag is cleared
        // on release.
        float flyMultiplier = 0;

        float flyVelocityYAsc = 0.1f;

        while (Input.GetKey(KeyCode.Space))
        {
            if (flyMultiplier <= 1)
            {
                flyVelocityYAsc = maxFlyVelocityYAsc * flyMultiplier;

                flyMultiplier += .1f;
            }
            else
            {
                flyVelocityYAsc = maxFlyVelocityYAsc * flyMultiplier;
            }

            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, flyVelocityYAsc);

            anim.SetBool("swimJump", true);

            yield return null;
        }

        anim.SetBool("swimJump", false);

        yield return null;
    }

    /// <summary>
    /// Reverses Ghost: restores the Skin body and animator, normal gravity and RoughCollider. It
    /// leaves jumped as Ghost set it.
    /// </summary>
    public void NotGhost()
    {
        rigidbody2d.gravityScale = normalGravity;

        body.SetActive(false);

        body = transform.Find("Skin").gameObject;

        body.SetActive(true);

        body.transform.Find("Body").gameObject.SetActive(true);

        transform.Find("RoughCollider").gameObject.SetActive(true);

        anim = transform.Find("Skin").gameObject.GetComponent<Animator>();

        flying = false;
    }

    public IEnumerator RecoveryWithAcceleration()
    {
        anim.SetBool("hurt", false);
        anim.SetBool("sad", false);

        // Adds 0.5 per frame until the speed passes the maximum, then clamps it. From 5 to 35 this
        // takes 61 frames. A speed already above the maximum is cut straight down to it.
        while (playerSpeedX <= playerSpeedMax)
        {
            playerSpeedX += 0.5f;

            yield return null;
        }

        playerSpeedX = playerSpeedMax;


        hurtTime = hurtTimeDefault;

        hurt = false;

        hurtCounter = 0;
    }

    public void Underwater(bool swim)
    {
        // The swimming guards make repeated calls with the same argument do nothing.
        if (swim && !swimming)
        {
            body.transform.localEulerAngles = new Vector3(0, 0, 0);

            swimming = true;

            grounded = false;

            rigidbody2d.gravityScale = swimGravity;

            transform.Find("RoughCollider").gameObject.SetActive(false);

            anim.SetBool("running", false);
            anim.SetBool("jump", false);
            anim.SetBool("swimming", true);

            StartCoroutine(WaitAfterUnderwater());
        }
        else if (!swim && swimming)
        {
            body.transform.localEulerAngles = new Vector3(0, 0, 0);

            swimming = false;

            // Jump() below sets grounded back to false and launches the runner out of the water.
            grounded = true;

            rigidbody2d.gravityScale = normalGravity;

            transform.Find("RoughCollider").gameObject.SetActive(true);

            transform.Find("BubblesParticleSystem").gameObject.SetActive(false);

            Jump();

            anim.SetBool("running", true);
            anim.SetBool("swimming", false);
        }
    }

    private void Swim()
    {
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (!wall)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX, 0), ForceMode2D.Force);
            }
            else
            {
                rigidbody2d.AddForce(new Vector2(0, rigidbody2d.velocity.y), ForceMode2D.Force);
            }
        }

        if (rigidbody2d.velocity.y < maxSwimVelocityYDesc)
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, maxSwimVelocityYDesc);
        }
    }

    private IEnumerator WaitAfterUnderwater()
    {
        yield return new WaitForSeconds(0.25f);

        // Runs 0.25 s after entering the water, turning running off again and showing the bubbles.
        anim.SetBool("running", false);

        transform.Find("BubblesParticleSystem").gameObject.SetActive(true);
    }

    public void CollectBonus(string whatIsIt, GameObject bonus)
    {
        anim.SetTrigger("bonus");
        emotionSounds.PlaySound("happy");

        // A "Coin" plays the coin's own pickup sound, and "Match" adds nothing. Scoring for every
        // bonus goes through the score collector's coroutine, which runs on this component.
        switch (whatIsIt)
        {
            case "Coin":
                bonus.GetComponentInChildren<CoinSound>().PlayPickupSound();
                break;
            case "Match":

                break;
        }

        StartCoroutine(scoreCollector.CollectBonus(bonus));
    }

    public void Kill(bool moveAfterDeath)
    {
        if (!dead)
        {
            playerSound.PlayDeathSound();

            dead = true;

            anim.SetTrigger("dead");

            // Removing the physics material and constraints lets the body tumble freely.
            gameObject.GetComponent<BoxCollider2D>().sharedMaterial = null;

            rigidbody2d.constraints = RigidbodyConstraints2D.None;


            // Passing false freezes the body in place. Disabling the component also stops Update
            // and FixedUpdate, including the camera update.
            if (!moveAfterDeath)
                rigidbody2d.bodyType = RigidbodyType2D.Static;

            enabled = false;
        }
    }

    public void FallDown()
    {
        if (!dead)
        {
            playerSound.PlayDeathSound();

            dead = true;

            gameObject.GetComponent<BoxCollider2D>().sharedMaterial = null;

            rigidbody2d.constraints = RigidbodyConstraints2D.None;

            // If the runner is more than 7 units ahead, the enemy is moved to 10 units behind it
            // when the main camera's field of view exceeds 90, otherwise 7. Both branches stop the
            // booster's SlowCoroutine and unstun the enemy.
            if (transform.position.x - enemy.transform.position.x > 7)
            {
                boostersControllerScript.StopCoroutine("SlowCoroutine");
                enemy.GetComponent<Enemy>().stunned = false;
                enemy.transform.position = new Vector3(transform.position.x - ((GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().fieldOfView > 90) ? 10 : 7), enemy.transform.position.y, enemy.transform.position.z);
            }
            else
            {
                boostersControllerScript.StopCoroutine("SlowCoroutine");
                enemy.GetComponent<Enemy>().stunned = false;
            }

            boostersControllerScript.matchesActive = true;

            rigidbody2d.bodyType = RigidbodyType2D.Static;

            enabled = false;
        }
    }

    /// <summary>
    /// Hides the body, stops forward speed and freezes the rigidbody. SlowDownWhenHurt(2) later
    /// makes it dynamic again, shows the body and restores speed to playerSpeedMax.
    /// </summary>
    public void Trap()
    {
        if (!dead)
        {
            playerSound.PlayHitSound();

            body.SetActive(false);

            playerSpeedX = 0;

            rigidbody2d.bodyType = RigidbodyType2D.Static;

            hurt = true;

            StartCoroutine(SlowDownWhenHurt(2f));
        }
    }

    /// <summary>
    /// Works like Hurt but without a push: the kill check comes before the slowdown, and the
    /// slowdown multiplier is 1, about 1 second at the default hurtTime.
    /// </summary>
    public void ProjectileHit()
    {
        playerSound.PlayHitSound();

        playerSpeedX = hurtSpeed;

        hurtCounter++;

        if (hurt)
        {
            if (hurtTime <= 1)
                hurtTime++;
        }

        hurt = true;

        if (hurtCounter >= 3)
            Kill(true);

        StartCoroutine(SlowDownWhenHurt(1f));
    }

    #endregion

    #region animation functions
    //MOVING ANIMATIONS
    private void AnimationController()
    {
        if (grounded)
        {
            // Touching a wall while within 0.4 of the ground shows climbing instead of running.
            if (wall && distanceToGround < 0.4f)
            {
                anim.SetBool("running", false);
                anim.SetBool("climbing", true);
                anim.SetBool("jump", false);
            }
            else
            {
                anim.SetBool("running", true);
                anim.SetBool("jump", false);
                anim.SetBool("climbing", false);
            }
        }
        else if (wall)
        {
            anim.SetBool("running", false);
            anim.SetBool("climbing", true);
            anim.SetBool("jump", false);
        }
        else
        {
            anim.SetBool("running", false);
            anim.SetBool("jump", true);
            anim.SetBool("climbing", false);
        }
    }

    private void AnimationControllerSwimming()
    {
        Vector2 v = rigidbody2d.velocity;

        // Tilts the body toward its direction of travel, clamped to ±40°. A velocity of (10,10)
        // gives 45, which becomes 40.
        flyAngle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;

        if (flyAngle > 40)
        {
            flyAngle = 40;
        }
        else if (flyAngle < -40)
        {
            flyAngle = -40;
        }

        body.transform.rotation = Quaternion.AngleAxis(flyAngle, Vector3.forward);
    }

    private void AnimationControllerFlying()
    {
        Vector2 v = rigidbody2d.velocity;

        // Tilts the ghost toward its direction of travel, clamped to ±40°. A velocity of (10,-20)
        // gives about -63, which becomes -40.
        flyAngle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;

        if (flyAngle > 40)
        {
            flyAngle = 40;
        }
        else if (flyAngle < -40)
        {
            flyAngle = -40;
        }

        body.transform.rotation = Quaternion.AngleAxis(flyAngle, Vector3.forward);
    }
    #endregion
}
