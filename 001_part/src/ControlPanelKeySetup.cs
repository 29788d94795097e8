using UnityEngine;
using UnityEngine.UI;

public class ControlPanelKeySetup : MonoBehaviour {

	/// <summary>
	/// Runs every time the panel opens so the tabs match the current input type.
	/// </summary>
	void OnEnable () {
		// tutaj resetuje mi kolorki buttonow w zaleznosci od tego na czym aktualnie gramy 
		ControlManager.Instance.SetupPanelKeyboardAndPadKeys ();
	}
}
