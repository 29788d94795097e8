/*
 * Switches between the custom and random multiplayer room panels, both hidden at start. Each Show
 * method starts the camera animation, records the screen in WhichScreen and activates its own room
 * while deactivating the other, so only one room panel is visible afterward.
 */
using UnityEngine;

public class MenuMultiplayerController : MonoBehaviour
{
    public GameObject customRoom;
    public GameObject randomRoom;

    private void Start()
    {
        customRoom.SetActive(false);
        randomRoom.SetActive(false);
    }

    #region Multiplayer Menus

    public void ShowCustomRoom()
    {
        MainMenuCameraController.Instance.GoToMultiPlayerCustom();
        MainMenuCameraController.Instance.ScreenMultiPlayerCustom();
        customRoom.SetActive(true);
        randomRoom.SetActive(false);
    }

    public void ShowRandomRoom()
    {
        MainMenuCameraController.Instance.GoToMultiPlayerRandom();
        MainMenuCameraController.Instance.ScreenMultiPlayerRandom();
        randomRoom.SetActive(true);
        customRoom.SetActive(false);
    }

    #endregion
}
