/*
 * Pans the level-map camera when the mouse sits near a screen edge, only while mouse navigation is
 * active, and stops it at four boundary transforms.
 */
using UnityEngine;

public class LevelsCameraMovement : MonoBehaviour {

	private float mousePosX;
	private float mousePosY;
	private Vector3 mousePos;
	
	public Transform boundUp;
	public Transform boundDown;
	public Transform boundLeft;
	public Transform boundRight;

	public float sensMax = 1.5f;
	private float sens = 1.5f;
	
	[HideInInspector]
	public bool mouseActive = true;
	
	
	void OnEnable(){
		MainMenuCameraController.Instance.CameraIsNotMoving();
	}
	
	void FixedUpdate () {
		if(GuiNavigationManager.Instance.navigationType == GuiNavigationManager.NavigationType.mouse){
			mousePosX = Input.mousePosition.x / Screen.width; 
			mousePosY = Input.mousePosition.y / Screen.height; 
			mousePos = new Vector3(mousePosX - 0.5f, mousePosY - 0.5f, 0);

			CheckBoundaries();

			// The mouse position is centred to -0.5..0.5, so only the outer tenth of each side
			// moves the camera; e.g. x at 95% of the width gives 0.45, translating by 0.45 times
			// sens. sens grows by 0.1 per fixed step to at most 0.1 above sensMax and drops to 0
			// once the cursor moves inward.
			if(mousePos.x > 0.4f || mousePos.x < -0.4f || mousePos.y > 0.4f || mousePos.y < -0.4f){
				if(sens <= sensMax)
					sens += 0.1f;
				transform.Translate(mousePos * sens, Space.World);
			}
			else{
				sens = 0;
			}
		}	
	}

	/// <summary>
	/// Zeroes only the axis pushing past a bound, so the camera can still slide along that bound.
	/// </summary>
	void CheckBoundaries() {
		if (transform.position.y >= boundUp.position.y && mousePos.y > 0) {
			mousePos.y = 0;
		}
		if (transform.position.y <= boundDown.position.y && mousePos.y < 0){ 
			mousePos.y = 0;
		}		
		if (transform.position.x <= boundLeft.position.x && mousePos.x < 0) {
			mousePos.x = 0;
		}		
		if (transform.position.x >= boundRight.position.x && mousePos.x > 0){ 
			mousePos.x = 0;
		}
	}
}
