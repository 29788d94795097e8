/*
 * Tracks which main-menu screen is showing and handles going back from it. Awake keeps a single
 * instance. The Cancel button or a UI call runs Back, which plays a click. If the menu camera is
 * not already moving, Back marks it moving and dispatches on currentScreen to the controller that
 * leaves that screen. Settings subpages return currentScreen to settings, and perks returns it to
 * shop. The other branches leave currentScreen unchanged here.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhichScreen : MonoBehaviour
{
	#region Variables

	private static WhichScreen instance = null;

	public enum ScreenName{
		main,
		singlePlayer,
		difficulty,
		multiplayer,
		multiplayerCustom,
		multiplayerRandom,
		multiplayerLevelSelection,
		shop,
		perks,
		settings,
		settingsControlsKeyboard,
		settingsControlsPad,
		settingsAudio,
		settingsVideo,
		settingsLanguages,
		settingsCredits
	};

	public ScreenName currentScreen;
	public ScreenName previousScreen;

	#endregion

	public static WhichScreen Instance{
		get{
			return instance;
		}
	}

	/// <summary>
	/// Keeps the first instance, and a later duplicate destroys its whole GameObject.
	/// </summary>
	void Awake(){
		if (instance != null && instance != this) {
			Destroy(gameObject);
		} else {
			instance = this;
		}
	}

	/// <summary>
	/// previousScreen is reset to main here, and this class never updates it anywhere else.
	/// </summary>
	public void StartPosition(ScreenName position){
		currentScreen = position;
		previousScreen = ScreenName.main;
	}

	void Update(){
		if (Input.GetButtonDown ("Cancel"))
			Back ();
	}

	public void Back()
	{
		ClickSound.Instance.ClickButton();
		// Back presses during a camera move are ignored, though the click sound above still plays.
		if (!MainMenuCameraController.Instance.cameraIsMoving) {

			// The camera is marked moving before the switch, even for cases that then do nothing,
			// such as multiplayerCustom and multiplayerRandom.
			MainMenuCameraController.Instance.CameraIsMoving ();
			switch (currentScreen) {
			case ScreenName.shop:
				// Blocks the upgrades panel from showing, then both branches return the camera to
				// the main menu.
				UpgradesController.Instance.canShowUpgradesPanel = false;
				if (previousScreen == ScreenName.singlePlayer) {
					Debug.Log ("dorobic przejsce z Doodlers do Sibgle Player");
					MainMenuCameraController.Instance.BackToMainMenu ();
				}else
					MainMenuCameraController.Instance.BackToMainMenu ();
				break;
			case ScreenName.perks:
				// In perks, the first back press leaves a highlighted perk for its panel; only an
				// unhighlighted back with no perk moving closes the panel and returns to shop.
				if (!UpgradesNavigation.Instance.perkHighlighted && !UpgradesController.Instance.perksAreMoving) {
					UpgradesController.Instance.HideUpradePanel ();
					currentScreen = ScreenName.shop;
				} else
					UpgradesNavigation.Instance.HandleBackButton ();
				break;
			case ScreenName.settings:			
				MainMenuCameraController.Instance.BackToMainMenu ();
				break;
			case ScreenName.singlePlayer:			
				MainMenuCameraController.Instance.BackToMainMenu ();
				LevelController.Instance.LevelsInteractable(false);
				break;
			case ScreenName.difficulty:
				LevelController.Instance.BackFromDifficulty ();
				break;
			case ScreenName.multiplayer:
				MainMenuCameraController.Instance.BackToMainMenu ();
				break;
			case ScreenName.multiplayerCustom:
				break;
			case ScreenName.multiplayerRandom:
				break;
			case ScreenName.multiplayerLevelSelection:
				MainMenuCameraController.Instance.GoToMultiPlayer ();
				TVMultiplayer.Instance.ShowOnTV ();
				break;
			case ScreenName.settingsControlsKeyboard:
				// The keyboard page saves keys, input type and sound volume. The pad page saves
				// only the keyboard keys.
				ControlManager.Instance.SaveKeyboardKeys();
				ControlManager.Instance.SaveInputType();
				Music.Instance.SaveSoundsVolume();
				SettingsController.Instance.BackButton ();
				currentScreen = ScreenName.settings;
				break;
			case ScreenName.settingsControlsPad:
				ControlManager.Instance.SaveKeyboardKeys();
				SettingsController.Instance.BackButton ();
				currentScreen = ScreenName.settings;
				break;
			case ScreenName.settingsAudio:
				SettingsController.Instance.BackButton ();
				Music.Instance.SaveSoundsVolume();
				currentScreen = ScreenName.settings;
				break;
			case ScreenName.settingsVideo:
				SettingsController.Instance.BackButton ();
				currentScreen = ScreenName.settings;
				break;
			case ScreenName.settingsLanguages:
				SettingsController.Instance.BackButton ();
				currentScreen = ScreenName.settings;
				break;
			case ScreenName.settingsCredits:
				SettingsController.Instance.BackButton ();
				currentScreen = ScreenName.settings;
				break;
			default:
				break;
			}
		}
	}

}
