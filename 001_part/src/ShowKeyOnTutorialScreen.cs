/*
 * Shows a tutorial key prompt either as text or as a pad image; each method fills one form and
 * hides the other. Awake expects child objects named Key and PadKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowKeyOnTutorialScreen : MonoBehaviour {

	private Text keyText;
	private Image padKey;

	void Awake(){

		keyText = transform.Find ("Key").GetComponentInChildren<Text> ();
		padKey = transform.Find ("PadKey").GetComponentInChildren<Image> ();
	}

	public void ShowTextInKey(string _keyText){

		keyText.text = _keyText;
		padKey.gameObject.SetActive (false);
	}

	public void ShowKeyImage(Sprite keySprite){

		padKey.sprite = keySprite;
		// Hides the whole Key object through the text's parent, not only the text itself.
		keyText.transform.parent.gameObject.SetActive (false);
	}

}
