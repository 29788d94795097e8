/*
 * Forwards a UI press to the shared PauseGame instance's Pause method.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public void Pause()
    {
        PauseGame.Instance.Pause();
    }
}
