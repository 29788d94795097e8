/*
 * Plays UI click, purchase and refusal sounds from the AudioSources on its object, reached through
 * a static Instance that is assigned only in the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickSound : MonoBehaviour {
	public static ClickSound Instance{
		get{
			return instance;
		}
	}

	public AudioClip click1;
	public AudioClip click2;
	public AudioClip click3;
	private int whichClick;

	private static ClickSound instance = null;
	private AudioSource[] audioSources;
	private AudioSource audioClick;
	private AudioSource audioKaChing;
	private AudioSource audioCantBuy;

	void Awake () {
		// Outside MainMenu the Instance is left unchanged and duplicates are kept.
		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			if (instance != null && instance != this) {
				Destroy (gameObject);
				return;
			} else {
				instance = this;
			}
		}
	}

	void Start () {
		audioSources = GetComponents<AudioSource> ();
		audioClick = audioSources [0];

		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			// The second and third AudioSources are read only in MainMenu; KaChing and CantBuy
			// depend on them.
			audioKaChing = audioSources [1];
			audioCantBuy = audioSources [2];
		}
	}
	
	public void ClickButton(){
		// Integer Random.Range excludes 3, so this yields 1 or 2 and picks click1 or click2.
		// click3 is played only by ChangeSelectionClick.
		whichClick = UnityEngine.Random.Range (1, 3);
		audioClick.pitch = UnityEngine.Random.Range (0.85f, 1.15f);
		if (whichClick == 1) {
			audioClick.clip = click1;
			audioClick.Play ();
		} else {
			audioClick.clip = click2;
			audioClick.Play ();
		}
	}

	public void ChangeSelectionClick(){
		audioClick.pitch = UnityEngine.Random.Range (0.85f, 1.15f);
		audioClick.clip = click3;
		audioClick.Play ();
	}

	public void KaChing(){
		audioKaChing.pitch = UnityEngine.Random.Range (0.95f, 1.05f);
		audioKaChing.Play ();
	}

	public void CantBuy(){
		// On the shop screen, a refusal triggers Baba's hit reaction instead of the sound.
		if (WhichScreen.Instance.currentScreen != WhichScreen.ScreenName.shop) {
			audioCantBuy.pitch = UnityEngine.Random.Range (0.95f, 1.05f);
			audioCantBuy.Play ();
		} else {
			Baba.Instance.Hit ();
		}
	}
}
