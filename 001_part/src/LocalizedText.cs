/*
 * Polls each frame until LocalizationManager is ready, then writes the text for key into the
 * sibling Text and disables itself; if the manager is not ready within about 300 frames, the
 * component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour {

	public string key;

	int numberOfTries = 300;

	void Update () {
		LoadText();
	}

	public void LoadText(){

		if(!LocalizationManager.instance){
			if(numberOfTries >= 0){
				numberOfTries--;
			}
			else{
				Destroy(this);
			}
		}

		if(LocalizationManager.instance){
			if(LocalizationManager.instance.isReady){
				
				string value = LocalizationManager.instance.GetLocalizedValue(key);
				if(value != null){
					Text myText = GetComponent<Text>();
					myText.text = LocalizationManager.instance.GetLocalizedValue(key);
				}
				enabled = false;
			}
			else{
				if(numberOfTries >= 0){
					numberOfTries--;
				}
				else{
					Destroy(this);
				}
			}
		}
	}
}
