/*
 * Holds the pad buttons for jump, farty jump, farty dash and slowing the enemy in one object that
 * survives scene loads. A second copy destroys its own GameObject in Awake, so the values of the
 * first copy stay in use.
 */
using UnityEngine;
using InControl;

/// <summary>
/// Keeps the pad bindings chosen in the settings (ControlManager) for the levels.
/// </summary>
public class ControlManagerPadKeys : MonoBehaviour
{
    public static ControlManagerPadKeys Instance { get { return instance; } }
    static ControlManagerPadKeys instance = null;

    public InputControlType jumpPad = InputControlType.Action1;
    public InputControlType fartyJumpPad = InputControlType.DPadUp;
    public InputControlType fartyDashPad = InputControlType.DPadRight;
    public InputControlType slowEnemyPad = InputControlType.DPadLeft;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }
}
