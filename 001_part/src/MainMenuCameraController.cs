/*
 * Drives the main menu camera rig between menu screens, mostly by setting bools and triggers on
 * the rig's own Animator. A second Animator on its first child and the child Camera's culling mask
 * handle the Doodlers room. UI buttons call the GoTo methods to start a transition, animation
 * events call the Screen methods to record the current and previous screen in WhichScreen, and
 * SetAllBoolsToFalse clears the transition bools between screens. While mouse movement is on, the
 * Animator is switched off and LevelsCameraMovement moves the camera. Leaving that mode first
 * glides the rig back near levelsCameraPosition and then switches the Animator on again. The first
 * rig to wake is kept as the static Instance.
 */
using System.Collections;
using UnityEngine;

public class MainMenuCameraController : MonoBehaviour
{
    /// <summary>
    /// Set by the first rig to run Awake; later copies destroy their GameObject and leave it
    /// unchanged.
    /// </summary>
    private static MainMenuCameraController instance = null;
    public static MainMenuCameraController Instance { get { return instance; } }

    #region OnStart

    #region private variables

    private Camera cam;
    /// <summary>
    /// Culling mask as configured before any change, captured in Awake so HideDoodlersRoom and
    /// SetNormalCullingMask can restore it after ShowDoodlersRoom narrows it.
    /// </summary>
    private int oldCullingMask;

    #endregion

    private void Awake()
    {
        //Basic Singleton
        if (instance != null && instance != this)
        {
            // Destroy only takes effect at the end of the frame, so the return is what stops the
            // copy from running the setup below and touching the shared singletons.
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        // The rig's Animator and LevelsCameraMovement sit on this GameObject; mouse-driven
        // movement starts off so the Animator owns the camera at first.
        anim = GetComponent<Animator>();
        mouseCameraMovement = GetComponent<LevelsCameraMovement>();
        mouseCameraMovement.enabled = false;
        // The first child carries the Animator that opens the Doodlers room; its bool is cleared
        // so the room starts closed.
        animCamera = transform.GetChild(0).gameObject.GetComponent<Animator>();
        animCamera.SetBool("Doodlers", false);

        cam = GetComponentInChildren<Camera>();
        oldCullingMask = cam.cullingMask;

        // Needs GameControler.Instance to exist already. Coming back from a level starts on the
        // single player screen with the points counter shown; otherwise the main screen is the
        // start.
        if(GameControler.Instance.startFromLevelSelection)
        {
            StartFromSinglePlayer();
            ShowPoints();
        }
        else
        {
            WhichScreen.Instance.StartPosition(WhichScreen.ScreenName.main);
        }
    }

    //This check if we starting game from Level Selection
    private void StartFromSinglePlayer()
    {
        // The screen is recorded before the trigger fires, so WhichScreen already reports
        // singlePlayer when the animation starts.
        WhichScreen.Instance.StartPosition(WhichScreen.ScreenName.singlePlayer);
        anim.SetTrigger("StartFromSinglePlayer");
    }

    #endregion

    #region Screens Transition

    //They are used as events on UI Buttons in inspector
    //We have Animator Controller where Animator Parameters are (bool) True or False
    //Menu Controller is using Animator to play "Animation Go to SinglePlayer"
    //in Animator Controller (for example)

    #region From Main


    public void GoToSinglePlayer()
    {
        anim.SetBool("SinglePlayer", true);
        // Level buttons become clickable as the single player transition begins; BackToMainMenu
        // makes them unselectable again.
        LevelController.Instance.LevelsInteractable(true);
    }

    public void GoToMultiPlayer()
    {
        anim.SetBool("MultiPlayer", true);
    }

    public void GoToMultiPlayerRandom()
    {
        // Triggers reset themselves once a transition consumes them, unlike the bools, which is
        // why SetAllBoolsToFalse leaves MultiPlayerRandom and MultiPlayerCustom out.
        anim.SetTrigger("MultiPlayerRandom");
    }

    public void GoToMultiPlayerCustom()
    {
        anim.SetTrigger("MultiPlayerCustom");
    }

    public void GoToLevelSelectionMultiplayer()
    {
        anim.SetBool("LevelSelectionMultiplayer", true);
    }

    public void GoToDoodlers()
    {
        // Stops level navigation from moving the camera and allows the upgrades panel before the
        // room transition begins.
        LevelsNavigation.Instance.moveCamera = false;
        UpgradesController.Instance.canShowUpgradesPanel = true;

        // With mouse movement on, the Animator is off and the camera may be away from its animated
        // spot, so the coroutine glides it back before setting the bool; that glide only runs
        // while the current screen is singlePlayer.
        if (mouseMovement)
        {
            StartCoroutine(GoCameraOnPosition("Doodlers"));
        }
        else
        {
            CheckIfAnimatorEnabled();
            anim.SetBool("Doodlers", true);
        }
    }

    public void GoToSettings()
    {
        anim.SetBool("Settings", true);
    }

    #endregion

    #region Back To Main

    //Animation from Levels Navigation to Main
    public void BackToMainMenu()
    {
        // Only the single player screen uses mouse-driven camera movement, so only there must
        // levels be locked, navigation stopped and the camera returned before animating. Example:
        // a rig at x=112 with levelsCameraPosition at x=100 is 12 units off, so the coroutine
        // glides it first; at x=103 it is within 5 and the bool is set at once.
        if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.singlePlayer)
        {
            StartCoroutine(LevelController.Instance.LevelsNotSelectable());
            LevelsNavigation.Instance.moveCamera = false;
            DisableMouseMovement();

            if (!CameraOnPosition())
            {
                StartCoroutine(GoCameraOnPosition("MainMenu"));
            }
            else
            {
                CheckIfAnimatorEnabled();
                anim.SetBool("MainMenu", true);
            }
        }
        else
        {
            CheckIfAnimatorEnabled();
            anim.SetBool("MainMenu", true);
        }
    }

