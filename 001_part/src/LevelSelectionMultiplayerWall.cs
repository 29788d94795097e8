/*
 * Menu wall that highlights through the Animator's "Active" bool while hovered and, when clicked,
 * sends the camera to multiplayer level selection unless the pad is up.
 */
using UnityEngine;

public class LevelSelectionMultiplayerWall : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnMouseOver()
    {
        // This runs on every hovered frame, so the highlight also clears if the screen or pad
        // state changes mid-hover.
        if (WhichScreen.Instance.currentScreen != WhichScreen.ScreenName.multiplayerLevelSelection && !MainMenuCameraController.Instance.padIsUp)
        {
            anim.SetBool("Active", true);
        }
        else
        {
            anim.SetBool("Active", false);
        }
    }

    void OnMouseExit()
    {
        anim.SetBool("Active", false);
    }

    void OnMouseDown()
    {
        if (!MainMenuCameraController.Instance.padIsUp)
        {
            MainMenuCameraController.Instance.GoToLevelSelectionMultiplayer();
        
            ClickSound.Instance.ClickButton();
        }
    }
}
