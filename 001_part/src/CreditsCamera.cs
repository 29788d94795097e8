/*
 * Callback that leaves the credits via CreditsController.LoadWinScreen; repeat calls are ignored
 * there.
 */
using UnityEngine;

public class CreditsCamera : MonoBehaviour
{
    public void GoToMainMenu()
    {
        CreditsController.Instance.LoadWinScreen();
    }
}
