/*
 * Drives a chasing monster that moves right along x toward the object tagged Player, with one
 * instance reachable through a static accessor. Each physics step moves it at actualMoveSpeed. In
 * omnomus mode it also tracks the player's height and runs the open-mouth, slow-down and jaw-close
 * sequence from the x gap to the player. Public coroutines (Stunned, StopEnemy, SlowEnemy,
 * EnemyKillPlayer) override that speed or state through the shared fields actualMoveSpeed,
 * stunned, stopped and playerEaten. SpeedChange resets the base speed the movement returns to, and
 * the sound methods play clips or growls.
 */
using System.Collections;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Chooses between the two branches of FixedUpdate: true runs the full chase with height
    /// tracking, attacks and stuns, false only moves right with a simpler catch-up rule; it also
    /// decides whether the growl component is looked up in Start.
    /// </summary>
    public bool omnomus = true;
    public float actualMoveSpeed = 8f;
    /// <summary>
    /// Base speed that the movement logic returns to after each slow-down; set from actualMoveSpeed
    /// in Awake and replaced by SpeedChange.
    /// </summary>
    [HideInInspector]
    public float defaultEnemySpeed;
    [HideInInspector]
    public float defaultEnemySpeedOld;
    private Vector3 velocity; // velocity used for regular enemy movement
    private GameObject player;
    private float velocityY;
    private float VelocityStunned;
    /// <summary>
    /// SmoothDamp velocity state for the speed easing in ChangeEnemySpeedWhenAttacking.
    /// </summary>
    private float speedVelocity;
    private float smoothTime = 0.5f;
    private bool speedChanged = false;
    [HideInInspector]
    public bool stunned;
    private float distanceToPlayer;
    [HideInInspector]
    public Animator anim;
    private bool playerEaten;
    private GameObject takingPictureMonster;
    private Animator takingPictureMonsterAnimator;
    private PlayerAbilities playerScript;
    private static Enemy instance = null;
    private AudioSource[] audioSource;
    private EnemyGrowlSounds enemyGrowlSounds;
    public float secsBeforeCloseJaws = 1f;
    public bool moveRight = true;
    public float openMouthDistance = 6f;
    [HideInInspector]
    public bool enemyCanKill;
    public float slowDownWOpenMouthValue = 0.5f;
    /// <summary>
    /// True from the start of the attack slow-down until the player leaves the open-mouth range or
    /// the jaw closes; while true, FixedUpdate does not snap the speed back to default and the
    /// attack coroutine does nothing when started again.
    /// </summary>
    private bool slowedDownBeforeCloseJaw;
    /// <summary>
    /// False during the first phase of the attack coroutine, holding back the jaw-close trigger.
    /// </summary>
    private bool canCloseJaw = true;
    public float speedWhenPlayerIsMovingSlow = 3f;
    [HideInInspector]
    public bool visible;
    private Camera mainCamera;
    public Vector3 screenPoint;
    [HideInInspector]
    public bool stopped;

    public static Enemy Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Keeps a single instance: a second Enemy destroys its whole GameObject and returns before
        // touching the static reference or the speeds.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        defaultEnemySpeed = defaultEnemySpeedOld = actualMoveSpeed;
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<PlayerAbilities>();
        audioSource = GetComponents<AudioSource>();
        anim = gameObject.GetComponent<Animator>();
        // The growl component is only looked up in omnomus mode, so the Growl methods depend on
        // that mode.
        if (omnomus)
        {
            enemyGrowlSounds = transform.Find("EnemyGrowlSound").GetComponent<EnemyGrowlSounds>();
        }
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void Update()
    {
        // Viewport x is 0 at the left screen edge, so visible stays true until the monster is more
        // than a tenth of the view width off the left side; MoveCloserToCameraView reads the same
        // screenPoint.
        screenPoint = mainCamera.WorldToViewportPoint(transform.position);
        visible = screenPoint.x > -0.1f;
    } 
    void FixedUpdate()
    {
        if (omnomus)
        {
            // Movement pauses while stunned (the Stunned coroutine moves it instead), while
            // stopped, when moveRight is false, and while the player object is inactive.
            if (!stunned && !stopped && moveRight)
            {
                if (player.activeSelf)
                {
                    // Positive when the player is ahead to the right; e.g. player at x 30 and
                    // monster at 5 gives 25.
                    distanceToPlayer = player.transform.position.x - transform.position.x;
                    if (enemyCanKill && !playerScript.dead)
                    {
                        //slow down speed when context based eating
                        if (distanceToPlayer < 40f && distanceToPlayer > 20f)
                        {
                            // Between 20 and 40 units behind, the monster runs at playerSpeedX
                            // plus 5, e.g. 12 for a playerSpeedX of 7.
                            actualMoveSpeed = playerScript.playerSpeedX + 5;
                        }
                        else if (!slowedDownBeforeCloseJaw)
                        {
                            //go back to normal speed after slowing down for context based eating    
                            actualMoveSpeed = defaultEnemySpeed;
                        }
                    }

                    // Once EnemyKillPlayer has set playerEaten, the attack and jaw animation logic
                    // stops but movement continues.
                    if (!playerEaten)
                    {
                        if (enemyCanKill)
                        {
                            // Within openMouthDistance (6 by default) the mouth opens; at exactly
                            // that distance neither branch runs, so the previous state holds.
                            if (distanceToPlayer < openMouthDistance)
                            {
                                anim.SetBool("attack", true);
                                // This starts a coroutine every physics step inside the range.
                                // Only the first one does anything, because
                                // slowedDownBeforeCloseJaw is checked at its start. It is started
                                // by name so that SlowEnemy can stop it.
                                if(!playerScript.dead)
                                    StartCoroutine("ChangeEnemySpeedWhenAttacking");
                                else
                                {
                                    // With the player already dead the monster keeps its default
                                    // speed instead of easing toward the player.
                                    actualMoveSpeed = defaultEnemySpeed;
                                }
                            }
                            else if (distanceToPlayer > openMouthDistance)
                            {
                                anim.SetBool("attack", false);
                                slowedDownBeforeCloseJaw = false;
                            }
                            // Below -4 means the player is more than 4 units behind the monster,
                            // so it has been passed over; canCloseJaw holds this back until the
                            // first phase of the attack coroutine ends.
                            if (distanceToPlayer < -4f && canCloseJaw)
                            {
                                anim.SetTrigger("jawClose");
                                slowedDownBeforeCloseJaw = false;
                            }
                        }
                        else
                        {
                            // A monster that cannot kill keeps its mouth open.
                            anim.SetBool("attack", true);
                        }
                    }
                    //use velocity for normal movement 
                    if (!speedChanged)
                    {
                        velocity = new Vector3(actualMoveSpeed, 0, 0);
                    }
                    transform.Translate(velocity * Time.deltaTime);
                    // Follows the player's y plus 1, with a smoothing time of 0.5s. velocityY
                    // carries the SmoothDamp state between steps.
                    float newPosY = Mathf.SmoothDamp(gameObject.transform.position.y, player.transform.position.y + 1, ref velocityY, smoothTime);
                    transform.position = new Vector3(gameObject.transform.position.x, newPosY, gameObject.transform.position.z);

                }
            }
        }
        else
        {
            // This branch ignores stunned and has no attack logic or height tracking; it catches
            // up at playerSpeedX plus 3 in the 20 to 40 band.
            if (!stopped && moveRight)
            {
                if (player.activeSelf)
                {
                    distanceToPlayer = player.transform.position.x - transform.position.x;
                 
                        //slow down speed when context based eating
                        if (distanceToPlayer < 40f && distanceToPlayer > 20f)
                        {
                            actualMoveSpeed = playerScript.playerSpeedX + 3;
                        }
                        else
                        {
                            actualMoveSpeed = defaultEnemySpeed;
                        }

                    //use velocity for normal movement 
                    velocity = new Vector3(actualMoveSpeed, 0, 0);
                    transform.Translate(velocity * Time.deltaTime);

                }
            }
        }
    }

    /// <summary>
    /// First eases the speed toward a target tied to the player's x velocity for up to
    /// secsBeforeCloseJaws seconds, leaving early if the player gets more than 4 units ahead. It
    /// then lets the jaw close and eases back toward defaultEnemySpeed for one second.
    /// </summary>
    IEnumerator ChangeEnemySpeedWhenAttacking()
    {
        if (!slowedDownBeforeCloseJaw)
        {

            canCloseJaw = false;
            slowedDownBeforeCloseJaw = true;
            float timer = 0;
            while (timer < secsBeforeCloseJaws)
            {
                if (distanceToPlayer > 4)
                {
                    break;
                }
                float targetSpeed;
                // A player faster than 7 gives a target of 60% of its speed, e.g. 10 gives 6; a
                // slower one gives its speed plus speedWhenPlayerIsMovingSlow, e.g. 5 plus 3 gives
                // 8.
                if (playerScript.rigidbody2d.velocity.x > 7f)
                {
                    targetSpeed = playerScript.rigidbody2d.velocity.x * 0.6f;
                }
                else
                {
                    targetSpeed = playerScript.rigidbody2d.velocity.x + speedWhenPlayerIsMovingSlow;
                }
                actualMoveSpeed = Mathf.SmoothDamp(actualMoveSpeed, targetSpeed, ref speedVelocity, slowDownWOpenMouthValue);

                yield return null;
                // The timer advances after the yield, so each loop pass covers one frame.
                timer += Time.deltaTime;

            }
            canCloseJaw = true;
            timer = 0;
            // speedVelocity is shared with the first loop, so the easing continues without a jump.
            while (timer < 1)
            {

                actualMoveSpeed = Mathf.SmoothDamp(actualMoveSpeed, defaultEnemySpeed, ref speedVelocity, 2);

                yield return null;
                timer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Kills the player unless already dead and hides its visible sprite (Ghost when flying, Skin
    /// otherwise). In the tutorial it reloads after one second; it also fades the music and sets
    /// playerEaten to end further attack animation logic.
    /// </summary>
    public IEnumerator EnemyKillPlayer()
    {
        //only kill player if player didnt die already
        if (!playerScript.dead)
        {
            playerScript.Kill(false);
        }
        //disable the players sprite so we can enable enemy sprite where player died
        if (PlayerAbilities.Instance.flying)
        {
            player.transform.Find("Ghost").gameObject.SetActive(false);

        }
        else
        {
            player.transform.Find("Skin").gameObject.SetActive(false);
        }

        if (GameControler.Instance.tutorial)
        {
            yield return new WaitForSeconds(1.0f);
            GameControler.Instance.LoadSceneFromMenu();
        }

        if (Music.Instance != null)
        {
            Music.Instance.StartCoroutine("VolumeDown");
        }

        playerEaten = true;

        yield return null;
    }

    /// <summary>
    /// Lowers the speed by 0.5 per frame for enemySlowTime seconds and moves the monster itself,
    /// since FixedUpdate skips omnomus movement while stunned; from 8 it reaches 0 in 16 frames.
    /// Ends early if the player dies, then restores the base speed.
    /// </summary>
    public IEnumerator Stunned(float enemySlowTime)
    {
        stunned = true;
        anim.SetBool("Stunned", true);
        float timer = 0;
        while (timer < enemySlowTime)
        {
            if (actualMoveSpeed >= 0)
            {
                actualMoveSpeed -= 0.5f;
                } else actualMoveSpeed = 0;
            velocity = new Vector3(actualMoveSpeed, 0, 0);
            transform.Translate(velocity * Time.deltaTime);
            if (playerScript.dead)
            {
                break;
            }
            yield return null;
            timer += Time.deltaTime;
        }

        actualMoveSpeed = defaultEnemySpeed;
        stunned = false;
        anim.SetBool("Stunned", false);
    }

    /// <summary>
    /// Sets stopped, which halts FixedUpdate movement, then winds actualMoveSpeed down with a
    /// growing multiplier inside one pass of the loop before fixing it at 0.
    /// </summary>
    public IEnumerator StopEnemy()
    {
        
        stopped = true;
        float multiplier = 2;
        float speed = actualMoveSpeed;
        while(speed>0f)
        {
            multiplier *= 1.1f;
            speed = actualMoveSpeed;
            actualMoveSpeed -= Time.deltaTime * multiplier;
        }
        actualMoveSpeed = 0f;
        yield return null;
    }

    /// <summary>
    /// Steps a trial position right by 3, then 4, 5 and so on, projecting it each time, until its
    /// viewport x reaches -0.1, then moves the monster there; three steps move it 3+4+5=12 units.
    /// </summary>
    public void MoveCloserToCameraView()
    {
        float distX = -3f;
        Vector3 vec = transform.position;
       while(screenPoint.x < -0.1f)
        {
            print(screenPoint.x);
            vec = new Vector3(vec.x - distX, vec.y, vec.z);
            distX -= 1;
            screenPoint = mainCamera.WorldToViewportPoint(vec); ;
        }
        transform.position = vec;
    }

    void Bite()
    {
        // The first AudioSource on the object plays here and the second in Crunch, so component
        // order matters.
        audioSource[0].Play();
    }

    void Crunch()
    {
        audioSource[1].Play();
    }

    void GrowlBite()
    {
        // Needs the growl component, which Start finds only in omnomus mode.
        enemyGrowlSounds.BiteSound();
    }

    void GrowlCrunch()
    {
        enemyGrowlSounds.ChewSound();
    }

    //!!!CALLED throughout animations 

    public void GrowlOpenMouth()
    {
        enemyGrowlSounds.OpenMouthSound();
    }

    void GrowlcloseMouth()
    {
        enemyGrowlSounds.StartCoroutine("CloseMouthSound");
    }

    /// <summary>
    /// 999 restores the starting speed from Awake; any other value becomes the new base.
    /// actualMoveSpeed itself only changes when FixedUpdate or a coroutine next falls back to
    /// defaultEnemySpeed.
    /// </summary>
    public void SpeedChange(float speed)
    {
            if(speed != 999)
            defaultEnemySpeed = speed;
            else
            {
                defaultEnemySpeed = defaultEnemySpeedOld;
            }
    }

    /// <summary>
    /// Cancels any attack slow-down, then halves the speed every frame for one second, e.g. 8
    /// becomes 4, 2, 1 and so on, before restoring the base speed.
    /// </summary>
    public IEnumerator SlowEnemy()
    {
        // The attack coroutine is started by this name, so this stops it; the jaw it held shut is
        // let go.
        StopCoroutine("ChangeEnemySpeedWhenAttacking");
        canCloseJaw = true;
        float timer = 0;
        while(timer < 1)
        {
            actualMoveSpeed = actualMoveSpeed / 2;
            yield return null;
            timer += Time.deltaTime;
        }
        actualMoveSpeed = defaultEnemySpeed;
    }

    public void OnWin()
    {
        // Pulls the monster up to 20 units behind a player who is more than 20 ahead, so it stays
        // close for the win scene.
        if(PlayerAbilities.Instance.transform.position.x - transform.position.x > 20f && !stopped)
            transform.position = new Vector2(PlayerAbilities.Instance.transform.position.x - 20f, transform.position.y);
        // Growls only in omnomus mode, where the growl component exists.
        if(omnomus)
            GrowlOpenMouth();
    }

}
