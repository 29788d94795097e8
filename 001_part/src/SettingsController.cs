/*
 * Handles the settings menu's back button. If a panel was recorded with SaveCurrentPanel, Back
 * raises that panel; otherwise it returns the camera to the main menu. The recorded panel stays in
 * place until ResetCurrentPanel clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

	public static SettingsController Instance {
		get { 
			return instance;
		}
	}

	void Awake(){ 

		// A duplicate removes its GameObject and leaves the first instance in place.
		if (instance != null && instance != this) {

			Destroy (gameObject);
			return;
		}
		instance = this;
	}

	private static SettingsController instance = null;
	public MainMenuCameraController cam;
	[HideInInspector]
	public PanelAnimationController currentPanel;

	public void SaveCurrentPanel(PanelAnimationController _currentPanel){

		currentPanel = _currentPanel;
	}

	public void ResetCurrentPanel(){

		currentPanel = null;
	}

	public void BackButton(){

		if (currentPanel) {

			currentPanel.PanelUp ();
		} else {

			cam.BackToMainMenu ();
		}
	}

}
