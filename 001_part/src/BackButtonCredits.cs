/*
 * Button handler that leaves the credits through CreditsController.LoadWinScreen, which ignores
 * repeated clicks.
 */
using UnityEngine;

public class BackButtonCredits : MonoBehaviour
{
    public void GoToMainMenu()
    {
        CreditsController.Instance.LoadWinScreen();
    }
}
