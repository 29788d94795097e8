/*
 * Routes gamepad input through the InControl library into menu and in-game actions, and keeps the
 * UI input module in step with the attached device. Awake registers the single instance, takes the
 * current event system's StandaloneInputModule and the active device, and sorts the scene into
 * menu, end screen or game. Start subscribes to device attach and detach events and calls one of
 * those handlers at once to set the initial state; the onStart flag keeps that first call from
 * showing a notification. Each frame, menus switch mouse navigation to pad on a D-pad press,
 * submit on Action1 and go back on Action2, while in game Menu pauses unless a win, lose or pause
 * screen is up, where Action1 submits.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;

using System.Linq;
using InControl;

public class InputHandler: MonoBehaviour {

	//--------- variables --------------

	static InputHandler instance = null;
	public bool padConnected;
	bool padConnectedPreviousValue;
	public enum InputType
	{
		keyboard,
		pad
	}
	public InputType inputType;

	[HideInInspector] public InputDevice pad;
	public enum PadType
	{
		xbox,
		other
	}
	public PadType padType;

	StandaloneInputModule inputModule;

	/// <summary>
	/// Set from outside; while true, in-game Action1 submits the selected button and Menu no longer
	/// pauses.
	/// </summary>
	[HideInInspector] public bool loose;
	bool win;
	float waitTime = 1;

	/// <summary>
	/// Axis names given to the input module; the Xbox pair is used when the pad name contains xbox,
	/// the other pair otherwise.
	/// </summary>
	string verticalAxisNameXbox = "Vertical";
	string horizontalAxisNameXbox =  "Horizontal";

	string verticalAxisNameOther = "VerticalOther";
	string horizontalAxisNameOther = "HorizontalOther";

	bool inMenu = true;

	bool onStart = true;


	//--------- functions --------------
	public static InputHandler Instance{
		get{return instance;}
	}

	void Awake(){
		//SingletonPattern------------------
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		//----------------------------------

		string sceneName = SceneManager.GetActiveScene ().name;

		inputModule = EventSystem.current.GetComponent<StandaloneInputModule>();

		pad = InControl.InputManager.ActiveDevice;

		if (sceneName == "MainMenu") {
			inMenu = true;
		} else if (sceneName == "Win" || sceneName == "Credits" || sceneName == "GameCompleted") {
			inMenu = false;
			win = true;
		} else {
			inMenu = false;
		}
	}

	void Start(){


		// Handlers are removed in OnDestroy, so a destroyed handler is not called again.
		InputManager.OnDeviceAttached += PadAttached;
		InputManager.OnDeviceDetached += PadDetached;

		// With no devices the detach handler still runs and sets keyboard input; either call uses
		// up onStart.
		if (InputManager.Devices.Count > 0) {
			PadAttached (InputManager.ActiveDevice);
		} else {
			PadDetached(InputManager.ActiveDevice);
		}

		if (inMenu) {
			ControlManager.Instance.Setup ();
		}
	}
	
	void OnDestroy(){
		InputManager.OnDeviceAttached -= PadAttached;
		InputManager.OnDeviceDetached -= PadDetached;
	}
	
	void Update(){
		CheckIfPadButtonWasPressed ();

	}

	void CheckIfPadButtonWasPressed(){
		if (inMenu) {
			MenuSetup ();
		} else {
			InGameSetup ();
		}
	}

	void MenuSetup(){
		// The null check lets this run in scenes without a GuiNavigationManager, where the else
		// branch with submit and back is taken.
		if(GuiNavigationManager.Instance && GuiNavigationManager.Instance.navigationType == GuiNavigationManager.NavigationType.mouse){
		

			if (pad.DPadUp.WasPressed || pad.DPadDown.WasPressed || pad.DPadLeft.WasPressed || pad.DPadRight.WasPressed ) {
				print (pad.Name);
				GuiNavigationManager.Instance.SwitchToPadOrKeyboard ();
					
			}
		}else{
			if(pad.Action1.WasPressed){
				ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
			}
			if(pad.Action2.WasPressed){
				WhichScreen.Instance.Back ();
			}

		}
	}

	void InGameSetup(){
		if (win || loose || PauseGame.Instance.gamePaused) {
			if(pad.Action1.WasPressed){
				ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
			}
		} else {
			if(pad.MenuWasPressed){
				PauseGame.Instance.Pause ();
			}
		}
	}

	void PadDetached(InputDevice detachedPad){
		print ("pad detached: " + detachedPad.Name);

		inputType = InputType.keyboard;
		GameControler.Instance.PadDetached();
		// The first call, from Start, only clears onStart; later detaches show the keyboard
		// notification.
		if (onStart == true) {
			onStart = false;
		} else {
			InputNotification.Instance.ShowKeyboardNotification ();
		}
		if (inMenu) {
			ControlManager.Instance.ChangeInputType ();
		}
	}

	void PadAttached(InputDevice attachedPad){
		print ("pad attached: " + attachedPad.Name);

		// Only attach replaces pad; on detach pad keeps referring to the device it held.
		pad = attachedPad;

		inputType = InputType.pad;
		SetGamepadType (pad.Name);

		GameControler.Instance.PadAttached();
		// After the first call this runs ChangeInputType whether or not a menu scene is loaded,
		// unlike the detach handler.
		if (onStart == true) {
			onStart = false;
		} else {
			InputNotification.Instance.ShowPadNotification ();
			ControlManager.Instance.ChangeInputType ();
		}
	}

	void SetGamepadType(string gamepadName){
		
		// Lowercasing makes the match case-insensitive, so a name such as "XBOX Controller" gives
		// PadType.xbox.
		gamepadName = gamepadName.ToLower ();
		if(gamepadName.Contains("xbox")){
			padType = PadType.xbox;
		} else {
			padType = PadType.other;
		}
		SetAxisNames ();
	}

	void SetAxisNames(){
		switch (padType) {
		case PadType.xbox:
			inputModule.verticalAxis = verticalAxisNameXbox;
			inputModule.horizontalAxis = horizontalAxisNameXbox;
			break;
		case PadType.other:
			inputModule.verticalAxis = verticalAxisNameOther;
			inputModule.horizontalAxis = horizontalAxisNameOther;
			break;
		}
	}
}
