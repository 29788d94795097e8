/*
 * Keeps the level map usable with a gamepad: while the single-player screen is shown and pad
 * navigation is active, it tracks the EventSystem selection, points the back and shop buttons' up
 * navigation at the last level left, and eases the camera toward the selection. On returning from
 * a level it preselects the level just played and blocks navigation changes for one second.
 * defaultLevelIsSelected is a one-shot flag: the next pad update pushes currentObjectSelected into
 * the EventSystem instead of reading from it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelsNavigation : MonoBehaviour {

	public EventSystem eventSystem;
	public GuiNavigationManager guiManager;
	public LevelsCameraMovement mouseCameraMovement;
	private GuiNavigationManager.NavigationType currentNavigationType;
	private GuiNavigationManager.NavigationType previousNavigationType;

	public GameObject backButton;
	public GameObject shopButton;
	private bool notLevelSelected;
	public GameObject previousObjectSelected;
	public GameObject currentObjectSelected;

	private GameObject levelToNavigate;
	private Transform cam;
	private float camVelocityX;
	private float camVelocityY;
	private float camSmoothX = 0.2f;
	private float camSmoothY = 0.2f;
	private float camPosYTarget;
	private float camPosYUpperLevel = 150;
	private float camPosYLowerLevel = 108;
	private float camPosYOtherButtons = 95;

	private static LevelsNavigation instance = null;
	public static LevelsNavigation Instance{
		get {return instance;}
	}
	[HideInInspector]
	public bool moveCamera = true;
	public bool defaultLevelIsSelected;
	
	void Awake(){
		if (instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
	
	void Start () {
		cam = mouseCameraMovement.transform;
		levelToNavigate = guiManager.firstSelectedSinglePlayer;
		previousObjectSelected = levelToNavigate;
		currentObjectSelected = levelToNavigate;
		// Runs only when returning from a level and clears the flag so it applies once; in the
		// tutorial the default first selection is kept.
		if(GameControler.Instance.startFromLevelSelection){
			GameControler.Instance.startFromLevelSelection = false;
			LevelController.Instance.LevelsInteractable(true);
			if(!GameControler.Instance.tutorial){
				GuiNavigationManager.Instance.dontChangeNaviagtion = true;
				defaultLevelIsSelected = true;
				int levelAfterWin = GameControler.Instance.levelToLoad;
				
				// Finds the Level whose levelNumber equals the level just loaded; if none matches,
				// the default first selection is kept.
				for (int i = 0; i < LevelController.Instance.levels.Length; i++) {
					if(LevelController.Instance.levels[i].levelNumber == levelAfterWin){
						currentObjectSelected = LevelController.Instance.levels[i].gameObject;
						previousObjectSelected = currentObjectSelected;
						print(currentObjectSelected.transform.parent.name);
						break;
					}
				}
				StartCoroutine(WaitAndEnableChangingNavigation());
			}
		}
	}
	
	IEnumerator WaitAndEnableChangingNavigation(){
		yield return new WaitForSeconds (1);
		GuiNavigationManager.Instance.dontChangeNaviagtion = false;
	}
	
	void Update () {
		if(guiManager.currentScreen == WhichScreen.ScreenName.singlePlayer){
			CheckIfNavigationTypeWasChanged();
			
			if(currentNavigationType == GuiNavigationManager.NavigationType.pad){
				mouseCameraMovement.mouseActive = false;
				CheckWhatIsSelected();
				FocusCameraOnSelectedObject();
			}
			else{ 
				mouseCameraMovement.mouseActive = true;
			}
		}
	}
	
	void CheckIfNavigationTypeWasChanged(){
		currentNavigationType = guiManager.navigationType;
		
		if (previousNavigationType != currentNavigationType){
			previousNavigationType = currentNavigationType;
		}
	}
	
	void CheckWhatIsSelected(){
			if (!defaultLevelIsSelected) {
				currentObjectSelected = eventSystem.currentSelectedGameObject;
			}
			else{ 
				defaultLevelIsSelected = false;
				eventSystem.SetSelectedGameObject(currentObjectSelected);
			}
		// Leaving a level for the back or shop button points both buttons' up navigation at that
		// level, so pressing up returns to it; moving between the two buttons keeps the earlier
		// target.
		if (previousObjectSelected != currentObjectSelected) {
			if (currentObjectSelected == backButton || currentObjectSelected == shopButton) {
				notLevelSelected = true;
				if(previousObjectSelected != backButton && previousObjectSelected !=  shopButton){
					levelToNavigate = previousObjectSelected;
					ChangeNavigationInObject(backButton, levelToNavigate);
					ChangeNavigationInObject(shopButton, levelToNavigate);
				}
			} 
			else {
				notLevelSelected = false;
			}
			previousObjectSelected = currentObjectSelected;
		}
	}

	/// <summary>
	/// SmoothDamp with a 0.2 second smooth time eases x toward the chosen object and y toward a
	/// fixed height: 95 for the back and shop buttons, otherwise 150 or 108 depending on whether
	/// the selection's parent sits above or below its local origin.
	/// </summary>
	void FocusCameraOnSelectedObject(){
		if(moveCamera){
		CheckIfUpperOrLoverLevel();
			if (notLevelSelected) {
				float smoothX = Mathf.SmoothDamp(cam.position.x, levelToNavigate.transform.position.x, ref camVelocityX, camSmoothX);
				float smoothY = Mathf.SmoothDamp(cam.position.y, camPosYOtherButtons, ref camVelocityY, camSmoothY);
				cam.transform.position = new Vector3(smoothX, smoothY, cam.transform.position.z);
			} 
			else{ 
				// previousObjectSelected already equals the current selection here, because
				// CheckWhatIsSelected ran earlier in the same Update.
				float smoothX = Mathf.SmoothDamp(cam.position.x, previousObjectSelected.transform.position.x, ref camVelocityX, camSmoothX);
				float smoothY = Mathf.SmoothDamp(cam.position.y, camPosYTarget, ref camVelocityY, camSmoothY);
				cam.transform.position = new Vector3(smoothX, smoothY, cam.transform.position.z);
			}
		}
	}
	
	void CheckIfUpperOrLoverLevel(){
		if (currentObjectSelected.transform.parent.localPosition.y > 0) {
			camPosYTarget = camPosYUpperLevel;
		} 
		else{
			camPosYTarget = camPosYLowerLevel;
		}
	}
	
	private void ChangeNavigationInObject(GameObject changedObject, GameObject target){
		Selectable selectable = changedObject.GetComponent<Selectable>();
		Selectable selectableTarget = target.GetComponent<Selectable>();		
		// Navigation is a struct, so it is copied, edited and assigned back; editing
		// selectable.navigation in place would not change the button.
		Navigation nav = selectable.navigation;
		nav.selectOnUp = selectableTarget;
		selectable.navigation = nav;
	}

	/// <summary>
	/// Lets other code set the selection; it becomes the camera target and is pushed into the
	/// EventSystem on the next pad update.
	/// </summary>
	public void CurrentObjectSelected(GameObject currentObject){
		currentObjectSelected = currentObject;
			levelToNavigate = currentObjectSelected;
			defaultLevelIsSelected = true;
	}

}
