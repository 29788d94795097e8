/*
 * Drives the physics side of a 2D platformer character through a singleton instance. While moving
 * and neither flying nor swimming, FixedUpdate refreshes the grounded flag by raycast and eases
 * horizontal velocity toward a target speed. Jump, DoubleJump and Climb are public entry points
 * that overwrite only the vertical velocity. The slope angle and the jumped flag are copied into
 * the PlayerAbilities singleton, so the two components share those values. rbody is fetched in
 * Start, so the movement methods rely on Start having run first.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance, set in OnEnable by the first copy that enables.
    /// </summary>
    private static PlayerMovement instance = null;
    public static PlayerMovement Instance
    {
        get
        {
            return instance;
        }
    }

    public bool flying = false;
    [HideInInspector]
    public Rigidbody2D rbody;
    [Space(15)]
    public bool onGround = true;
    public bool swimming = false;
    [Space(15)]
    public bool jumped = false;
    public bool doubleJumpAllowed = false;
    public bool byTheWall = false;
    public bool onTheSlope = false;
    [Space(15)]
    public bool runningFast = false;
    [Space(15)]
    public bool usingFartDash = false;
    public bool usingFartJump = false;
    [Space(15)]
    public bool hurt = false;
    private int hurtCounter = 0;
    public bool dead = false;
    public bool moving = true;
    [Space(15)]
    public float defaultGravity = 11f;
    public float swimGravity = 2f;
    [Space(15)]
    public float groundAngle = 0;
    [Space(15)]
    public float defaultMoveSpeed = 10.5f;
    public float targetMoveSpeed = 10.5f;
    public float hurtMoveSpeed = 3f;
    [Space(15)]
    public float climbingSpeed = 7f;
    public float jumpSpeed = 32f;
    [Space(15)]
    public float maxFlySpeedUp = 17f;
    public float maxFlySpeedDown = -15f;
    [Space(15)]
    public float maxSwimmingSpeedUp = 11f;
    public float maxSwimmingSpeedDown = -11f;
    [Space(15)]
    public float jumpSpeedSwimming = 10.5f;
    public float jumpSpeedFlying = 10.5f;

    [Space(15)]
    public float fartJumpSpeedY = 30;
    [Space(15)]
    public float fartDashSpeedX = 20;
    public float fartDashSpeedY = 25;

    /// <summary>
    /// SmoothDamp time in seconds for horizontal speed changes; smoothRef carries the damping
    /// velocity from one FixedUpdate to the next.
    /// </summary>
    private float smoothSpeed = 0.05f;
    private float smoothRef;
    public LayerMask groundLayer;
    /// <summary>
    /// Rays reach 1 unit below the two probe points, and only colliders in groundLayer count.
    /// </summary>
    private float groundRayLength = 1f;


    private void OnEnable()
    {
        // A second instance destroys its whole GameObject, not just this component, so the first
        // one stays the Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    } //singleton



    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();

    }

    private void FixedUpdate()
    {
        if (moving)
        {
            // Flying and swimming skip both the ground check and Move, leaving onGround at its
            // last value.
            if (!flying && !swimming)
            {
                onGround = GroundCheck();
                Move();
            }
        }
    }

    private bool GroundCheck()
    {
        // Two probes, 0.4 left and 0.8 right of the pivot, so the player counts as grounded when
        // either one is over ground.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);
        RaycastHit2D secondHit = Physics2D.Raycast(new Vector2(transform.position.x + 0.8f, transform.position.y), -Vector2.up, groundRayLength, groundLayer);

        Debug.DrawRay(new Vector2(transform.position.x - 0.4f, transform.position.y), -Vector2.up, Color.blue);
        Debug.DrawRay(new Vector2(transform.position.x + 0.8f, transform.position.y), -Vector2.up, Color.cyan);

        if (hit || secondHit)
        {
            // Slope angle comes from the left ray's normal: a flat normal (0,1) gives atan2(0,1) =
            // 0°, and a 45° surface with normal (0.71,0.71) gives 45°. Abs makes left and right
            // slopes give the same value.
            groundAngle = Mathf.Abs(Mathf.Atan2(hit.normal.x, hit.normal.y) * Mathf.Rad2Deg);
            PlayerAbilities.Instance.groundAngle = groundAngle;

          
            // jumped clears only while falling, so rays that still touch ground in the first
            // frames after Jump don't undo it.
            if (rbody.velocity.y < 0)
            {
                jumped = false;
                PlayerAbilities.Instance.jumped = jumped;
            }
            return true;
        }
        else return false;
    }


    private void Move()
    {

           if (!byTheWall && !usingFartDash)
            {
                // Eases x velocity toward targetMoveSpeed over about 0.05 s and keeps y. Against a
                // wall or during a fart dash, x velocity is not touched here.
                float newSpeed = Mathf.SmoothDamp(rbody.velocity.x, targetMoveSpeed, ref smoothRef, smoothSpeed);
                rbody.velocity = new Vector2(newSpeed, rbody.velocity.y);
            }
            else
            {
                print("sciana");
            }
      
    }

    public void Jump()
    {
        onGround = false;
        jumped = true;
        doubleJumpAllowed = true;
 
        // Steep ground (over 12°) or the onTheSlope flag gives a 20% stronger jump: 32 × 1.2 =
        // 38.4.
        if (onTheSlope || groundAngle > 12)
        {
            rbody.velocity = new Vector2(rbody.velocity.x, jumpSpeed * 1.2f);
        }
        else
        {
            rbody.velocity = new Vector2(rbody.velocity.x, jumpSpeed);
        }
    }

    public void DoubleJump()
    {
        // Consumes the double jump granted by Jump; its height ignores slopes.
        doubleJumpAllowed = false;
        jumped = true;
        onGround = false;
        rbody.velocity = new Vector2(rbody.velocity.x, jumpSpeed);
    }

    public void Climb()
    {
            // Sets the upward speed once per call, so a climb lasts only while something keeps
            // calling this.
            rbody.velocity = new Vector2(rbody.velocity.x, climbingSpeed);
    }

}
