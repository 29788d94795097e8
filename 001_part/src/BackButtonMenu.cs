/*
 * Handles the menu back button by branching on WhichScreen's current screen. A press is ignored
 * while the camera is moving; otherwise the camera is first flagged as moving, then the branch for
 * the current screen runs. Leaving settings saves controls and sound volume. Sub-settings screens
 * go back to settings and set currentScreen themselves. The difficulty, shop and fallback branches
 * return toward the main menu and silence this button's AudioSource for one second through
 * WaitBeforeTurnOn.
 */
using UnityEngine;

public class BackButtonMenu : MonoBehaviour
{
    private AudioSource audioSource;
    private Animator anim;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    public void BackButton()
    {
        // Flagging the camera straight away makes repeated presses during a transition do nothing,
        // so no second branch runs.
        if (!MainMenuCameraController.Instance.cameraIsMoving)
        {
            MainMenuCameraController.Instance.CameraIsMoving();

            if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settings)
            {
                // Leaving settings entirely saves keyboard keys, input type and sound volume.
                SettingsController.Instance.BackButton();
                ControlManager.Instance.SaveKeyboardKeys();
                ControlManager.Instance.SaveInputType();
                Music.Instance.SaveSoundsVolume();
            }
            else if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsControlsKeyboard ||
                       WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsControlsPad)
            {
                // Control screens save keys and input type, but not volume.
                ControlManager.Instance.SaveKeyboardKeys();
                ControlManager.Instance.SaveInputType();
                SettingsController.Instance.BackButton();
                // currentScreen is set here by hand; other branches leave it to the called
                // controllers.
                WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settings;
            }
            else if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsAudio
                    || WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsCredits
                    || WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsLanguages
                    || WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsVideo)
            {
                SettingsController.Instance.BackButton();
                WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.settings;
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.difficulty)
            {
                LevelController.Instance.BackFromDifficulty();
                // The AudioSource is disabled and turned back on one second later by
                // WaitBeforeTurnOn.
                audioSource.enabled = false;
                StartCoroutine(WaitBeforeTurnOn());
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerLevelSelection)
            {
                MainMenuCameraController.Instance.GoToMultiPlayer();
                TVMultiplayer.Instance.ShowOnTV();
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerCustom ||
                    WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerRandom)
            {
                // These two multiplayer screens only log a message; no navigation happens.
                Debug.Log("BackToMultiplayer");
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.shop)
            {
                UpgradesController.Instance.HideUpradePanel();
                MainMenuCameraController.Instance.BackToMainMenu();
                audioSource.enabled = false;
                StartCoroutine(WaitBeforeTurnOn());
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.perks)
            {
                // Perks only hides the upgrade panel; the camera does not move.
                UpgradesController.Instance.HideUpradePanel();
            }
            else if(WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.singlePlayer)
            {
                // Single player only makes the levels non-interactable.
                LevelController.Instance.LevelsInteractable(false);
            }
            else
            {
                // Any screen not matched above goes back to the main menu.
                MainMenuCameraController.Instance.BackToMainMenu();
                audioSource.enabled = false;
                StartCoroutine(WaitBeforeTurnOn());
            }
        }
    }

    private System.Collections.IEnumerator WaitBeforeTurnOn()
    {
        yield return new WaitForSeconds(1f);
        audioSource.enabled = true;
    }
}
