/*
 * Runs a networked 2D auto-running character. On the local copy, each physics step raycasts for
 * ground and walls, sets animator flags and pushes the Rigidbody2D forward; after Ghost() it
 * switches to a floating flight mode instead. Jumps, climbs, dashes, hurts and deaths arrive
 * through public methods and coroutines. These write the same velocity, speed and state fields
 * that the per-step code reads. StartPlayer must run before the per-frame methods, because only
 * LocalPlayerStart fills the body, animator and scene references they use. Remote copies only
 * cache a few components and mirror their replicated horizontal speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class PlayerAbilities_net : NetworkBehaviour {

	/// <summary>
	/// Set by Kill and Eaten. Kill checks it so its death sequence runs once, and PlayerManager_net
	/// skips dead players when ranking.
	/// </summary>
	public bool dead;

    [HideInInspector]
    public bool move = true;

    [HideInInspector]
    public BoxCollider2D playerCollider;
    [HideInInspector]
    public Rigidbody2D rigidbody2d;

    [HideInInspector]
    public float groundAngle;               //kąt pod którym się znajduje obecne podłoże (zjebana nazwa bo to ogólnie kąt płaszczyzny pod graczem)
    /// <summary>
    /// Written by WallCheck and read by the following GroundCheck to lengthen its rays beside steep
    /// walls.
    /// </summary>
    float wallAngle;                        //to co wyżej dla ściany za graczem
    bool hurt;
    int hurtCounter;                        //czy dostałem hita, ile razy dostałem hita

    [HideInInspector]
    public bool jumped;                     //czy w tej chwili przeszedłem do skoku (albo skoczyłem od ziemi albo skoczyłem ze ściany)
    [HideInInspector]
    public bool doubleJump;                 //czy moge zrobić podwójny skok
    [HideInInspector]
    public bool wall;                       //czy dotykam ściany moim bokiem
    [HideInInspector]
    public bool climbing;                   //czy wspinam się na ścianę
    WallCheckTrigger wallCheckTrigger;      //skrypt odpowiedzialny za ukryty Trigger do sprawdzania czy dotykam jakiejkolwiek ściany

    [Space(15)]
    public bool grounded;                   //czy jestem na podłożu
    /// <summary>
    /// Gravity scale set by LocalPlayerStart and NotGhost; Ghost swaps in flyGravity.
    /// </summary>
    public float normalGravity = 11;
    public LayerMask groundLayer;           //layer dla checkowania czy stąpam po podłożu
    Transform groundCheck;
    /// <summary>
    /// Equals the ray hit distance minus 0.5, or 9999 with no ground. AnimationController treats a
    /// value under 0.1 beside a wall as climbing.
    /// </summary>
    float distanceToGround;                 //odległość do podłoża (raczej własnego bo skręcona wartość)

    ScoreCollector_net scoreCollector;      //skrypt odpowiedzialny za zierbanie boków i monet ;D

    GameObject body;                        //odwołnaie do ciała gracza (jestem cwanie haha, nie szukam w każdym updejcie dziecka skina czy ghosta)


    Animator anim;                          //odwołanie do animatora (jestem cwanie haha, nie szukam w każdym updejcie dziecka ciała na którym jest animator)
    [HideInInspector]
    public PlayerSounds playerSound;        //odwołanie do skryptu z dźwiękami
    PlayerSkinSounds emotionSounds;

    GameObject enemy;                       //przerażenie sprawia że gracz skacze ze skali (kumasz, bo enemy bum ;)
    /// <summary>
    /// Positive while the player is ahead of the enemy along x.
    /// </summary>
    float distanceToEnemy;                  //difference

    BoostersController_net boostersControllerScript;


    [Space(15)]
    public float jumpHeight = 28;           //siła skoku
    public float playerSpeedX = 9;          //prędkość poruszania się
    public float playerSpeedDefault = 10.5f; //domyślna prędkość poruszania się
    public float playerSpeedMax = 10.5f;    //maksymalna osiągnięta prędkość (ta po zierbaniu boostera)
    public float playerForceX = 100;        //siła z jaką gracz posuwa się do przodu (przyśpiesza)

    [Space(15)]
    public float hurtSpeed = 3;             //prędkość podczas zahitowania
    /// <summary>
    /// Seconds the hurt slowdown lasts. A hit while still hurt raises it from 1 to 2, and
    /// SlowDownWhenHurt puts it back to hurtTimeDefault.
    /// </summary>
    float hurtTime = 1;                     //czas zwalniania po hicie
    public float hurtTimeDefault = 1;       //domyślnt czas zwalniania po hicie
    public float hurtPushX = -25;           //siła odepchnięcia przy hicie x
    public float hurtPushY = 10;            //siła odepchnięcia przy hicie y

    [Space(15)]
    public float fartJumpVelocity = 50;     //siła fartojebnego skoka
    public float fartJumpTime = 0.1f;       //graczu czas trwania fartojebnego skoku
    [Space(15)]
    public float fartDashX = 40;            //siła fartojebnego dasha
    public float fartDashY = 25;            //siła fartojebnego dasha
    public float fartDashTime = 0.3f;       //czas trwania fartojebnego dasha
    [Space(15)]
    public float wallJumpyX = -15;          //siła odepchnięcia za skoku ze ściany
    public float wallJumpY = 28;

    /// <summary>
    /// Reset on every GroundCheck from wallAngle: 1 normally, 2 for walls between 20° and 45°, 4
    /// for walls between 45° and 70°.
    /// </summary>
    float groundRayLength = 1;              //długość raycasta przyczepiona do kąta pod graczem

    //swimming

    [HideInInspector]
    public bool flying;
    /// <summary>
    /// Heading of the velocity in degrees, clamped to ±40 before it tilts the ghost body.
    /// </summary>
    float flyAngle;

    public float flyGravity = 5;            //grawitacja podczas pływania
    /// <summary>
    /// Ceiling for GhostJump's upward ramp; Fly clamps falling speed at maxFlyVelocityYDesc.
    /// </summary>
    public float maxFlyVelocityYAsc = 17;
    public float maxFlyVelocityYDesc = -15;

    //rolling

    bool rolling;                           //czy kulka

    //smooth

    bool changeAngle = true;
    /// <summary>
    /// SmoothDamp's running velocity for the post-dash slowdown; it must survive between frames, so
    /// it is a field.
    /// </summary>
    float smoothVelocity;
    float smoothAngleTime = 0.01f;
    float smoothVelocityTime = 0.1f;
    /// <summary>
    /// Same kind of running velocity for Roll's spin.
    /// </summary>
    float smoothAngleRollVelocity;
    float smoothAngleRollTime = 0.5f;

    Quaternion fromRotation;
    Quaternion toRotation;


    /// <summary>
    /// Runs on every copy, local or remote. Caches the collider and the child wall trigger and
    /// hands this GameObject to the skin loader.
    /// </summary>
    private void OnEnable()
    {
        playerCollider = gameObject.GetComponent<BoxCollider2D>();
        wallCheckTrigger = transform.GetComponentInChildren<WallCheckTrigger>();

        LoadSkin.Instance.AttachSkinToPlayer(gameObject);
    }

    public void StartPlayer() {

        // Picks the setup by network authority. FixedUpdate and the local branch of Update depend
        // on fields that only LocalPlayerStart fills.
        if (isLocalPlayer)
        {
            print("local");
            LocalPlayerStart();
        }
        else
        {
            print("remote");
            RemotePlayerStart();
        }
    }

    public void LocalPlayerStart() {
        rigidbody2d = GetComponent<Rigidbody2D>();

        // Scene lookups by child name, tag and object name must succeed, or the chained
        // GetComponent call fails with a null reference.
        body = transform.Find("Skin").gameObject;
        anim = body.GetComponent<Animator>();

        // playerSpeedX is the live target speed that Move chases and that hurts and boosts
        // overwrite.
        playerSpeedX = playerSpeedDefault;
        playerSound = GetComponentInChildren<PlayerSounds>();

        emotionSounds = GameObject.FindGameObjectWithTag("PlayerSkin").GetComponent<PlayerSkinSounds>();
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        scoreCollector = GameObject.FindGameObjectWithTag("ScoreCollector").GetComponent<ScoreCollector_net>();
        boostersControllerScript = GameObject.Find("BoosterController").GetComponent<BoostersController_net>();

        // Snaps the camera onto the player before CameraUpdate starts following.
        CameraFollow_net.Instance.transform.position = transform.position;

        rigidbody2d.gravityScale = normalGravity;

    }

    public void RemotePlayerStart() {
        // Remote copies get only what the remote Update branch and the sound calls need; body,
        // anim and enemy stay unset.
        rigidbody2d = GetComponent<Rigidbody2D>();
        playerSound = GetComponentInChildren<PlayerSounds>();
        emotionSounds = GameObject.FindGameObjectWithTag("PlayerSkin").GetComponent<PlayerSkinSounds>();
    }

    void Update()
    {
        if (isLocalPlayer)
        {
            // For example, the player at x 12 and the enemy at 9 give 3, which turns on the scared
            // animation but not the sound, which needs less than 1.
            distanceToEnemy = transform.position.x - enemy.transform.position.x;
            if (distanceToEnemy < 1)
            {
                emotionSounds.PlaySound("scared");
            }

            if (distanceToEnemy < 4)
            {
                anim.SetBool("scared", true);
            }
            else
            {
                anim.SetBool("scared", false);
                // Clears the skin sound flag once the player is 4 or more units clear of the
                // enemy.
                emotionSounds.playScaredSound = false;
            }
        } else
        {
            // On remote copies, playerSpeedX just mirrors the replicated horizontal velocity.
            playerSpeedX = rigidbody2d.velocity.x;
        }
    }

    void FixedUpdate() {

        if (isLocalPlayer)
        {

            // GroundCheck runs before WallCheck, so the ground ray length uses the wall angle from
            // the previous step.
            if (!flying)
            {
                grounded = GroundCheck();
                WallCheck();
                AnimationController();
                Move();
            }
            else
            {
                // Flight mode skips the ground check and uses Fly instead of Move; the camera
                // updates after either branch.
                WallCheck();
                AnimationControllerFlying();
                Fly();

            }
            CameraFollow_net.Instance.CameraUpdate();

        }
    }

    //checkowanie czy gracz dotyka podłoża i wykrycie nowego kąta (wykorzystana opcja z podwójnym raycastem dla lepszej precyzji)
    bool GroundCheck()
    {
        // Two downward rays, 0.4 left and right of centre, so a ledge under either edge still
        // counts as ground.
        RaycastHit2D ray = Physics2D.Raycast(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);
        RaycastHit2D ray2 = Physics2D.Raycast(new Vector2(transform.position.x + 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);

        Debug.DrawRay(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, Color.blue);
        Debug.DrawRay(new Vector2(transform.position.x + 0.4f, transform.position.y), -Vector2.up, Color.blue);

        // The length is set after the casts above, so a change takes effect on the next step. For
        // example, wallAngle 50 gives 4.
        if (wallAngle > 20 && wallAngle < 70)
        {
            if (wallAngle > 45)
            {
                groundRayLength = 4;
            }
            else
            {
                groundRayLength = 2;
            }
        } else
        {
            groundRayLength = 1;
        }

        if (ray || ray2)
        {
            // The left ray is used, or the right one when only it hit.
            if (!ray)
            {
                ray = ray2;
            }
            // Angle of the surface normal from vertical: flat ground (0,1) gives 0, and a 45°
            // slope normal (0.71,0.71) gives 45. Abs makes left and right slopes alike.
            groundAngle = Mathf.Abs(Mathf.Atan2(ray.normal.x, ray.normal.y) * Mathf.Rad2Deg);
            distanceToGround = ray.distance - 0.5f;

            if (rigidbody2d.velocity.y < 0)
            {
                // Any downward motion while a ray hits clears jumped.
                jumped = false;

                //prędkość spadania
                if (rigidbody2d.velocity.y < -35)
                {
                    // Landing while falling faster than 35 gives a 70% chance to roll. changeAngle
                    // is turned off so slope alignment doesn't fight the spin until Roll restores
                    // it.
                    if (Random.Range(0.0f, 1.0f) > 0.3f)
                    {
                        changeAngle = false;
                        if (!rolling)
                        {
                            StartCoroutine(Roll());
                        }
                    }

                }
            }

            if (changeAngle)
            {
                ChangeAngle(ray.normal);
            }

            return true;
        }
        else
        {

            groundAngle = 0;
            // In the air the body eases back upright toward straight up.
            ChangeAngle(new Vector2(0, 1));

            distanceToGround = 9999;
            return false;
        }
    }

    void ChangeAngle(Vector2 target)
    {
        // Rotates the body so its up axis turns toward the target normal. The Slerp factor is
        // Time.time × 0.01, clamped by Slerp to 1. At 20 s of play each call covers 20% of the
        // gap, and from 100 s on it snaps fully.
        fromRotation = body.transform.rotation;
        toRotation = Quaternion.FromToRotation(body.transform.up, target) * body.transform.rotation;
        body.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, Time.time * smoothAngleTime);
    }

    IEnumerator Roll()
    {
        // Spins the body one turn by SmoothDamping its z angle toward -360 each frame. Unity
        // reports the angle in 0–360, so going below 0 wraps, for example from 5 to -10, which
        // reads as 350. That rise over the previous frame ends the loop and resets the body to 0.
        // The first frame is exempt because starting from 0 it wraps immediately.
        rolling = true;
        bool first = true;
        while (rolling)
        {
            float previousAngle = body.transform.localEulerAngles.z;
            float newAngle = Mathf.SmoothDamp(body.transform.eulerAngles.z, -360, ref smoothAngleRollVelocity, smoothAngleRollTime);

            body.transform.localEulerAngles = new Vector3(0, 0, newAngle);

            if (previousAngle < body.transform.localEulerAngles.z && !first)
            {
                rolling = false;
                body.transform.localEulerAngles = new Vector3(0, 0, 0);

            }
            else
            {
                first = false;
            }
            yield return null;
        }

        changeAngle = true;
        rolling = false;
    }

    //checkowanie czy gracz dotyka ściany i wykrycie nowego kąta
    void WallCheck()
    {

        // Raycasts only while the child trigger reports contact; otherwise wall is cleared without
        // touching wallAngle.
        if (wallCheckTrigger.wall)
        {
            // Two rays to the right at heights ±0.5, each 2 long; the upper one wins when both
            // hit.
            RaycastHit2D ray = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, 2, groundLayer);
            RaycastHit2D ray2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.5f), Vector2.right, 2, groundLayer);

            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.5f), Vector2.right, Color.blue);
            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y - 0.5f), Vector2.right, Color.blue);


            if (ray)
            {
                // A vertical wall facing the player has normal (-1,0): atan2 gives -90°, and Abs
                // gives 90, inside 60–100, so wall becomes true. A 45° ramp gives 45 and is not a
                // wall.
                wallAngle = Mathf.Abs(Mathf.Atan2(ray.normal.x, ray.normal.y) * Mathf.Rad2Deg);

            }
            else if (ray2)
            {
                wallAngle = Mathf.Abs(Mathf.Atan2(ray2.normal.x, ray2.normal.y) * Mathf.Rad2Deg);
            }
            else
            {
                wallAngle = 0;
            }
            if (wallAngle > 60 && wallAngle < 100)
            {
                wall = true;
            }
            else
            {
                wall = false;
            }
        } else
        {
            wall = false;
        }
    }

    //skok
    public void Jump()
    {

        // Arms doubleJump for one air jump. The vertical speed is replaced while the horizontal
        // speed is kept.
        grounded = false;
        jumped = true;
        doubleJump = true;
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);
        anim.SetBool("jump", true);
        playerSound.JumpSound();
    }

    //skok z powietrza
    public void DoubleJump()
    {
        // Only clears doubleJump; it does not check it, so it performs the jump whenever called.
        doubleJump = false;
        jumped = true;
        grounded = false;
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);
        anim.SetTrigger("doubleJump");
        playerSound.JumpSound();
    }

    //climbing
    public IEnumerator Climb()
    {
        // Runs while Space is held. Each frame spent on a wall sets a kick velocity away from and
        // up the wall. With the defaults the first kick is (-12, 23), and later ones are random
        // within ±2 of (-15, 28). Releasing Space clears climbing.
        bool firstClimb = true;

        while (Input.GetKey(KeyCode.Space))
        {
            if (wall)
            {
                climbing = true;
                playerSound.JumpSound();
                if (!firstClimb) {
                    rigidbody2d.velocity = new Vector2(Random.Range(wallJumpyX - 2, wallJumpyX + 2), Random.Range(wallJumpY -2, wallJumpY + 2));
                }
                else
                {
                    rigidbody2d.velocity = new Vector2(wallJumpyX+3, wallJumpY - 5);
                    firstClimb = false;
                }
                // Second yield on this path, so on a wall the kick is reapplied every other frame.
                yield return null;
            }
            yield return null;
        }

        climbing = false;
    }

    void Move()
    {
        // Pushes only while below target speed. From rest (0 < 9, not hurt) the thrust is 300.
        // Above 5 units/s it drops to 100 on flat ground but stays 300 on slopes of 20° or more.
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            // Being hurt, climbing or against a wall lands here even when slow, so those states
            // get the triple push only on slopes.
            if (rigidbody2d.velocity.x > 5 || hurt || climbing || wall)
            {
                if (groundAngle < 20)
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX, 0), ForceMode2D.Force);
                }
                else
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX * 3, 0), ForceMode2D.Force);
                }
            }
            else if (!hurt)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX * 3, 0), ForceMode2D.Force);

            }

        }

        //wall fall speedup
        if (wall)
        {
            // Wall slide braking: falling faster than 3 adds an upward playerForceX, and faster
            // than 15 adds twice that again, 300 in total with the defaults.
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

    public void FartJump()
    {
        anim.SetTrigger("powerJump");
        // Replaces only the vertical speed and keeps the run speed.
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, fartJumpVelocity);
        
        emotionSounds.PlaySound("fart");
        emotionSounds.PlaySound("boosterFire");
        emotionSounds.PlaySound("dash");
        anim.SetTrigger("bonus");

    }

    public void FartDash()
    {
        anim.SetTrigger("powerDash");
        // Replaces both axes; the slowdown coroutine is started by name.
        rigidbody2d.velocity = new Vector2(fartDashX, fartDashY);
        emotionSounds.PlaySound("fart");
        emotionSounds.PlaySound("boosterFire");
        emotionSounds.PlaySound("dash");
        anim.SetTrigger("bonus");

        StartCoroutine("SlowDownAfterFartDash");

    }

    IEnumerator SlowDownAfterFartDash()
    {
        // After fartDashTime, SmoothDamps the x speed toward one below playerSpeedX. Aiming below
        // the limit lets the velocity actually cross it and end the loop, since SmoothDamp only
        // approaches its target.
        yield return new WaitForSeconds(fartDashTime);
        while (rigidbody2d.velocity.x > playerSpeedX)
        {
            float newSpeed = Mathf.SmoothDamp(rigidbody2d.velocity.x, playerSpeedX - 1, ref smoothVelocity, smoothVelocityTime);
            rigidbody2d.velocity = new Vector2(newSpeed, rigidbody2d.velocity.y);
            yield return null;
        }
    }

    public IEnumerator Hurt()
    {
        playerSound.PlayHitSound();
        playerSpeedX = hurtSpeed;

        hurtCounter++;

        // A hit while hurtTime is still 1 raises it to 2, so the slowdown lasts about 2 s; the cap
        // stops further growth.
        if (hurt && hurtTime <= 1)
        {
            hurtTime++;
        }

        hurt = true;

        // GroundCheck also refreshes groundAngle and the body rotation. With the defaults a
        // grounded player is thrown back at (-25, 10), and an airborne one forward and up at
        // (6.25, 20).
        if (GroundCheck())
        {
            // The push is held for about 0.1 s, counted in frame time while yielding per frame.
            for (float i = 0.0f; i < 0.1f; i += Time.deltaTime)
            {
                rigidbody2d.velocity = new Vector2(hurtPushX, hurtPushY);
                yield return null;
            }
        }
        else
        {
            for (float i = 0.0f; i < 0.1f; i += Time.deltaTime)
            {
                rigidbody2d.velocity = new Vector2(hurtPushX / -4, hurtPushY * 2);
                yield return null;
            }
        }
        // A third hit before SlowDownWhenHurt resets the counter kills with the body left moving;
        // the slowdown still starts afterwards.
        if (hurtCounter >= 3)
        {
            Kill(true);
        }
        StartCoroutine("SlowDownWhenHurt");
    }

    IEnumerator SlowDownWhenHurt()
    {

        // Holds the hurt and sad animations for hurtTime seconds.
        for (float i = 0.0f; i <= hurtTime; i += Time.deltaTime)
        {
            anim.SetBool("hurt", true);
            anim.SetBool("sad", true);
            yield return null;
        }

        hurtTime = hurtTimeDefault;
        hurt = false;
        anim.SetBool("hurt", false);
        anim.SetBool("sad", false);
        // Restores playerSpeedMax rather than the default, so a booster speed survives a hit.
        playerSpeedX = playerSpeedMax;
        hurtCounter = 0;
    }

    //ta wersja externalna skoku dla trampolin i sprężyn
    public void ExternalJump(float howFar, float howHigh)
    {
        grounded = false;
        jumped = true;
        doubleJump = true;

        // A howFar of 0 keeps the current horizontal speed; unlike Jump, no sound plays.
        if (howFar == 0)
        {
            howFar = rigidbody2d.velocity.x;
        }

        //jump on x 5% on spring, 100 on catapult
        rigidbody2d.velocity = new Vector2(howFar, howHigh);

        anim.SetBool("jump", true);
    }

    public void SpeedUp(float newSpeed)
    {
        // Setting the max as well makes hurt recovery return to this new speed.
        playerSpeedX = newSpeed;
        playerSpeedMax = newSpeed;
        anim.SetBool("speedUp", true);
    }

    public void SlowDown(float newSpeed)
    {
        playerSpeedX = newSpeed;
        playerSpeedMax = newSpeed;
        anim.SetBool("speedUp", false);
    }

    public void Ghost()
    {

        // Swaps the visible body to the Ghost child, hides RoughCollider and takes the ghost
        // Animator. flying routes FixedUpdate to Fly and AnimationControllerFlying.
        rigidbody2d.gravityScale = flyGravity;

        body.SetActive(false);
        body = transform.Find("Ghost").gameObject;
        body.SetActive(true);

        transform.Find("Ghost/Ghost").gameObject.SetActive(true);

        transform.Find("RoughCollider").gameObject.SetActive(false);

        anim = transform.Find("Ghost/Ghost").gameObject.GetComponent<Animator>();
        flying = true;
        grounded = false;
        jumped = true;
    }
    void Fly()
    {
        // Pushes forward only while below target speed.
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (!wall)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX, 0), ForceMode2D.Force);

            }
            else
            {
                // Against a wall the forward push becomes a vertical force equal to the current y
                // velocity, adding to whichever way the ghost is moving.
                rigidbody2d.AddForce(new Vector2(0, rigidbody2d.velocity.y), ForceMode2D.Force);
            }
        }

        if (rigidbody2d.velocity.y < maxFlyVelocityYDesc)
        {
            // Caps the falling speed; upward speed is left to GhostJump.
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, maxFlyVelocityYDesc);
        }

    }

    public IEnumerator GhostJump()
    {
        // While Space is held, the upward speed is maxFlyVelocityYAsc times a multiplier rising 0,
        // 0.1, 0.2 … per frame. The first frame sets zero, and roughly ten frames later full speed
        // is reached. Once the multiplier passes 1 it stops growing and that speed is held.
        float flyMultiplier = 0f;
        float flyVelocityYAsc = 0.1f;
        while (Input.GetKey(KeyCode.Space))
        {
            if (flyMultiplier <= 1f)
            {
                flyVelocityYAsc = maxFlyVelocityYAsc * flyMultiplier;
                flyMultiplier += 0.1f;
            }
            else
            {
                flyVelocityYAsc = maxFlyVelocityYAsc * flyMultiplier;
            }
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, flyVelocityYAsc);
            anim.SetBool("swimJump", true);
            yield return null;
        }

        yield return null;
    }

    //magia tutaj
    public void NotGhost()
    {

        // Reverses Ghost: normal gravity, Skin body with its Body child, RoughCollider back on,
        // and the skin Animator. flying is cleared so ground mode resumes.
        rigidbody2d.gravityScale = normalGravity;

        body.SetActive(false);
        body = transform.Find("Skin").gameObject;
        body.SetActive(true);

        body.transform.Find("Body").gameObject.SetActive(true);

        transform.Find("RoughCollider").gameObject.SetActive(true);

        anim = transform.Find("Skin").gameObject.GetComponent<Animator>();
        flying = false;
    }

    //fcja obslugi zdobywania bonusow
    public void CollectBonus(string whatIsIt, GameObject bonus)
    {

        // The animation and happy sound play for every kind. Only "Coin", "BigCoin" and "Match"
        // change the score, and any other string still hands bonus to the collector's coroutine.
        anim.SetTrigger("bonus");
        emotionSounds.PlaySound("happy");
        switch (whatIsIt)
        {
            case "Coin":
                scoreCollector.AddBoxBonus();
                break;
            case "BigCoin":
                scoreCollector.AddBigBoxBonus();
                break;
            case "Match":
                scoreCollector.AddMatch();
                break;
        }
        StartCoroutine(scoreCollector.CollectBonus(bonus));
    }

    public void Kill(bool moveAfterDeath)
    {
        // Guarded by dead, so repeated calls do nothing. Removing the collider material and
        // constraints lets the body tumble.
        if (!dead) {
            Debug.Log("dupa");
            playerSound.PlayDeathSound();

            dead = true;
            anim.SetTrigger("dead");
            GetComponent<BoxCollider2D>().sharedMaterial = null;
            rigidbody2d.constraints = RigidbodyConstraints2D.None;
            // If the player is more than 7 ahead, the enemy is moved to 10 behind when the camera
            // field of view exceeds 90, otherwise 7 behind; y and z are kept.
            if (transform.position.x - enemy.transform.position.x > 7)
            {
                boostersControllerScript.StopCoroutine("SlowCoroutine");
                enemy.GetComponent<Enemy_net>().stunned = false;
                enemy.transform.position = new Vector3(transform.position.x - (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().fieldOfView > 90 ? 10 : 7), enemy.transform.position.y, enemy.transform.position.z);
            }
            else
            {
                boostersControllerScript.StopCoroutine("SlowCoroutine");
                enemy.GetComponent<Enemy_net>().stunned = false;
            }
            boostersControllerScript.matchesActive = true;
            GameObject.Find("Canvas/Buttons").SetActive(false);
            // false freezes the body as Static; true leaves it dynamic and moving.
            if (!moveAfterDeath)
            {
                rigidbody2d.bodyType = RigidbodyType2D.Static;
            }


            StartCoroutine(CameraFollow_net.Instance.WaitBeforeChangePlayer());

            // Disabling this component stops its Update and FixedUpdate.
            this.enabled = false;

        }
    }

    public void Eaten()
    {
        // The local copy freezes, hides its body and sets the shared localPlayerIsDead flag. A
        // remote copy hides Skin and leaves the progress bar, and it triggers the camera change
        // only if the local player is already dead.
        if (isLocalPlayer)
        {

            rigidbody2d.bodyType = RigidbodyType2D.Static;
            body.SetActive(false);
            dead = true;

            StartCoroutine(CameraFollow_net.Instance.WaitBeforeChangePlayer());
            PlayerManager_net.localPlayerIsDead = true;
            this.enabled = false;
        } else
        {
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            transform.Find("Skin").gameObject.SetActive(false);
            dead = true;

            ProgressBar_net.Instance.RemoveRemotePlayer(this);
            if (PlayerManager_net.localPlayerIsDead)
            {
                StartCoroutine(CameraFollow_net.Instance.WaitBeforeChangePlayer());
            }
            this.enabled = false;
        }
        

    }

    [Command]
    public void CmdThrow() {

        // As a Command this runs on the server. The projectile spawns at the player with an
        // impulse of (25, 20), records its thrower, and is then replicated by NetworkServer.Spawn.
        var throwedProjectile = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        throwedProjectile.GetComponent<Rigidbody2D>().AddForce(new Vector2(25, 20), ForceMode2D.Impulse);
        throwedProjectile.GetComponent<Projectile_net>().throwingPlayer = this;

        NetworkServer.Spawn(throwedProjectile);
    }

    public GameObject projectile;

    public void ProjectileHit() {

        // Same hit bookkeeping as Hurt, without the knockback push; a remote copy only plays the
        // sound.
        if (isLocalPlayer)
        {

            playerSound.PlayHitSound();
            playerSpeedX = hurtSpeed;

            hurtCounter++;

            if (hurt && hurtTime <= 1)
            {
                hurtTime++;
            }

            hurt = true;

            if (hurtCounter >= 3)
            {
                Kill(true);
            }
            StartCoroutine("SlowDownWhenHurt");
        } else
        {
            playerSound.PlayHitSound();
            Debug.Log("auuuuu");
        }

    }

    //fcja bawiąca się animacjami
    void AnimationController()
    {

        //jak dotykam ziemi to zawsze mam animecję chodzenia
        if (grounded)
        {
            //wall
            if (wall && distanceToGround < 0.1f)
            {
                // Grounded with a wall and less than 0.1 above the ground shows climbing; other
                // grounded cases show running.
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
        else
        {
            //walljump
            if (wall)
            {
                // In the air, a wall shows climbing; otherwise the jump animation.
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
    }

    void AnimationControllerFlying()
    {
        // Tilts the ghost body to its velocity heading. For example, (10, 17) gives atan2 ≈ 59.5°,
        // which is clamped to 40.
        Vector2 velocity = rigidbody2d.velocity;
        flyAngle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;


        if (flyAngle > 40) {
            flyAngle = 40;
        } else if (flyAngle < -40)
        {
            flyAngle = -40;
        }

        body.transform.rotation = Quaternion.AngleAxis(flyAngle, Vector3.forward);

    }
}
