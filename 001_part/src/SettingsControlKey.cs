using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A keyboard or pad tab of the controls settings, with a Selectable in its children.
/// </summary>
public class SettingsControlKey : MonoBehaviour {

	public void Interactable(bool interactable){
		GetComponentInChildren<Selectable>().interactable = interactable;
	}

	public void Active(){
		GetComponent<Animator>().SetBool("Active", true);
	}

	public void NotActive(){
		GetComponent<Animator>().SetBool("Active", false);
	}
}
