/*
 * Plays the input-change banner through one static instance; its two methods fire the Animator
 * triggers for the keyboard or pad message, as InputHandler does on device changes.
 */
using UnityEngine;

public class InputNotification : MonoBehaviour {

	static InputNotification instance = null;

	Animator anim;

	public static InputNotification Instance{
		get{return instance;}
	}

	void Awake(){
		//SingletonPattern------------------
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		//----------------------------------

		anim = GetComponent<Animator> ();
	}

	public void ShowKeyboardNotification(){
		anim.SetTrigger ("DownKeyboard");
	}

	public void ShowPadNotification(){
		anim.SetTrigger ("DownPad");
	}

}
