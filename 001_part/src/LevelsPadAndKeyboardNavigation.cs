/*
 * Moves the level-select camera toward the level chosen with pad or keyboard. Levels report in
 * through SelectLevel and other buttons through FocusOnOtherButtons. Each frame, while pad
 * navigation is on the single player screen, FocusCamera eases the camera's x to the level's x and
 * its y to one of two fixed heights.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class LevelsPadAndKeyboardNavigation : MonoBehaviour {

	static LevelsPadAndKeyboardNavigation instance = null;

	public GameObject selectedLevel;
	bool focusOnBottomButtons = false;

	public Transform cam;
	float camVelocityX;
	float camVelocityY;
	float camPosYTarget;
	float camSmoothX = 0.2f;
	float camSmoothY = 0.2f;

	/// <summary>
	/// Camera y targets picked by CheckIfUpperOrLoverLevel: upper for levels above y 180, lower
	/// otherwise.
	/// </summary>
	float camPosYUpperLevel = 150;
	float camPosYLowerLevel = 108;
	float camPosYOtherButtons = 95;

	public static LevelsPadAndKeyboardNavigation Instance{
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
	}
	
	void Start () {
		
	}
	
	void Update () {
		print (EventSystem.current.currentSelectedGameObject);

		if (GuiNavigationManager.Instance.navigationType == GuiNavigationManager.NavigationType.pad && WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.singlePlayer) {
			FocusCamera ();
		}
	}

	/// <summary>
	/// Navigation is a struct, so it is copied, changed and assigned back for the new up target to
	/// take effect.
	/// </summary>
	void ChangeNavigationInBottomButtons(GameObject changedObject, GameObject target){
		Selectable selectableChangedObject = changedObject.GetComponent<Selectable> ();
		Selectable selectableTarget = target.GetComponent<Selectable> ();

		Navigation n = selectableChangedObject.navigation;
		n.selectOnUp = selectableTarget;
		selectableChangedObject.navigation = n;
	}

	void FocusCamera(){

		// While the bottom buttons have focus the camera stays; SelectLevel clears the flag.
		if (focusOnBottomButtons == false) {
			CheckIfUpperOrLoverLevel ();

			// SmoothDamp with a 0.2 second smooth time keeps its velocity in the fields between
			// frames, so the camera eases in rather than jumping.
			float camX = Mathf.SmoothDamp (cam.position.x, selectedLevel.transform.position.x, ref camVelocityX, camSmoothX);
			float camY = Mathf.SmoothDamp (cam.position.y, camPosYTarget, ref camVelocityY, camSmoothY);

			cam.transform.position = new Vector3 (camX, camY, cam.transform.position.z);
		} else {
			
		}
	}

	void CheckIfUpperOrLoverLevel(){
		// A level at y 200 gives a target of 150; one at y 180 or below gives 108.
		if (selectedLevel.transform.position.y > 180) {
			camPosYTarget = camPosYUpperLevel;
		} else {
			camPosYTarget = camPosYLowerLevel;
		}
	}

	public void SelectLevel(GameObject level){
		selectedLevel = level;
		focusOnBottomButtons = false;
		print (selectedLevel);
	}

	public void FocusOnOtherButtons(){
		focusOnBottomButtons = true;
	}

}
