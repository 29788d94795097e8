using UnityEngine;

/// <summary>
/// UI callback that resumes play by forwarding to PauseGame.Instance.ResumeButton.
/// </summary>
public class UnpauseButton : MonoBehaviour
{
    public void ResumeGame()
    {
        PauseGame.Instance.ResumeButton();
    }
}