    #endregion

    #endregion

    #region Screen to Screen Info

    public void ScreenSinglePlayer()
    {
        // Every Screen method shifts current into previous before writing the new value, so two
        // calls in a row leave previous holding the screen set by the first.
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.singlePlayer;
    }

    public void ScreenMultiPlayer()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.multiplayer;
    }

    public void ScreenMultiPlayerCustom()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.multiplayerCustom;
    }

    public void ScreenMultiPlayerRandom()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.multiplayerRandom;
    }

    public void ScreenLevelSelectionMultiplayer()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.multiplayerLevelSelection;
    }

    public void ScreenDoodlers()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.shop;
    }

    public void ScreenPerks()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.perks;
    }

    #region Settings

    public void ScreenSettings()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settings;
    }

    public void ScreenSettingsControls()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsControlsKeyboard;
    }

    public void ScreenSettingsControlsPad()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsControlsPad;
    }

    public void ScreenSettingsControlsKeyboard()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsControlsKeyboard;
    }

    public void ScreenSettingsAudio()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsAudio;
    }

    public void ScreenSettingsVideo()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsVideo;
    }
    public void ScreenSettingsLanguages()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsLanguages;
    }
    public void ScreenSettingsCredits()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settingsCredits;
    }

    #endregion

    public void ScreenMainMenu()
    {
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.main;
    }

    #endregion

    #region Private/Public Functions

    //When Screen changes, Set All Bools To False
    public void SetAllBoolsToFalse()
    {
        // Clears the six bools set by the GoTo and Back methods, so the next transition starts
        // with only its own bool true.
        anim.SetBool("SinglePlayer", false);
        anim.SetBool("Doodlers", false);
        anim.SetBool("Settings", false);
        anim.SetBool("MainMenu", false);
        anim.SetBool("MultiPlayer", false);
        anim.SetBool("LevelSelectionMultiplayer", false);
    }

    //Check if should turn on animator with camera
    public void CheckIfAnimatorEnabled()
    {
        // The Animator is switched off while mouse movement drives the camera; it must be on again
        // before a bool set on it can start a transition.
        if (!anim.enabled)
        {
            anim.enabled = true;
        }
    }

    #endregion

    #region Buttons Animation
    //They are used as events on UI Animations in inspector

    #region Points Button Animations

    public void ShowPoints()
    {
        pointsAnimator.SetBool("Down", true);
    }

    public void HidePoints()
    {
        pointsAnimator.SetBool("Down", false);
    }

    #endregion

    #region Back Button Animations
    public void ShowBackButton()
    {
        // Up and Down are always set as opposites, so the back button Animator never has both true
        // at once.
        backButtonAnimator.SetBool("Up", true);
        backButtonAnimator.SetBool("Down", false);
    }

    public void HideBackButton()
    {
        backButtonAnimator.SetBool("Up", false);
        backButtonAnimator.SetBool("Down", true);
    }

    #endregion

    #region Show/Hide Both Buttons

    public void ShowButtons()
    {
        ShowBackButton();
        pointsAnimator.SetBool("Down", true);
    }

    public void HideButtons()
    {
        HideBackButton();
        pointsAnimator.SetBool("Down", false);
    }

    #endregion

    #endregion

    #region Doodlers Room

    //I have a few stuff in a scene that doesnt have to be there when we dont need it
    //That is the reason I am using To Hide GameObjects in cameras Instance Doodlers room
    public GameObject[] thingsToHide;

    //Show Doodlers room
    public void ShowDoodlersRoom()
    {
        //Turn on Doodlers room animator and set Normal Culling Mask to Zero
        //So we dont see objects
        animCamera.SetBool("Doodlers", true);
        // Limits rendering to the single layer named "0"; the mask captured in Awake is what puts
        // the normal view back.
        cam.cullingMask = 1 << LayerMask.NameToLayer("0");

        // Fades the music down toward a volume of 0 while the room is open; HideDoodlersRoom
        // raises it again.
        StartCoroutine(Music.Instance.VolumeDownWithParameter(0.0f));

        // Every entry of thingsToHide must be assigned, since each one is deactivated here and
        // reactivated in HideDoodlersRoom.
        for (int i = 0; i < thingsToHide.Length; i++)
        {
            thingsToHide[i].SetActive(false);
        }

        Baba.Instance.Suspicious();
        DoodlersController.Instance.DeactivateDoodlersOnStart();
    }

    //Hide Doodlers Room
    public void HideDoodlersRoom()
    {
        animCamera.SetBool("Doodlers", false);

        //Return Normal Culling Mask so we can see objects
        cam.cullingMask = oldCullingMask;
        StartCoroutine(Music.Instance.VolumeUp());

        for (int i = 0; i < thingsToHide.Length; i++)
        {
            thingsToHide[i].SetActive(true);
        }
    }

    #endregion

    #region References
    public Animator backButtonAnimator;
    public Animator pointsAnimator;
    public Animator padAnimator;
    [HideInInspector]
    public bool padIsUp;

    #endregion

    #region Wind Whistle

    public void PlayWindSound()
    {
        windSound.PlayWindSound();
    }

    public void StopWindSound()
    {
        windSound.StopWindSound();
    }

    public WindWhistleScript windSound;

    #endregion

    #region Camera Movement

    public Transform levelsCameraPosition;
    private LevelsCameraMovement mouseCameraMovement;
    private bool mouseMovement;
    private float cameraX;
    private float cameraY;

    private bool smoothMove;
    private float smoothTimeY = 0.1f;
    private float smoothTime = 0.1f;
    private Vector3 curVel;

    public bool cameraIsMoving;

    public void EnableMouseMovement()
    {
        // On the difficulty screen the Animator is still switched off and the flag set, but
        // LevelsCameraMovement stays disabled, so nothing moves the camera.
        if (WhichScreen.Instance.currentScreen != WhichScreen.ScreenName.difficulty)
        {
            mouseCameraMovement.enabled = true;
            anim.enabled = false;
            mouseMovement = true;
        }
        else
        {
            anim.enabled = false;
            mouseMovement = true;
        }
    }

    public void DisableMouseMovement()
    {
        // Leaves the Animator disabled; callers switch it on through CheckIfAnimatorEnabled or the
        // end of GoCameraOnPosition before setting a bool.
        mouseCameraMovement.enabled = false;
        mouseMovement = false;
    }

    public void SetNormalCullingMask()
    {
        // Restores the mask and closes the room Animator, but unlike HideDoodlersRoom it neither
        // reactivates thingsToHide nor raises the music.
        cam.cullingMask = oldCullingMask;
        animCamera.SetBool("Doodlers", false);
    }

    private bool CameraOnPosition()
    {
        // Each axis is compared on its own against a 5 unit tolerance, and z is ignored.
        if(Mathf.Abs(transform.position.x - levelsCameraPosition.position.x) <= 5.0f && Mathf.Abs(transform.position.y - levelsCameraPosition.position.y) <= 5.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves the rig one SmoothDamp step per frame toward levelsCameraPosition until both axes are
    /// within 5 units, then switches the Animator on and sets the given bool. Leaving the single
    /// player screen mid-glide breaks the loop, and the bool is still set from wherever the camera
    /// stopped.
    /// </summary>
    private IEnumerator GoCameraOnPosition(string whereToGo)
    {
        while (Mathf.Abs(transform.position.x - levelsCameraPosition.position.x) > 5.0f || Mathf.Abs(transform.position.y - levelsCameraPosition.position.y) > 5.0f)
        {
            if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.singlePlayer)
            {
                // curVel is a field so SmoothDamp's velocity carries across frames; smoothTime 0.1
                // is the approximate time SmoothDamp takes to reach the target.
                transform.position = Vector3.SmoothDamp(transform.position, levelsCameraPosition.position, ref curVel, smoothTime); yield return null;
            }
            else
            {
                break;
            }
        }

        anim.enabled = true;
        anim.SetBool(whereToGo, true);
    }

    public void CameraIsMoving()
    {
        cameraIsMoving = true;
    }
    public void CameraIsNotMoving()
    {
        cameraIsMoving = false;
    }

    /// <summary>
    /// Assigned in Awake; every transition method depends on it.
    /// </summary>
    private Animator anim;

    #endregion

    /// <summary>
    /// Child Animator that opens and closes the Doodlers room, separate from the rig's own anim.
    /// </summary>
    private Animator animCamera;
}
