/*
 * Saves a UI toggle's state under the PlayerPrefs key "Form", as 1 for on and 0 for off.
 */
using UnityEngine;

public class FormToggle : MonoBehaviour {

    private UnityEngine.UI.Toggle toggleForm;
	// Use this for initialization
	void Start () {
        toggleForm = GetComponent<UnityEngine.UI.Toggle>();
	}

    public void ToggleActivation(){
        
        if(toggleForm.isOn){
            UnityEngine.PlayerPrefs.SetInt("Form",1);
        }

        else{
            UnityEngine.PlayerPrefs.SetInt("Form",0);
        }
    }
}
