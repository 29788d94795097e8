/*
 * Holds the keyboard and gamepad bindings for four actions and drives the controls settings
 * panels. Setup reads the input type from InputHandler and loads the keyboard keys from
 * PlayerPrefs. ChangeProfile picks one of two fixed pad layouts and copies it into
 * ControlManagerPadKeys. SwitchToKeyboard and SwitchToPad swap panels, channel button states,
 * camera and GUI navigation, then persist the choice. Rebinding takes two steps: ChangeKey marks a
 * button as waiting, and OnGUI takes the next key press, rejecting keys already in use.
 * SaveKeyboardKeys then writes the keys out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InControl;

public class ControlManager : MonoBehaviour {
	public static ControlManager Instance{
		get{
			return instance;
		}
	}

	public GameObject jump;
	public GameObject fartyJump;
	public GameObject fartyDash;
	public GameObject slowEnemy;
	/// <summary>
	/// Keys are action names. OnGUI uses the clicked button's GameObject name as the key, so those
	/// names must match.
	/// </summary>
	public Dictionary <string, UnityEngine.KeyCode> keys = new Dictionary<string, UnityEngine.KeyCode>();
	/// <summary>
	/// currentKey is the button waiting for a key press; previousKey is the one whose old label is
	/// restored on cancel.
	/// </summary>
	private GameObject currentKey = null;
	private GameObject previousKey = null;

	private bool valueWasChanged = true; // to sprawdza czy change butoon zostal juz nacisniety, jezeli nie change button na tym samym obiekcie zwroci mu klawisz przed zmiana

	public SettingsControlKey keyboardButton;
	public SettingsControlKey padButton;

	public Animator		profile1Button;
	public Animator		profile2Button;

	public Button		jumpButton;

	public GameObject 	keyboardPanel;
	public GameObject	padPanel;

	public GameObject	profile1PanelXbox;
	public GameObject	profile2PanelXbox;
	public GameObject	profile1PanelPS;
	public GameObject	profile2PanelPS;

	public InputHandler.InputType inputType;
	private InputDevice pad = null;
	private bool padConnected;
	/// <summary>
	/// Filled by ChangeProfile and mirrored into ControlManagerPadKeys.Instance.
	/// </summary>
	[HideInInspector]
	public InputControlType jumpPad;
	[HideInInspector]
	public InputControlType fartyJumpPad;
	[HideInInspector]
	public InputControlType fartyDashPad;
	[HideInInspector]
	public InputControlType slowEnemyPad;


	private InputHandler.PadType padType;
	private int padProfileNumber;

	private static ControlManager instance = null;

	void Awake(){
		// A second ControlManager destroys its own GameObject and returns, so Instance keeps the
		// first one.
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		else{
			instance = this;
		}
	}

	/// <summary>
	/// Must run only once per instance, because SetupControls uses Dictionary.Add, which throws on
	/// an action name already present.
	/// </summary>
	public void Setup () {
		// sprawdzam jaki input jest uzywany
		CheckInputType ();
		SetupControls ();
	}

	private void CheckInputType(){
		inputType = InputHandler.Instance.inputType;
		// With no InControl devices the pad button is made non-interactive. Only ChangeInputType
		// enables it again.
		if (InputManager.Devices.Count == 0) {
			padButton.Interactable(false);
		}
	}

	// tutaj sprawdzam aktualne podlaczenie padow, jezeli nie ma aktualnego padu inputem staje sie klawisz
	public void ChangeInputType(){
		InputHandler.InputType newInputType = InputHandler.Instance.inputType;
		print ("new input type: " + newInputType);
		print ("old input Type: " + inputType);
		// jezeli jest jakis pad podlaczony to wlaczam funkcje przycisku, jezeli nie - wylaczam pad, ale pola wszystko dalej sa ustawione w zaleznosci od ostatniego inputType jezeli juz ktos przelacza w opcjach na pada
		if (InputManager.Devices.Count > 0) {
			padButton.Interactable(true);
		}
		else{
			padButton.Interactable(false);
		}
		// Panels and camera switch only in MainMenu and only when the type really changed.
		// inputType itself is updated inside SwitchToKeyboard or SwitchToPad.
		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			if (newInputType != inputType) {
				switch (newInputType) {
				case InputHandler.InputType.keyboard:
					SwitchToKeyboard ();
					break;
				case InputHandler.InputType.pad:
					// The saved pad profile is applied first so the pad panel shows the matching
					// layout.
					ChangeProfile(PlayerPrefs.GetInt("padProfileNumber"));
					SwitchToPad ();
					break;
				}
			}
		}
	}

	private void SetupControls(){
		// Stored strings must be KeyCode names, or Enum.Parse throws. The defaults are Space, W, D
		// and E.
		keys.Add ("Jump", (UnityEngine.KeyCode) System.Enum.Parse (typeof(UnityEngine.KeyCode), PlayerPrefs.GetString ("Jump", "Space")));
		keys.Add ("FartyJump", (UnityEngine.KeyCode)System.Enum.Parse (typeof(UnityEngine.KeyCode), PlayerPrefs.GetString ("FartyJump", "W")));
		keys.Add ("FartyDash", (UnityEngine.KeyCode)System.Enum.Parse (typeof(UnityEngine.KeyCode), PlayerPrefs.GetString ("FartyDash", "D")));
		keys.Add ("SlowEnemy", (UnityEngine.KeyCode) System.Enum.Parse (typeof(UnityEngine.KeyCode), PlayerPrefs.GetString ("SlowEnemy", "E")));

		jump.GetComponent<ControllerButton> ().ShowText(keys ["Jump"].ToString());
		fartyJump.GetComponent<ControllerButton> ().ShowText(keys ["FartyJump"].ToString());
		fartyDash.GetComponent<ControllerButton> ().ShowText(keys ["FartyDash"].ToString());
		slowEnemy.GetComponent<ControllerButton> ().ShowText(keys ["SlowEnemy"].ToString());
			
		// tutaj ustawianie ktory profil pada moze byc ustawiony
		ChangeProfile(PlayerPrefs.GetInt("padProfileNumber"));

		// Writes the parsed keys straight back, so the defaults become stored values on the first
		// run.
		SaveKeyboardKeys ();
	}


	public void ChangeProfile(int _padProfileNumber){
		pad = InControl.InputManager.ActiveDevice;
		padType = InputHandler.Instance.padType;

		// The number is saved before the switch. Unknown values, such as 0 from GetInt when the
		// key was never set, fall to default, which uses profile 1's layout and stores 1.
		padProfileNumber = _padProfileNumber;
		PlayerPrefs.SetInt ("padProfileNumber", padProfileNumber);

		switch (padProfileNumber) {
		// Profile 1 uses Action1 plus the D-pad; profile 2 uses the four face buttons Action1 to
		// Action4.
		case 1:
			jumpPad = InputControlType.Action1;
			fartyJumpPad = InputControlType.DPadUp;
			fartyDashPad = InputControlType.DPadRight;
			slowEnemyPad = InputControlType.DPadLeft;

			keyboardPanel.SetActive (false);
			padPanel.SetActive (true);
			// Xbox pads show the Xbox-styled panel; PadType.other shows the PS panel.
			switch (padType) {
			case InputHandler.PadType.xbox:
				profile1PanelXbox.SetActive (true);
				profile2PanelXbox.SetActive (false);
				profile1PanelPS.SetActive (false);
				profile2PanelPS.SetActive (false);
				break;
			case InputHandler.PadType.other:
				profile1PanelXbox.SetActive (false);
				profile2PanelXbox.SetActive (false);
				profile1PanelPS.SetActive (true);
				profile2PanelPS.SetActive (false);
				break;
			}

			profile1Button.SetBool ("Active", true);
			profile2Button.SetBool ("Active", false);
			break;
		case 2:
			jumpPad = InputControlType.Action1;
			fartyJumpPad = InputControlType.Action4;
			fartyDashPad = InputControlType.Action2;
			slowEnemyPad = InputControlType.Action3;

			keyboardPanel.SetActive (false);
			padPanel.SetActive (true);

			switch (padType) {
			case InputHandler.PadType.xbox:
				profile1PanelXbox.SetActive (false);
				profile2PanelXbox.SetActive (true);
				profile1PanelPS.SetActive (false);
				profile2PanelPS.SetActive (false);
				break;
			case InputHandler.PadType.other:
				profile1PanelXbox.SetActive (false);
				profile2PanelXbox.SetActive (false);
				profile1PanelPS.SetActive (false);
				profile2PanelPS.SetActive (true);
				break;
			}

			profile1Button.SetBool ("Active", false);
			profile2Button.SetBool ("Active", true);
			break;

		default:
			print ("default");
			PlayerPrefs.SetInt("padProfileNumber", 1);
			jumpPad = InputControlType.Action1;
			fartyJumpPad = InputControlType.DPadUp;
			fartyDashPad = InputControlType.DPadRight;
			slowEnemyPad = InputControlType.DPadLeft;

			keyboardPanel.SetActive (false);
			padPanel.SetActive (true);

			switch (padType) {
			case InputHandler.PadType.xbox:
				profile1PanelXbox.SetActive (true);
				profile2PanelXbox.SetActive (false);
				profile1PanelPS.SetActive (false);
				profile2PanelPS.SetActive (false);
				break;
			case InputHandler.PadType.other:
				profile1PanelXbox.SetActive (false);
				profile2PanelXbox.SetActive (false);
				profile1PanelPS.SetActive (true);
				profile2PanelPS.SetActive (false);
				break;
			}

			profile1Button.SetBool ("Active", true);
			profile2Button.SetBool ("Active", false);
			break;
		}
		// Runs after every branch, so ControlManagerPadKeys holds the pad layout chosen last.
		SaveKeysInDontDestroyOnLoadObject ();
	}

	private void SaveKeysInDontDestroyOnLoadObject(){
		ControlManagerPadKeys.Instance.jumpPad = jumpPad;
		ControlManagerPadKeys.Instance.fartyJumpPad = fartyJumpPad;
		ControlManagerPadKeys.Instance.fartyDashPad = fartyDashPad;
		ControlManagerPadKeys.Instance.slowEnemyPad = slowEnemyPad;
	}

	/// <summary>
	/// Called from ControlPanelKeySetup.OnEnable to rebuild the panel for the current inputType
	/// whenever the controls panel is shown.
	/// </summary>
	public void SetupPanelKeyboardAndPadKeys(){
		switch(inputType){
		case InputHandler.InputType.keyboard:
			keyboardButton.Active ();
			padButton.NotActive ();
			TurnOnKeyboardPanel ();
			break;
		case InputHandler.InputType.pad:
			keyboardButton.Active ();
			padButton.NotActive ();
			// SwitchToPad sets the final channel button states and saves the input type.
			SwitchToPad ();
			// wlacza panel z ustawieniami i kazda inna potrzebna rzecz
			TurnOnPadPanel ();

			MainMenuCameraController.Instance.ScreenSettingsControlsPad ();
			break;
		}
	}

	// przelaczanie kontrolera
	public void SwitchToKeyboard(){
		print ("zmieniam sterowanie na klawiax");
		// ustawiam input type
		inputType = InputHandler.InputType.keyboard; 
		// zmieniam panele
		TurnOnKeyboardPanel ();
		// zmieniam channel buttons
		keyboardButton.Active ();
		padButton.NotActive ();

		// kamerka
		if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsControlsPad) {
			// The camera moves only if the pad controls screen is showing, so switching from
			// elsewhere leaves it in place.
			MainMenuCameraController.Instance.ScreenSettingsControlsKeyboard ();
		}
		// zmieniam navigacje
		GuiNavigationManager.Instance.ChangeNavigationInObject (keyboardButton.gameObject.GetComponentInChildren<Selectable> (), GuiNavigationManager.NavigationDirection.down, jumpButton);
		GuiNavigationManager.Instance.ChangeNavigationInObject (padButton.gameObject.GetComponentInChildren<Selectable> (), GuiNavigationManager.NavigationDirection.down, jumpButton);


		// zapisuje input Type
		SaveInputType ();
	}

	public void SwitchToPad(){
		print ("zmieniam sterowanie na pada");
		inputType = InputHandler.InputType.pad;
		TurnOnPadPanel ();
		keyboardButton.NotActive ();
		padButton.Active ();

		// camerka
		if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.settingsControlsKeyboard) {
			MainMenuCameraController.Instance.ScreenSettingsControlsPad ();
		}
		// zmieniam navigacje
		GuiNavigationManager.Instance.ChangeNavigationInObject (keyboardButton.gameObject.GetComponentInChildren<Selectable> (), GuiNavigationManager.NavigationDirection.down, profile1Button.GetComponent<Selectable>());
		GuiNavigationManager.Instance.ChangeNavigationInObject (padButton.gameObject.GetComponentInChildren<Selectable> (), GuiNavigationManager.NavigationDirection.down, profile2Button.GetComponent<Selectable>());
		// zapisuje input Type
		SaveInputType();
	}

	// dodatkowe funkcje przelaczajace sterowanie
	private void TurnOnKeyboardPanel(){
		keyboardPanel.SetActive (true);
		padPanel.SetActive (false);
	}

	private void TurnOnPadPanel(){
		keyboardPanel.SetActive (false);
		padPanel.SetActive (true);
	}

	//**********zmiana klawiszy

	void OnGUI(){
		Event e = Event.current;
		// Return events are skipped entirely, so Return can be neither bound nor used to cancel.
		if (currentKey != null && e.keyCode != UnityEngine.KeyCode.Return) {
			if (e.isKey && e.keyCode != KeyCode.Escape) {
				// A key already bound to any action, including the one being changed, cancels the
				// change and restores the old label, so two actions never share a key.
				foreach (KeyValuePair<string, UnityEngine.KeyCode> item in keys) {
					if (item.Value == e.keyCode) {
						previousKey.GetComponent<ControllerButton>().ShowOldText();
						previousKey = null;
						currentKey = null;
						valueWasChanged = true;
						return;
					} 
				}
				// The new key lives only in keys until SaveKeyboardKeys writes it to PlayerPrefs.
				keys [currentKey.name] = e.keyCode;
				currentKey.GetComponent<ControllerButton> ().ShowText (e.keyCode.ToString ());
				previousKey = null;
				currentKey = null;
				valueWasChanged = true;
			} 
			else if(e.keyCode == KeyCode.Escape){
				// Escape cancels the same way, restoring the old label.
				previousKey.GetComponent<ControllerButton> ().ShowOldText ();
				previousKey = null;
				currentKey = null;
				valueWasChanged = true;
			}
		}
	}

	public void ChangeKey (GameObject clicked) {
		currentKey = clicked;

		// If another button was still waiting, its old label is restored and the new button takes
		// its place.
		if (!valueWasChanged && previousKey) {
			previousKey.GetComponent<ControllerButton>().ShowOldText ();
			previousKey = currentKey;
		} 
		else {
			previousKey = currentKey;
		}

		valueWasChanged = false;
		// An empty label shows that the button is waiting for a key.
		currentKey.GetComponentInChildren<Text> ().text = "";
	}

	public void SaveKeyboardKeys () {
		foreach (KeyValuePair<string, KeyCode> item in keys) {
			// Action names double as PlayerPrefs keys, matching what SetupControls reads.
			PlayerPrefs.SetString (item.Key, item.Value.ToString());
		}
		PlayerPrefs.Save ();

		jump.GetComponent<ControllerButton> ().ShowText (keys ["Jump"].ToString());
		fartyJump.GetComponent<ControllerButton> ().ShowText (keys ["FartyJump"].ToString());
		fartyDash.GetComponent<ControllerButton> ().ShowText (keys ["FartyDash"].ToString());
		slowEnemy.GetComponent<ControllerButton> ().ShowText (keys ["SlowEnemy"].ToString());
	}

	public void SaveInputType(){
		// Stored as the enum's integer value under "input".
		PlayerPrefs.SetInt ("input", (int)inputType);
	}
}
