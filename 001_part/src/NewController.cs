/*
 * Turns keyboard and gamepad input into player moves and booster uses on every frame while the
 * game is not paused. Start caches the PlayerAbilities singleton and reads four key bindings from
 * PlayerPrefs by name. SetupPad is called from outside; it stores a pad and its four button
 * bindings and marks the pad as connected. Update then takes one of two branches. With a pad
 * connected it accepts the bound keys, the pad buttons and left-stick flicks; without one it reads
 * the keys only. The jump key and jump button are also copied into PlayerAbilities, so that class
 * sees the same bindings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class NewController : MonoBehaviour
{


    private PlayerAbilities playerAbilities;

    private KeyCode jumpKey;
    private KeyCode slowEnemyKey;
    private KeyCode fartyJumpKey;
    private KeyCode fartyDashKey;
    /// <summary>
    /// Set only by SetupPad, and read only while padIsConnected is true; passing a null pad to
    /// SetupPad clears the flag but leaves this field as it was.
    /// </summary>
    [HideInInspector] public InputDevice pad;
    /// <summary>
    /// Pad controls bound in SetupPad and looked up only in the connected branch of Update.
    /// </summary>
    private InputControlType jumpPad;
    private InputControlType fartyJumpPad;
    private InputControlType fartyDashPad;
    private InputControlType slowEnemyPad;
    /// <summary>
    /// Chooses the branch in Update; it starts false, so the keyboard-only branch runs until
    /// SetupPad receives a non-null pad.
    /// </summary>
    public bool padIsConnected;

    /// <summary>
    /// Set in Awake; a second NewController that wakes while one exists destroys its own GameObject
    /// and leaves this reference unchanged.
    /// </summary>
    private static NewController instance = null;
    public static NewController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);

        }
        else
        {
            instance = this;
        }


    }
	// Use this for initialization
	void Start()
    {
     
        // Cached once and used for every state check in Update, so PlayerAbilities must have set
        // its own instance by the time Start runs.
        playerAbilities = PlayerAbilities.Instance;
        SetupKeyboardKeys();
    }


	void SetupKeyboardKeys()
	{
        // Each binding is stored as a KeyCode name, for example "Space" parses to KeyCode.Space;
        // Enum.Parse throws if the stored text is not a KeyCode name, and the remaining bindings
        // then stay unset.
        slowEnemyKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("SlowEnemy"));
        fartyJumpKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyJump"));
        fartyDashKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FartyDash"));
        
        jumpKey = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Jump"));

        // Only the jump key is handed to PlayerAbilities; the three booster keys stay local to
        // this class.
        PlayerAbilities.Instance.jumpKey = jumpKey;
    }

    /// <summary>
    /// A null pad only marks the pad as disconnected; a non-null pad replaces the stored one and
    /// reloads its bindings, so this can be called again when the active pad changes.
    /// </summary>
    public void  SetupPad (InputDevice _pad)
    {
		//currently used pad which is passed from somewhere
		if (_pad != null) {

			pad = _pad;

			padIsConnected = true;


            print(pad.Name);

            // Assign buttons from the singleton to this functions to differ DS3, 360 etc etc
            if(ControlManagerPadKeys.Instance)
            {
                jumpPad = ControlManagerPadKeys.Instance.jumpPad;
                fartyJumpPad = ControlManagerPadKeys.Instance.fartyJumpPad;
                fartyDashPad = ControlManagerPadKeys.Instance.fartyDashPad;
                slowEnemyPad = ControlManagerPadKeys.Instance.slowEnemyPad;
            }
            else
            {
                // Without that singleton a fixed layout is used: Action1 jumps, and D-pad up,
                // right and left trigger the power jump, dash and slow-enemy boosters.
                jumpPad = InputControlType.Action1;
                fartyJumpPad = InputControlType.DPadUp;
                fartyDashPad = InputControlType.DPadRight;
                slowEnemyPad = InputControlType.DPadLeft;
            }
            // As in SetupKeyboardKeys, only the jump binding is shared with PlayerAbilities.
            PlayerAbilities.Instance.jumpPad = jumpPad;


        }
        else
        {
			padIsConnected = false;
        }

    }


    void Update()
	{
	    // While paused no input is read, so a press that starts during the pause is not seen as a
	    // press afterwards, though a jump key still held is seen by the GetKey check.
	    if (!PauseGame.Instance.gamePaused)
        {

#region Gamepad used

            // In this branch the bound keys still work alongside the pad, because every check ORs
            // the key with the matching pad control.
            if (padIsConnected)
			{
                // On the press frame, outside climbing, a plain jump needs grounded or
                // not-yet-jumped and not swimming; otherwise a double jump needs the doubleJump
                // flag. Flying and swimming then each start their own coroutine, whichever jump
                // was chosen.
                if (Input.GetKeyDown(jumpKey) || (pad.GetControl(jumpPad).WasPressed))
				{
	                if (!playerAbilities.climbing)
	                {
	                    if ((playerAbilities.grounded || !playerAbilities.jumped) && !playerAbilities.swimming)
	                    {

	                        playerAbilities.Jump();
	                    }
	
	                    else if ((!playerAbilities.grounded || playerAbilities.jumped) && playerAbilities.doubleJump)
	                    {
	
	                        // Also reached while swimming: the first test fails on swimming alone,
	                        // so with grounded false or jumped true and doubleJump set, a double
	                        // jump is made.
	                        playerAbilities.DoubleJump();
	                    }
	                }
	
	                if (playerAbilities.flying)
	                {
	
	                    playerAbilities.StartCoroutine("GhostJump");
	                }
	
	                if (playerAbilities.swimming)
	                {
	
	                    playerAbilities.StartCoroutine("SwimJump");
	                }
	
	            }
	
	            // Constantly do this at every frame as long as press
				if (Input.GetKey(jumpKey) || (pad.GetControl(jumpPad).IsPressed))
	            {
	                // GetKey is also true on the press frame, so a swimming or flying player gets
	                // the direct SwimJump or GhostJump call in the same frame the coroutine of
	                // that name was started. Climb is started again on every held frame for as
	                // long as climbing stays false.
	                if (playerAbilities.wall && !playerAbilities.flying && !playerAbilities.swimming && !playerAbilities.climbing)
	                {
	
	                    playerAbilities.StartCoroutine("Climb");
	                }
	
	                else if (playerAbilities.swimming)
	                {
	
	                    playerAbilities.SwimJump();
	                }
	
	                else if (playerAbilities.flying)
	                {
	
	                    playerAbilities.GhostJump();
	                }
	            }

				// Release ends only a swim or ghost jump; a ground jump or climb is not ended
				// here.
				if (Input.GetKeyUp(jumpKey) || (pad.GetControl(jumpPad).WasReleased))
	            {

	                if (playerAbilities.swimming)
	                {
	                    playerAbilities.SwimJumpEnd();
	                }
	
	                else if (playerAbilities.flying)
	                {
	                    playerAbilities.GhostJumpEnd();
	                }
	            }
#endregion

#region continue gamepad
				// The stick part fires only on the frame LeftStickY crosses 0.5 upward, for
				// example LastValue 0.3 and Value 0.8; holding it at 0.9 on the next frame fires
				// nothing, so one flick gives one power jump.
				if (Input.GetKeyDown(fartyJumpKey) || (pad.GetControl(fartyJumpPad).WasPressed)
				    || (pad.LeftStickY.LastValue < 0.5f && pad.LeftStickY.Value > 0.5f) )
	            {
	
	                BoostersController.Instance.UsePowerJump();
	            }
	
				// The same edge test on LeftStickX to the right, so each rightward crossing dashes
				// once.
				if (Input.GetKeyDown(fartyDashKey) || (pad.GetControl(fartyDashPad).WasPressed)
				    || (pad.LeftStickX.LastValue < 0.5f && pad.LeftStickX.Value > 0.5f) )
	            {
	
	                BoostersController.Instance.UsePowerDash();
	            }
	
		        // Left stick slow: fires on the frame the stick crosses -0.5 downward, that is when it
		        // is pushed to the left.
		        if ((Input.GetKeyDown (slowEnemyKey) || pad.GetControl(slowEnemyPad).WasPressed 
		            || (pad.LeftStickX.LastValue > -0.5f && pad.LeftStickX.Value < -0.5f)))
		        {
	
		            BoostersController.Instance.UseSlowEnemy ();
		        }
			}
#endregion


            else

            {
#region Keyboard used

				//Keyboard is used for the input
               // if z key was depressed and was not falling nor jumping - perform jump per one key stroke
                if (Input.GetKeyDown(jumpKey))
                {
			
                    //  if z key is depressed or doubleJump condition is fullfilled,     jump

                    if (!playerAbilities.climbing)
                    {
                        if ((playerAbilities.grounded || !playerAbilities.jumped) && !playerAbilities.swimming)
                        {

                            playerAbilities.Jump();
                        }
                        // if the player is already in the air (grounded == false), but he has not jumped yet after falling to the ground,
                        // then he can do a jump
                        else if ((!playerAbilities.grounded || playerAbilities.jumped) && playerAbilities.doubleJump)
                        {

                            playerAbilities.DoubleJump();
                        }
                    }

                    if (playerAbilities.flying)
                    {

                        playerAbilities.StartCoroutine("GhostJump");
                    }

                    if (playerAbilities.swimming)
                    {
                        playerAbilities.StartCoroutine("SwimJump");
                    }

                }

                // The held-key handling matches the pad branch, including the double swim or ghost
                // call on the press frame.
                if (Input.GetKey(jumpKey))
                {


                    if (playerAbilities.wall && !playerAbilities.flying && !playerAbilities.swimming && !playerAbilities.climbing)
                    {

                        playerAbilities.StartCoroutine("Climb");
                    }

                    else if (playerAbilities.swimming)
                    {

                        playerAbilities.SwimJump();
                    }

                    else if (playerAbilities.flying)
                    {

                        playerAbilities.GhostJump();
                    }
                }

                if (Input.GetKeyUp(jumpKey))
                {
                    if (playerAbilities.swimming)
                    {
                        playerAbilities.SwimJumpEnd();
                    }

                    else if (playerAbilities.flying)
                    {
                        playerAbilities.GhostJumpEnd();
                    }
                }

                // Boosters here respond to their keys only; this branch has no stick edge test.
                if (Input.GetKeyDown(fartyJumpKey))
                {

                    BoostersController.Instance.UsePowerJump();
                }

                if (Input.GetKeyDown(fartyDashKey))
                {

                    BoostersController.Instance.UsePowerDash();
                }

                if (Input.GetKeyDown(slowEnemyKey))
                {

                    BoostersController.Instance.UseSlowEnemy();
                }
#endregion
            }
		}

	}
}
