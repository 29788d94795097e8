/*
 * Drives a 2D auto-running player character as a MonoBehaviour singleton. Each physics step it
 * picks a mode (running, ghost flying or swimming), probes ground and walls with raycasts, sets
 * animator flags and pushes the Rigidbody2D toward playerSpeedX. Other scripts call its public
 * actions: jumps, boosters, hurts, mode switches and deaths. These write velocity directly and
 * start coroutines that later restore state. Hurt handling is a chain: a hit sets hurt and lowers
 * playerSpeedX, SlowDownWhenHurt waits out hurtTime, then RecoveryWithAcceleration ramps speed
 * back to playerSpeedMax, while Recovery cuts the chain short. Start must run before FixedUpdate
 * uses rigidbody2d, body and anim.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAbilities : MonoBehaviour
{
    /// <summary>
    /// The one live component, assigned in OnEnable by the first instance that gets enabled.
    /// </summary>
    private static PlayerAbilities instance = null;
    public static PlayerAbilities Instance
    {
        get { return instance; }
    }
    [HideInInspector] public Collider2D playerCollider;
    [HideInInspector] public Rigidbody2D rigidbody2d;

    [HideInInspector] public bool dead;
    [HideInInspector] public bool move = true;
    [HideInInspector] public bool fallingDown;

    [HideInInspector] public float groundAngle;
    /// <summary>
    /// Angle in degrees between the normal of the surface hit by WallCheck's rays and straight up:
    /// 90 for a vertical face, 0 when nothing is hit or a step is found. GroundCheck uses it to
    /// size its rays, and Jump uses it to pick the jump height.
    /// </summary>
    float wallAngle;

    public float normalGravity = 8f;
    public float playerSpeedX = 11f;
    public float playerSpeedDefault = 11f;
    public float playerSpeedMax = 35f;
    public float playerForceX = 100f;
    [Space(15)]
    public float jumpHeight = 18f;
    bool speedUp = false;
    [HideInInspector] public bool hurt;
    public float hurtPushX = -2f;
    public float hurtPushY = 5f;
    float hurtTimeDefault = 0.9f;
    /// <summary>
    /// Live hurt duration read every frame by SlowDownWhenHurt. The BombHurt methods may scale or
    /// extend it mid-hurt, and it is reset to hurtTimeDefault when that loop ends or when Recovery
    /// runs.
    /// </summary>
    float hurtTime = 0.9f;
    [Space(15)]
    public float hurtSpeed = 1.5f;
    [HideInInspector] public bool jumped;
    [HideInInspector] public bool doubleJump;
    [HideInInspector] public bool wall;
    [HideInInspector] public bool climbing;
    /// <summary>
    /// Set when only the bottom wall ray meets a vertical face, that is, a low step. It makes Jump
    /// 1.2 times higher and is cleared only when the wall trigger stops reporting a wall.
    /// </summary>
    bool ascendingGround;
    WallCheckTrigger wallCheckTrigger;
    /// <summary>
    /// True for 0.5 s after FartJump. While set, WallCheck's step lift is skipped so it cannot
    /// overwrite the booster launch velocity.
    /// </summary>
    bool fartJump;
    float fartJumpVelocity = 10f;
    [Space(15)]
    float fartDashX = 20f;
    public float fartDashY = 15f;
    public float fartDashTime = 0.5f;
    [Space(15)]
    public float wallJumpyX = -15f;
    public float wallJumpY = 25f;
    [Space(15)]

    public bool grounded = false;
    /// <summary>
    /// Starts at 1, but GroundCheck rewrites it after each cast. From the second physics step on it
    /// is 2, or 4 while wallAngle is above 45 and below 70.
    /// </summary>
    float groundRayLength = 1f;
    [HideInInspector] public LayerMask groundLayer;
    Transform groundCheck;

    [HideInInspector] public GameObject body;
    [HideInInspector] public Animator anim;
    [HideInInspector] public PlayerSounds playerSound;
    PlayerSkinSounds emotionSounds;

    GameObject enemy;
    float distanceToEnemy;

    CameraFollow cameraScript;
    BoostersController boostersControllerScript;

    public bool flying;
    float flyAngle;
    public float flyGravity = 5f;
    public float maxFlyVelocityYAsc = 10f;
    public float maxFlyVelocityYDesc = -15f;
    float flyVelocityYAsc;
    /// <summary>
    /// Ramp factor for GhostJump: each call while it is at most 1 uses it and then adds 0.1.
    /// GhostJumpEnd sets it back to 0.
    /// </summary>
    float flyiningMultiplier = 0.1f;

    public bool swimming;
    public float swimGravity = 5f;
    public float maxSwimVelocityYAsc = 10f;
    public float maxSwimVelocityYDesc = -10f;
    float swimVelocityYAsc;
    /// <summary>
    /// Same ramp for SwimJump, but SwimJumpEnd restarts it at 0.3.
    /// </summary>
    float swimmingMultiplier = 0.3f;

    bool rolling = false;

    /// <summary>
    /// SmoothDamp velocity state. It must persist between calls so each damped step continues from
    /// the previous one.
    /// </summary>
    float smoothVelocity;
    float smoothAngleTime = 0.02f;
    float smoothVelocityTime = 0.1f;
    /// <summary>
    /// SmoothDamp state for the roll rotation, kept between frames of the Roll coroutine.
    /// </summary>
    float smoothAngleRollVelocity;
    float smoothAngleRollTime = 0.5f;

    Quaternion fromRotation;
    Quaternion toRotation;

    /// <summary>
    /// Key and pad control that Climb polls to keep wall-jumping while they are held. They are
    /// assigned from outside this class.
    /// </summary>
    [HideInInspector] public KeyCode jumpKey;

    [HideInInspector] public InputControlType jumpPad;

    public GameObject fartJumpParticle;
    public GameObject upgradedFartJumpParticle;
    public GameObject fartDashParticle;
    public GameObject upgradedFartDashParticle;
    public GameObject fartStopParticle;
    public GameObject upgradedFartStopParticle;
    public GameObject fartNoFartsParticle;
    /// <summary>
    /// Spawn point and parent for booster particles. It is found once in Start under the Skin body
    /// and is not re-found when Ghost swaps body.
    /// </summary>
    Transform fartTransform;

    /// <summary>
    /// Input device captured once in Start and polled by Climb.
    /// </summary>
    InputDevice pad;

    void OnEnable()
    {

        // The first enabled instance wins; a later duplicate destroys its whole GameObject and
        // returns before caching anything.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        playerCollider = gameObject.GetComponent<Collider2D>();
        wallCheckTrigger = transform.GetComponentInChildren<WallCheckTrigger>();
    }

    void Start()
    {
        rigidbody2d = GetComponent<Rigidbody2D>();
        // The Skin child is the normal body. Ghost and NotGhost swap body and anim, so later code
        // always reads whichever body is current.
        body = transform.Find("Skin").gameObject;
        fartTransform = body.transform.Find("Body/Farts");
        anim = body.GetComponent<Animator>();
        // Every run starts at the default speed, whatever playerSpeedX holds in the inspector.
        playerSpeedX = playerSpeedDefault;
        playerSound = GetComponentInChildren<PlayerSounds>();
        emotionSounds = GetComponentInChildren<PlayerSkinSounds>();
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        boostersControllerScript = GameObject.Find("BoosterController").GetComponent<BoostersController>();
        cameraScript = CameraFollow.Instance;
        rigidbody2d.gravityScale = normalGravity;

        // Booster strengths come from Saver when it exists. Otherwise fixed values are used: dash
        // 45 and jump 48, or jump 60 when BoostersController's testFartJump is set.
        if (Saver.Instance)
        {
            fartDashX = Saver.Instance.fartDashX;
            fartJumpVelocity = Saver.Instance.fartJumpVelocity;
        }
        else
        {
            if (!BoostersController.Instance.testFartJump)
            {
                fartDashX = 45f;
                fartJumpVelocity = 48f;
            }
            else
            {
                fartDashX = 45f;
                fartJumpVelocity = 60f;
            }
        }


        pad = InputManager.ActiveDevice;


    }

    void Update()
    {
        // Positive when the player is to the right of the enemy; it shrinks as the enemy catches
        // up.
        distanceToEnemy = transform.position.x - enemy.transform.position.x;
        // Under 1 unit the scared sound is requested on every frame.
        if (distanceToEnemy < 1f)
        {
            emotionSounds.PlaySound("scared");
        }
        // Under 4 units the scared animation shows unless hurt. Otherwise both the animation and
        // the playScaredSound flag are cleared.
        if (distanceToEnemy < 4f && !hurt)
        {
            anim.SetBool("scared", true);
        }
        else
        {
            anim.SetBool("scared", false);
            emotionSounds.playScaredSound = false;
        }
    }

    void FixedUpdate()
    {
        // With move false no movement code runs, but the camera still updates below.
        if (move)
        {
            // Only the running mode checks the ground and sets animator flags here. Flying and
            // swimming skip GroundCheck, so grounded keeps whatever value it had.
            if (!flying && !swimming)
            {
                grounded = GroundCheck();
                WallCheck();
                AnimationController();
                Move();
            }
            else if (flying)
            {
                WallCheck();
                AnimationControllerFlying();
                Fly();
            }
            else if (swimming)
            {
                WallCheck();
                Swim();
            }
        }
        // The camera is stepped here, after this step's movement code, instead of in its own
        // update.
        cameraScript.CameraUpdate();
    }

    bool GroundCheck()
    {
        // Two rays cast straight down from 0.4 units left and right of the centre, so a gap under
        // one side still counts as ground.
        RaycastHit2D hitL = Physics2D.Raycast(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);
        RaycastHit2D hitR = Physics2D.Raycast(new Vector2(transform.position.x + 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);

        // The length is chosen after the casts, so it only affects the next call.
        if (wallAngle > 20f && wallAngle < 70f)
        {
            if (wallAngle > 45f)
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
            groundRayLength = 2f;
        }

        if (hitL || hitR)
        {
            // The slope is taken from the left ray's normal, or from the right one when only it hits.
            if (!hitL)
                hitL = hitR;
            // Angle of the hit normal from straight up, which equals the slope angle. For example,
            // a normal of (0.5, 0.866) gives 30 degrees.
            groundAngle = Mathf.Abs(Mathf.Atan2(hitL.normal.x, hitL.normal.y) * Mathf.Rad2Deg);

            // Only a downward-moving contact counts as a landing and clears jumped, so the first
            // frames of a jump leaving the ground do not reset it.
            if (rigidbody2d.velocity.y < 0f)
            {
                jumped = false;

                // A landing faster than 35 units per second downward starts a roll with a 75%
                // chance, and only if no roll is running.
                if (rigidbody2d.velocity.y < -35f && Random.Range(0f, 1f) > 0.25f && !rolling)
                {
                    StartCoroutine(Roll());
                }
            }

            // While Roll runs it owns the body rotation, so the slope tilt is skipped.
            if (!rolling)
            {
                ChangeAngle(hitL.normal);
            }

            return (true);
        }
        else
        {
            // In the air the slope is reported as 0 and the body is eased back upright, unless a
            // roll is in progress.
            if (!rolling)
            {
                groundAngle = 0f;
                ChangeAngle(new Vector2(0, 1));
            }
            return (false);
        }
    }

    /// <summary>
    /// Rotates body so its up axis moves toward target. The Lerp factor is Time.time * 0.02, which
    /// Lerp clamps to 1: it is 0.2 at 10 s of game time, and from 50 s on each call snaps fully to
    /// the target.
    /// </summary>
    void ChangeAngle(Vector2 target)
    {

        fromRotation = body.transform.rotation;
        toRotation = Quaternion.FromToRotation(body.transform.up, target) * body.transform.rotation;
        body.transform.rotation = Quaternion.Lerp(fromRotation, toRotation, Time.time * smoothAngleTime);
    }

    /// <summary>
    /// Spins the body one full turn with decreasing z, damped toward -360, and holds rolling true
    /// so GroundCheck stays off the rotation until it ends.
    /// </summary>
    IEnumerator Roll()
    {
        rolling = true;
        bool first = true;

        while (true)
        {
            float previousAngle = body.transform.localEulerAngles.z;
            // The damped angle goes negative and is read back in the 0 to 360 range. So z falls
            // from about 359 toward 0, and then jumps back up to about 359 once the turn is
            // complete.
            float newAngle = Mathf.SmoothDamp(body.transform.eulerAngles.z, -360, ref smoothAngleRollVelocity, smoothAngleRollTime);
            body.transform.localEulerAngles = new Vector3(0f, 0f, newAngle);

            // That upward jump in z marks the finished turn. The first frame is skipped because
            // writing a small negative angle from 0 already reads back as about 359.
            if (previousAngle < body.transform.localEulerAngles.z && !first)
            {
                body.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                rolling = false;
                yield break;
            }
            first = false;
            yield return null;
        }

    }


    /// <summary>
    /// Runs only while the child WallCheckTrigger reports contact. It casts three short rays to the
    /// right and turns their hits into wallAngle, the wall flag and small lifts over steps.
    /// </summary>
    void WallCheck()
    {
        if (wallCheckTrigger.wall)
        {
            // The top and bottom rays sit 0.56 units above and below the centre and are 1 unit
            // long. The middle ray is 2 units long.
            RaycastHit2D hitTop = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.56f), Vector2.right, 1f, groundLayer);
            RaycastHit2D hitBottom = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.56f), Vector2.right, 1f, groundLayer);
            RaycastHit2D hitMiddle = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.right, 2f, groundLayer);


            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.56f), Vector2.right, Color.blue);
            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y - 0.56f), Vector2.right, Color.blue);
            Debug.DrawRay(new Vector2(transform.position.x, transform.position.y), Vector2.right, Color.blue);

            // Only the bottom ray hitting means a low obstacle. An airborne player in running
            // mode, not in a fart jump, gets an upward velocity of jumpHeight / 3, which is 6 with
            // defaults, to hop over it.
            if (!hitTop && !hitMiddle && hitBottom && !grounded && !flying && !swimming && !fartJump)
            {
                anim.SetBool("running", true);
                anim.SetBool("climbing", false);
                rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight / 3f);
            }
            else
            {
                // The top hit takes priority for the angle. The bottom hit is used only when the
                // top ray misses.
                if (hitTop)
                {
                    wallAngle = Mathf.Abs(Mathf.Atan2(hitTop.normal.x, hitTop.normal.y) * Mathf.Rad2Deg);
                }
                else
                {
                    if (hitBottom)
                    {
                        wallAngle = Mathf.Abs(Mathf.Atan2(hitBottom.normal.x, hitBottom.normal.y) * Mathf.Rad2Deg);
                        // A vertical face reached only by the bottom ray, with the middle ray
                        // clear, counts as a step rather than a wall.
                        if (wallAngle == 90f && !hitMiddle)
                        {
                            wallAngle = 0f;
                            ascendingGround = true;
                        }
                    }
                    else
                    {
                        wallAngle = 0f;
                    }
                }

                // Faces from just over 50 up to just under 100 degrees count as walls. A vertical
                // face at 90 qualifies, while a 45-degree slope does not.
                if (wallAngle > 50f && wallAngle < 100f)
                {
                    wall = true;
                }
                else
                {
                    wall = false;
                }
            }

            // The same lift is applied when grounded and the low obstacle has a Rigidbody2D.
            if (hitBottom && hitBottom.rigidbody && !hitTop && !hitMiddle && grounded)
            {
                anim.SetBool("running", true);
                anim.SetBool("climbing", false);
                rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight / 3f);
            }

        }
        else
        {
            // No trigger contact clears both wall states, which is the only place ascendingGround
            // is reset.
            wall = false;
            ascendingGround = false;
        }




        // An airborne player whose velocity is exactly zero on both axes is treated as stuck. It
        // is given an upward velocity of jumpHeight / 2, which is 9, and is put into the climbing
        // wall state.
        if (!wall & !grounded)
        {
            if (rigidbody2d.velocity.x == 0)
            {
                if (rigidbody2d.velocity.y == 0)
                {
                    rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight / 2f);
                    Debug.LogError("blad zawisania");
                    wall = true;
                    wallAngle = 90f;
                    anim.SetBool("climbing", true);
                }
            }
        }
    }

    /// <summary>
    /// Sets vertical velocity only, so horizontal speed carries over, and arms doubleJump for one
    /// extra jump.
    /// </summary>
    public void Jump()
    {
        grounded = false;
        jumped = true;
        doubleJump = true;
        // The higher jump applies on steps, or on a slope where the ground and wall angles nearly
        // match. For example, groundAngle 30 and wallAngle 32 give 21.6 instead of 18.
        if (ascendingGround || ((groundAngle > 12.5f || wallAngle > 12.5f) && Mathf.Abs(wallAngle - groundAngle) < 4f))
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight * 1.2f);

        }
        else
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);
        }

        anim.SetBool("jump", true);

        playerSound.JumpSound();
    }

    /// <summary>
    /// Consumes the armed extra jump, always at the plain jumpHeight with no slope bonus.
    /// </summary>
    public void DoubleJump()
    {
        doubleJump = false;
        jumped = true;
        grounded = false;
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, jumpHeight);

        anim.SetTrigger("doubleJump");

        playerSound.JumpSound();
    }

    /// <summary>
    /// Wall-jump loop that runs while the jump key or pad control is held. Each time it finds the
    /// wall flag set, it pushes the player back and up, and climbing stays true until release.
    /// </summary>
    public IEnumerator Climb()
    {
        bool firstClimb = true;
        while (Input.GetKey(jumpKey) || pad.GetControl(jumpPad).IsPressed)
        {
            if (wall)
            {
                climbing = true;
                playerSound.JumpSound();
                // With defaults the first push is exactly (-12, 20). Later pushes are random
                // within 2 of (-15, 25).
                if (!firstClimb)
                {
                    rigidbody2d.velocity = new Vector2(Random.Range(wallJumpyX - 2f, wallJumpyX + 2f), Random.Range(wallJumpY - 2f, wallJumpY + 2f));
                }
                else
                {
                    rigidbody2d.velocity = new Vector2(wallJumpyX + 3f, wallJumpY - 5f);
                    firstClimb = false;
                }
                // Together with the wait below, a wall push happens at most every second physics
                // step.
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForFixedUpdate();
        }

        climbing = false;
    }

    /// <summary>
    /// Running propulsion, applied only while horizontal speed is below playerSpeedX. A lowered
    /// playerSpeedX during a hurt therefore means no forward force until speed drops under it.
    /// </summary>
    void Move()
    {
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            // Once above 5, or when hurt, climbing or on a wall, the force is playerForceX (100).
            // It is doubled on slopes of 10 degrees or more.
            if (rigidbody2d.velocity.x > 5f || hurt || climbing || wall)
            {
                if (groundAngle < 10f)
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX, 0f), ForceMode2D.Force);
                }
                else
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX * 2, 0f), ForceMode2D.Force);
                }
            }
            else
            {
                // From a near standstill the force is five times larger, 500 with defaults, to get
                // moving quickly.
                if (!hurt)
                {
                    rigidbody2d.AddForce(new Vector2(playerForceX * 5f, 0f), ForceMode2D.Force);
                }
            }
        }

        if (wall)
        {
            float playertWallYForce;
            // On a wall an upward force is added: the full 100 when falling faster than 12,
            // otherwise a third, about 33.3.
            if (rigidbody2d.velocity.y < -12f)
            {
                playertWallYForce = playerForceX;
            }
            else
            {
                playertWallYForce = playerForceX / 3f;
            }
            rigidbody2d.AddForce(new Vector2(0, playertWallYForce), ForceMode2D.Force);
        }
    }

    /// <summary>
    /// Booster jump. It records a booster use through SteamAchivements when present, replaces
    /// vertical velocity, plays effects and cancels any hurt in progress.
    /// </summary>
    public void FartJump()
    {
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfBoosterActivation, 1);
            SteamAchivements.Instance.numberOfMatchesInRun += 1;
            SteamAchivements.Instance.CheckIfAchievementComplete();
        }

        fartJump = true;
        anim.SetTrigger("powerJump");

        if (!swimming)
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, fartJumpVelocity);
        }
        else
        {
            // Under water the launch is divided by 1.8, so the default 48 becomes about 26.7.
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, fartJumpVelocity / 1.8f);
        }

        emotionSounds.PlaySound("fart");
        emotionSounds.PlaySound("boosterFire");
        emotionSounds.PlaySound("dash");
        anim.SetTrigger("bonus");

        GameObject particle;
        // The plain particle is used only when Saver exists and the jump value still equals its
        // default. Any other case, including no Saver, uses the upgraded particle.
        if (Saver.Instance && Saver.Instance.fartJumpVelocity == Saver.Instance.fartJumpVelocityDefault)
        {
            particle = Instantiate(fartJumpParticle,
               fartTransform.position, fartTransform.rotation);
        }
        else
        {
            particle = Instantiate(upgradedFartJumpParticle,
           fartTransform.position, fartTransform.rotation);
        }
        // Parenting makes the particle follow the body as it moves.
        particle.transform.parent = fartTransform;
        if (hurt)
        {
            // Recovery restores speed and the Dynamic body. Stopping by name works because
            // SlowDownWhenHurt is always started by name.
            Recovery();
            StopCoroutine("SlowDownWhenHurt");
        }
        // Clears fartJump 0.5 s later, ending the pause of WallCheck's step lift.
        StartCoroutine(WaitAfterFartJump());
    }
    IEnumerator WaitAfterFartJump()
    {
        yield return new WaitForSeconds(0.5f);
        fartJump = false;
    }

    /// <summary>
    /// Booster dash that replaces both velocity components. After fartDashTime,
    /// SlowDownAfterFartDash brings horizontal speed back down.
    /// </summary>
    public void FartDash()
    {
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfBoosterActivation, 1);
            SteamAchivements.Instance.numberOfMatchesInRun += 1;
            SteamAchivements.Instance.CheckIfAchievementComplete();
        }
        anim.SetTrigger("powerDash");
        if (swimming)
        {
            // Under water the dash is weaker: with defaults (45 / 1.5, 15 / 3) gives (30, 5).
            rigidbody2d.velocity = new Vector2(fartDashX / 1.5f, fartDashY / 3f);
        }
        else
        {
            if (speedUp)
            {
                // During a SpeedUp the dash is added on top of the raised maximum speed.
                rigidbody2d.velocity = new Vector2(playerSpeedMax + fartDashX, fartDashY);
            }
            else
            {
                rigidbody2d.velocity = new Vector2(fartDashX, fartDashY);
            }
        }
        emotionSounds.PlaySound("fart");
        emotionSounds.PlaySound("boosterFire");
        emotionSounds.PlaySound("dash");
        anim.SetTrigger("bonus");

        GameObject particle;
        if (Saver.Instance && Saver.Instance.fartDashX == Saver.Instance.fartDashXDefault)
        {
            particle = Instantiate(fartDashParticle,
           fartTransform.position, fartTransform.rotation);

        }
        else
        {
            particle = Instantiate(upgradedFartDashParticle,
          fartTransform.position, fartTransform.rotation);
        }
        particle.transform.parent = fartTransform;
        if (hurt)
        {
            Recovery();
            StopCoroutine("SlowDownWhenHurt");
        }

        StartCoroutine(SlowDownAfterFartDash());

    }

    /// <summary>
    /// Spawns the plain or upgraded cloud, chosen by whether Saver's enemySlowTime equals its
    /// default. It changes no physics or state here.
    /// </summary>
    public void MakeFartStopCloud()
    {

        emotionSounds.PlaySound("fart");

        GameObject particle;
        if (Saver.Instance && Saver.Instance.enemySlowTime == Saver.Instance.enemySlowTimeDefault)
        {
            particle = Instantiate(fartStopParticle,
              fartTransform.position, fartTransform.rotation);
        }
        else
        {
            particle = Instantiate(upgradedFartStopParticle,
             fartTransform.position, fartTransform.rotation);
        }
        particle.transform.parent = fartTransform;

    }
    /// <summary>
    /// This cloud is not parented, so it stays where it spawned while the player moves on.
    /// </summary>
    public void MakeNoFartsCloud()
    {
        Debug.Log("pyr");
        Instantiate(fartNoFartsParticle,
        fartTransform.position, fartTransform.rotation);

    }

    /// <summary>
    /// Lets the dash carry for fartDashTime, then damps horizontal speed each frame until it is no
    /// longer above playerSpeedX. Other vertical motion is kept.
    /// </summary>
    IEnumerator SlowDownAfterFartDash()
    {
        yield return new WaitForSeconds(fartDashTime);

        while (rigidbody2d.velocity.x > playerSpeedX)
        {
            // Damping toward playerSpeedX - 1 rather than playerSpeedX makes the speed actually
            // cross the loop bound. SmoothDamp would otherwise only approach the bound and the
            // loop might not end.
            float newSpeed = Mathf.SmoothDamp(rigidbody2d.velocity.x, playerSpeedX - 1f, ref smoothVelocity, smoothVelocityTime);
            rigidbody2d.velocity = new Vector2(newSpeed, rigidbody2d.velocity.y);
            yield return null;

        }

    }

    /// <summary>
    /// With defaults this sets speed to 1.5 - 3 = -1.5. It sets hurt but does not start
    /// SlowDownWhenHurt itself.
    /// </summary>
    public void SlowDown()
    {
        playerSpeedX = hurtSpeed - 3f;
        playerSound.PlayHitSound();
        anim.SetBool("sad", true);
        hurt = true;
    }

    /// <summary>
    /// Knockback coroutine. It ignores calls while already hurt or dead, applies a push chosen by
    /// mode and airborne state, then starts SlowDownWhenHurt.
    /// </summary>
    public IEnumerator Hurt()
    {
        if (!hurt && !dead)
        {
            if (SteamAchivements.Instance)
            {
                SteamAchivements.Instance.numberOfHitsInRun += 1;
            }

            hurt = true;
            playerSound.PlayHitSound();
            anim.SetBool("sad", true);

            float pushX = 0, pushY = 0;

            if (swimming)
            {
                pushX = hurtPushX / 2.5f;
                pushY = 0f;
                // A swimming hit stops any speed ramp that is still running, so it does not undo
                // the lowered speed.
                StopCoroutine("RecoveryWithAcceleration");
            }
            else
            {
                if (flying)
                {
                    pushX = hurtPushX / 1.5f;
                    pushY = hurtPushY;
                }
                else
                {
                    pushX = hurtPushX;
                    pushY = hurtPushY;
                }
            }
            // Flying keeps double the hurt speed, 3 instead of 1.5 with defaults.
            if (flying)
            {
                playerSpeedX = hurtSpeed * 2;
            }
            else
            {
                playerSpeedX = hurtSpeed;
            }

            if (!swimming)
            {
                // This call also updates groundAngle, jumped and body tilt, but it does not assign
                // grounded.
                if (GroundCheck())
                {
                    float i = 0;
                    // Holds the push for about 0.1 s of fixed steps, about five steps at a 0.02 s
                    // step.
                    while (i < 0.1f)
                    {
                        rigidbody2d.velocity = new Vector2(pushX, pushY);
                        yield return new WaitForFixedUpdate();
                        i += Time.fixedDeltaTime;
                    }
                }
                else
                {
                    // Falling slower than 13: a single stronger horizontal kick (pushX * 1.5) is
                    // applied and vertical motion is kept.
                    if (rigidbody2d.velocity.y > -13f)
                    {

                        rigidbody2d.velocity = new Vector2(pushX * 1.5f, rigidbody2d.velocity.y);
                        yield return new WaitForFixedUpdate();

                    }
                    else
                    {
                        // Falling fast: the push is reversed and quartered on x and doubled on y,
                        // so defaults give (0.5, 10), which brakes the fall.
                        float i = 0;
                        while (i < 0.1f)
                        {
                            rigidbody2d.velocity = new Vector2(pushX / -4f, pushY * 2);
                            yield return new WaitForFixedUpdate();
                            i += Time.fixedDeltaTime;
                        }
                    }
                }
            }
            else
            {
                float i = 0;
                while (i < 0.1f)
                {
                    rigidbody2d.velocity = new Vector2(pushX, pushY);
                    yield return new WaitForFixedUpdate();
                    i += Time.fixedDeltaTime;
                }
            }

            // Started by name so FartJump and FartDash can stop it by name.
            StartCoroutine("SlowDownWhenHurt");
        }

    }


    /// <summary>
    /// Hit without knockback. A first hit starts the hurt timer; a hit during a hurt adds 0.7 s to
    /// the running timer, which rereads hurtTime every frame.
    /// </summary>
    public void BombHurt()
    {
        if (!dead)
        {
            anim.SetBool("sad", true);
            if (flying)
            {
                playerSpeedX = hurtSpeed * 2;
            }
            else
            {
                playerSpeedX = hurtSpeed;
            }
            playerSound.PlayHitSound();
            if (!hurt)
            {
                hurt = true;
                StartCoroutine("SlowDownWhenHurt");
            }
            else
            {
                hurtTime += 0.7f;
            }
        }
    }
    /// <summary>
    /// Pinning hit: speed goes to 0 and the hurt timer starts. This method does not check whether a
    /// hurt is already running, so a second timer may start alongside the first.
    /// </summary>
    public void Trap()
    {
        if (!dead)
        {
            playerSound.PlayHitSound();
            playerSpeedX = 0f;
            // The body is made Static to pin the player in place. It is made Dynamic again at the
            // end of SlowDownWhenHurt, or by Recovery when a booster cuts the hurt short.
            rigidbody2d.bodyType = RigidbodyType2D.Static;
            hurt = true;
            StartCoroutine("SlowDownWhenHurt");
        }
    }

    /// <summary>
    /// Knockback with caller-given force, set every frame for about 0.1 s. The multiplier scales a
    /// first hit's duration or a repeat hit's extension.
    /// </summary>
    public IEnumerator BombHurt(float pushForceX, float pushForceY, float hurtTimeMultiplier)
    {
        if (!dead)
        {
            float pushX = hurtPushX;
            float pushY = hurtPushY;
            playerSpeedX = hurtSpeed;
            playerSound.PlayHitSound();


            float i = 0;
            // The push is held for about 0.1 s, counted in frame time while yielding per frame.
            while (i < 0.1f)
            {
                rigidbody2d.velocity = new Vector2(pushForceX, pushForceY);
                yield return null;
                i += Time.deltaTime;
            }

            if (!hurt)
            {
                hurt = true;
                // Only the first hit scales hurtTime. Nothing in this method resets it; the end of
                // SlowDownWhenHurt or Recovery restores the default.
                hurtTime = hurtTime * hurtTimeMultiplier;
                StartCoroutine("SlowDownWhenHurt");
            }
            else
            {
                // A repeat hit extends the running timer by 0.7 times the multiplier, for example
                // 1.4 s when the multiplier is 2.
                hurtTime += 0.7f * hurtTimeMultiplier;
            }
        }
    }

    /// <summary>
    /// Hurt timer. With the default 0.9 s, hurt clears after 0.45 s, and after 0.9 s the body is
    /// made Dynamic, hurtTime is reset and speed starts ramping back.
    /// </summary>
    IEnumerator SlowDownWhenHurt()
    {
        float i = 0;
        while (i <= hurtTime)
        {
            // AnimationController clears "sad" once hurt is false, so it is set again every frame
            // for the whole duration.
            anim.SetBool("sad", true);
            // From the halfway point hurt is false, so Hurt accepts a new hit while the player is
            // still slowed.
            if (i > hurtTime / 2f)
            {
                hurt = false;
            }
            yield return null;
            i += Time.deltaTime;
        }

        rigidbody2d.bodyType = RigidbodyType2D.Dynamic;
        hurtTime = hurtTimeDefault;
        StartCoroutine("RecoveryWithAcceleration");
    }

    /// <summary>
    /// Raises speed by 0.5 per physics step, then clamps it. From 1.5 to a max of 35 that takes 68
    /// steps, about 1.4 s at a 0.02 s step, ending at exactly 35.
    /// </summary>
    public IEnumerator RecoveryWithAcceleration()
    {
        anim.SetBool("hurt", false);
        anim.SetBool("sad", false);

        while (playerSpeedX <= playerSpeedMax)
        {
            playerSpeedX += 0.5f;
            yield return new WaitForFixedUpdate();
        }

        playerSpeedX = playerSpeedMax;
    }

    /// <summary>
    /// Immediate end of a hurt. It undoes Trap's Static body and the timer settings and jumps
    /// straight to maximum speed, with no ramp.
    /// </summary>
    void Recovery()
    {
        rigidbody2d.bodyType = RigidbodyType2D.Dynamic;
        hurtTime = hurtTimeDefault;
        hurt = false;
        anim.SetBool("hurt", false);
        anim.SetBool("sad", false);
        playerSpeedX = playerSpeedMax;
    }

    /// <summary>
    /// Launch by an outside object. A howFar of 0 keeps the current horizontal speed.
    /// </summary>
    public void ExternalJump(float howFar, float howHigh)
    {
        grounded = false;
        jumped = true;
        doubleJump = true;
        if (howFar == 0)
        {
            howFar = rigidbody2d.velocity.x;
        }
        rigidbody2d.velocity = new Vector2(howFar, howHigh);

        anim.SetBool("jump", true);

        // Input is blocked for 0.1 s so the launch is not overridden at once. The re-enable below
        // is skipped if the player died meanwhile.
        NewController.Instance.enabled = false;
        StartCoroutine(WaitAfterExternalJump());

    }


    IEnumerator WaitAfterExternalJump()
    {
        yield return new WaitForSeconds(0.1f);
        if (!dead)
            NewController.Instance.enabled = true;
    }
    /// <summary>
    /// Sets both the current and the maximum speed, so later recovery ramps end at the new value.
    /// It also makes FartDash add to it.
    /// </summary>
    public void SpeedUp(float newSpeed)
    {
        playerSpeedX = newSpeed;
        playerSpeedMax = newSpeed;
        anim.SetBool("speedUp", true);
        speedUp = true;
    }
    public void SlowDown(float newSpeed)
    {
        playerSpeedX = newSpeed;
        playerSpeedMax = newSpeed;
        anim.SetBool("speedUp", false);
        speedUp = false;
    }

    /// <summary>
    /// Switches to ghost mode only when not already flying. It swaps body and anim to the Ghost
    /// child, lowers gravity, drops the RoughCollider and blocks matches and boosters until
    /// NotGhost.
    /// </summary>
    public void Ghost(bool boost)
    {
        if (!flying)
        {
            rigidbody2d.gravityScale = flyGravity;
            body.SetActive(false);
            body = transform.Find("Ghost").gameObject;
            body.SetActive(true);
            body.transform.Find("Ghost").gameObject.SetActive(true);
            transform.Find("RoughCollider").gameObject.SetActive(false);
            BoostersController.Instance.CanUseMatches(false);

            anim = transform.Find("Ghost/Ghost").gameObject.GetComponent<Animator>();

            flying = true;
            grounded = false;
            jumped = true;
            if (boost)
            {
                // With the boost flag a one-time forward impulse of playerForceX / 2, which is 50,
                // is added.
                rigidbody2d.AddForce(new Vector2(playerForceX / 2f, 0), ForceMode2D.Impulse);
            }
            BoostersController.Instance.boostersActive = false;

        }
    }

    /// <summary>
    /// Ghost-mode propulsion. It pushes forward below target speed and caps the fall at
    /// maxFlyVelocityYDesc (-15).
    /// </summary>
    void Fly()
    {
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (!wall)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX, 0f), ForceMode2D.Force);
            }
            else
            {
                // Against a wall, no forward force is added, only a vertical force equal to the
                // current vertical velocity value.
                rigidbody2d.AddForce(new Vector2(0, rigidbody2d.velocity.y), ForceMode2D.Force);
            }
        }
        if (rigidbody2d.velocity.y < maxFlyVelocityYDesc)
        {
            rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, maxFlyVelocityYDesc);

        }
    }

    /// <summary>
    /// Upward burst that grows with repeated calls: with max 10, calls give about 1, 2, 3 and so
    /// on. Once the factor passes 1 it stops growing and the velocity stays at that level.
    /// </summary>
    public void GhostJump()
    {
        if (flyiningMultiplier <= 1f)
        {
            flyVelocityYAsc =maxFlyVelocityYAsc*flyiningMultiplier;
            flyiningMultiplier += 0.1f;
            
        }
        else
        {
            flyVelocityYAsc = maxFlyVelocityYAsc * flyiningMultiplier;
        }

        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, flyVelocityYAsc);
        anim.SetBool("swimJump", true);

    }
    /// <summary>
    /// Resets the ramp to 0, so the next GhostJump starts from zero upward speed.
    /// </summary>
    public void GhostJumpEnd()
    {
        flyiningMultiplier = 0.0f;
        flyVelocityYAsc = 0.1f;
    }

    /// <summary>
    /// Leaves ghost mode. It has no flying check and always restores the Skin body, animator,
    /// collider, gravity and boosters.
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
        BoostersController.Instance.boostersActive = true;
        BoostersController.Instance.CanUseMatches(true);

    }

    /// <summary>
    /// Enters or leaves water; a call that matches the current state does nothing. Entering sets
    /// swim gravity and water animations. Leaving restores running and jumps out.
    /// </summary>
    public void Underwater(bool swim)
    {
        if (swim && !swimming)
        {
            body.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            swimming = true;
            grounded = false;
            rigidbody2d.gravityScale = swimGravity;
            transform.Find("RoughCollider").gameObject.SetActive(false);
            BoostersController.Instance.CanUseMatches(false);

            anim.SetBool("running", false);
            anim.SetBool("jump", false);
            anim.SetBool("swimJump", false);
            anim.SetBool("swimming", true);

            // Input and boosters are blocked for 0.25 s after entering water.
            StartCoroutine(WaitAfterUnderwater());

        }
        else
        {
            if (!swim && swimming)
            {
                body.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                swimming = false;
                grounded = true;
                rigidbody2d.gravityScale = normalGravity;
                transform.Find("RoughCollider").gameObject.SetActive(true);
                transform.Find("BubblesParticleSystem").gameObject.SetActive(false);
                // The exit jump sets grounded back to false and launches upward, with the slope
                // bonus if the step conditions hold.
                Jump();
                BoostersController.Instance.CanUseMatches(true);

                anim.SetBool("running", true);
                anim.SetBool("swimming", false);
            }
        }
    }

    /// <summary>
    /// After 0.25 s it re-enables input unless dead, restores boosters and turns on bubbles.
    /// </summary>
    IEnumerator WaitAfterUnderwater()
    {
        NewController.Instance.enabled = false;
        BoostersController.Instance.boostersActive = false;
        yield return new WaitForSeconds(0.25f);
        if (!dead)
            NewController.Instance.enabled = true;
        BoostersController.Instance.boostersActive = true;
        anim.SetBool("running", false);
        transform.Find("BubblesParticleSystem").gameObject.SetActive(true);
    }

    /// <summary>
    /// Swimming propulsion with the same rules as Fly, but the sinking speed is capped at
    /// maxSwimVelocityYDesc (-10).
    /// </summary>
    void Swim()
    {
        if (rigidbody2d.velocity.x < playerSpeedX)
        {
            if (!wall)
            {
                rigidbody2d.AddForce(new Vector2(playerForceX, 0f), ForceMode2D.Force);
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

    /// <summary>
    /// Upward swim stroke that ramps like GhostJump from 0.3: about 3, 4, 5 and so on with max 10.
    /// </summary>
    public void SwimJump()
    {
        anim.SetBool("swimJump", true);
        if (swimmingMultiplier <= 1f)
        {
            swimVelocityYAsc =maxSwimVelocityYAsc*swimmingMultiplier;
            swimmingMultiplier += 0.1f;

        }
        else
        {
            swimVelocityYAsc = maxSwimVelocityYAsc * swimmingMultiplier;
        }
        rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, swimVelocityYAsc);

    }
    public void SwimJumpEnd()
    {
        swimmingMultiplier = 0.3f;
        swimVelocityYAsc = 0f;
        anim.SetBool("swimJump", false);
    }

    /// <summary>
    /// Plays the bonus animation and the happy sound, with no effect on movement.
    /// </summary>
    public void CollectBonusEmotions()
    {
        anim.SetTrigger("bonus");
        emotionSounds.PlaySound("happy");
    }

    /// <summary>
    /// Death by the enemy: removes the controller, lets the body tumble, resets the enemy and
    /// reports the loss 1.5 s later. The death stats are added before the dead check, so they are
    /// added on each call.
    /// </summary>
    public void Kill(bool moveAfterDeath)
    {
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfDeaths, 1);
            SteamAchivements.Instance.numberOfDeathsInRun += 1;
        }

        if (!dead)
        {


            // The controller is destroyed here, while the other death paths only disable it.
            Destroy(GetComponent<NewController>());
            playerSound.PlayDeathSound();
            dead = true;
            anim.SetBool("speedUp", false);
            anim.SetBool("running", false);
            anim.SetTrigger("dead");
            GetComponent<Collider2D>().sharedMaterial = null;
            // Clearing constraints frees rotation so the body can tumble; clearing the material
            // drops its friction settings.
            rigidbody2d.constraints = RigidbodyConstraints2D.None;
            // The enemy's stun and speed are reset. If it is off screen, it is brought back into
            // view.
            Enemy.Instance.stunned = false;
            Enemy.Instance.actualMoveSpeed = Enemy.Instance.defaultEnemySpeed;
            if (!Enemy.Instance.visible)
            {
                Enemy.Instance.MoveCloserToCameraView();

            }
            if (!moveAfterDeath)
            {
                rigidbody2d.bodyType = RigidbodyType2D.Static;
            }

            StartCoroutine(WaitAndDead(1.5f));
            // Disabling stops Update and FixedUpdate. Coroutines keep running on a disabled
            // component, so WaitAndDead still fires.
            enabled = false;
        }
    }
    /// <summary>
    /// Death that is not caused by the enemy. It is like Kill, but it disables rather than destroys
    /// the controller, reads a BoxCollider2D and hides the Skin body.
    /// </summary>
    public void KillNotByAMonster(bool moveAfterDeath)
    {
        if (SteamAchivements.Instance)
        {
            SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfDeaths, 1);
            SteamAchivements.Instance.numberOfDeathsInRun += 1;
        }

        if (!dead)
        {
            GetComponent<NewController>().enabled = false;
            playerSound.PlayDeathSound();
            dead = true;
            GetComponent<BoxCollider2D>().sharedMaterial = null;
            rigidbody2d.constraints = RigidbodyConstraints2D.None;
            Enemy.Instance.stunned = false;
            Enemy.Instance.actualMoveSpeed = Enemy.Instance.defaultEnemySpeed;
            if (!Enemy.Instance.visible)
            {
                Enemy.Instance.MoveCloserToCameraView();

            }
            if (!moveAfterDeath)
            {
                rigidbody2d.bodyType = RigidbodyType2D.Static;
            }
            transform.Find("Skin").gameObject.SetActive(false);

            StartCoroutine(WaitAndDead(1.5f));
            enabled = false;
        }
    }

    /// <summary>
    /// Runs at most once, guarded by fallingDown. In the tutorial it reloads from the menu after
    /// the wait; otherwise it calls FallDown.
    /// </summary>
    public IEnumerator WaitBeforeFallDown(float waitTime)
    {
        if (!fallingDown)
        {
            fallingDown = true;
            if (TutController.Instance)
            {
                playerSound.PlayDeathSound();
                yield return new WaitForSeconds(waitTime);
                GameControler.Instance.LoadSceneFromMenu();
            }
            else
            {
                yield return new WaitForSeconds(waitTime);
                FallDown();
            }

        }
    }

    /// <summary>
    /// Fall death. The body is frozen Static at once, and the loss is reported through WaitAndDead
    /// with no added delay. The fall stat is recorded besides the death count.
    /// </summary>
    public void FallDown()
    {
        if (!dead)
        {
            dead = true;
            playerSound.PlayDeathSound();
            GetComponent<BoxCollider2D>().sharedMaterial = null;
            rigidbody2d.constraints = RigidbodyConstraints2D.None;
            rigidbody2d.bodyType = RigidbodyType2D.Static;
            Enemy.Instance.stunned = false;

            if (!Enemy.Instance.visible)
            {
                Enemy.Instance.MoveCloserToCameraView();

            }
            if (SteamAchivements.Instance)
            {
                SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfDeaths, 1);
                SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfDeathByFalling, 1);
                SteamAchivements.Instance.numberOfDeathsInRun += 1;
            }

            StartCoroutine(WaitAndDead(0));
            enabled = false;
        }
    }
    /// <summary>
    /// Death by a hole. The rough collider is turned off and rotation is freed, but the body type
    /// is left unchanged, and the loss is reported after 1 s.
    /// </summary>
    public void EatenByHole()
    {
        if (!dead)
        {
            if (SteamAchivements.Instance)
            {
                SteamAchivements.Instance.AddSteamStat(SteamAchivements.StatId.NumberOfDeaths, 1);
                SteamAchivements.Instance.numberOfDeathsInRun += 1;
            }
            Debug.Log("EatenByHole");

            dead = true;
            transform.Find("RoughCollider").gameObject.SetActive(false);
            rigidbody2d.constraints = RigidbodyConstraints2D.None;
            if (!Enemy.Instance.visible)
            {
                Enemy.Instance.MoveCloserToCameraView();

            }
            // Sets BoostersController's matchesActive flag before the delayed loss.
            boostersControllerScript.matchesActive = true;
            StartCoroutine(WaitAndDead(1f));
            enabled = false;
        }
    }

    /// <summary>
    /// Single hand-off point from every death path to GameControler, after the given delay.
    /// </summary>
    IEnumerator WaitAndDead(float waitTime)
    {

        yield return new WaitForSeconds(waitTime);
        GameControler.Instance.Loose();
    }

    /// <summary>
    /// Maps grounded, wall, speed and hurt to exclusive animator flags. On the ground against a
    /// wall, climbing shows only below 2 units per second; above that, running shows.
    /// </summary>
    void AnimationController()
    {
        if (grounded)
        {
            if (wall)
            {
                if (rigidbody2d.velocity.x < 2f)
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
            else
            {
                anim.SetBool("running", true);
                anim.SetBool("jump", false);
                anim.SetBool("climbing", false);

            }
        }
        else
        {
            if (wall)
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
        // The hurt and sad flags follow the hurt state every running physics step.
        if (!hurt)
        {
            anim.SetBool("hurt", false);
            anim.SetBool("sad", false);
        }
        else
        {
            anim.SetBool("hurt", true);
            anim.SetBool("sad", true);
        }
    }

    /// <summary>
    /// Tilts the ghost body along its velocity direction, clamped to 40 degrees either way. For
    /// example, a velocity of (10, 10) gives 45, which is drawn as 40.
    /// </summary>
    void AnimationControllerFlying()
    {
        Vector2 velocity = rigidbody2d.velocity;
        flyAngle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
        if (flyAngle > 40f)
        {
            flyAngle = 40f;
        }
        else if (flyAngle < -40f)
        {
            flyAngle = -40f;
        }

        body.transform.rotation = Quaternion.AngleAxis(flyAngle, Vector3.forward);
    }

}
