/*
 * Sets the localized start prompt from the player's state, with flying taking priority over
 * swimming and running as the default, by setting the LocalizedText key and enabling that
 * component.
 */
using UnityEngine;

public class RunTextChange : MonoBehaviour {

	LocalizedText localizedText;

	void Start () {
		localizedText = GetComponent<LocalizedText> ();
		CheckPlayerState ();
	}

	void CheckPlayerState(){
		bool flying = PlayerAbilities.Instance.flying;
		bool swimming = PlayerAbilities.Instance.swimming;

		if (flying) {
			ChangeText ("text_fly");
		} else if (swimming) {
			ChangeText ("text_swim");
		} else {
			ChangeText ("text_run");
		}
	}

	void ChangeText(string newText){
		localizedText.key = newText;
		localizedText.enabled = true;
	}
}
