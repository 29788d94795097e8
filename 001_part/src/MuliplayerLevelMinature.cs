/*
 * Makes a level model in the menu respond to the mouse by current screen: during multiplayer level
 * selection it sets its level on the TV and animates itself, while on the custom screen it
 * highlights a wall and a click returns to level selection.
 */
using UnityEngine;

public class MuliplayerLevelMinature : MonoBehaviour
{
	public int levelNumber;
	public TVMultiplayer tv;
	public Animator wallAnimator;
	private Animator anim;
	private void Start()
	{
		anim = GetComponent<Animator>();
	}
	private void OnMouseDown()
	{
		if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerLevelSelection)
		{
			tv.textureToShow = levelNumber;
			anim.SetTrigger("Choose");
			ClickSound.Instance.ClickButton();
		}
		else if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerCustom)
		{
			MainMenuCameraController.Instance.GoToLevelSelectionMultiplayer();
		}
	}
	private void OnMouseOver()
	{
		if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerLevelSelection)
		{
			anim.SetBool("Active", true);
		}
		else if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerCustom)
		{
			wallAnimator.SetBool("Active", true);
		}
	}
	private void OnMouseExit()
	{
		// Cleared on every exit whatever the screen, so a highlight set before the screen changed
		// still resets.
		anim.SetBool("Active", false);
		if (WhichScreen.Instance.currentScreen == WhichScreen.ScreenName.multiplayerCustom)
		{
			wallAnimator.SetBool("Active", false);
		}
	}
}
