using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Volume slider; its starting value comes from the listener volume.
/// </summary>
public class SoundSliderController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		var slider = GetComponent<Slider> ();

		slider.value = AudioListener.volume;


	}

	public void ChangeVolume(float volume){

		// Slider changes go to the effects volume, which is the listener volume.
		Music.Instance.ChangeEffectsVolume (volume);
	}
}
