/*
 * Sets startFromLevelSelection, starts the screen fade, and 0.8 real-time seconds later returns to
 * the main menu.
 */
using UnityEngine;

public class BackToMenuButton: MonoBehaviour {

    public void BackToMenu() {
        GameControler.Instance.startFromLevelSelection = true;
        FadeScreen.Instance.FadeIn();
        StartCoroutine(WaitAndLoadLevel());
    }

    System.Collections.IEnumerator WaitAndLoadLevel() {
        // Real time, so the wait still ends when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.8f);
        GameControler.Instance.BackToMainMenu();
    }
}
