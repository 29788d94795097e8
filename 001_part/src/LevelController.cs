/*
 * Drives the single-player level map: it sets up each Level and the gold-bean notification on
 * start, opens and closes the difficulty panel, and starts the chosen level. ChooseLevelDifficulty
 * and BackFromDifficulty mirror each other, switching the same animators, camera panning, level
 * interactivity and WhichScreen record in opposite directions. levelToLoad must be set before
 * ChooseLevelDifficulty or PlayLevel, since both use it to index saved level data and pick the
 * music and level. A duplicate found in Awake destroys its own GameObject, so the first instance
 * is kept.
 */
using UnityEngine;
using System.Collections;
using Rewired;
using UnityEngine.UI;
using Steamworks;

public class LevelController : MonoBehaviour {

	private static LevelController instance = null;
	public static LevelController Instance{
		get {return instance;}
	}
	public string currentScreen;
	public string previousScreen;
	public Level[] levels;
	[HideInInspector]
	public int levelToLoad;
	[HideInInspector]
	public bool easy;
	public Animator anim;
	public LevelsCameraMovement cameraMovement;
	public Animator backButtonAnimator;
	public Animator pointsAnimator;
	public GameObject notification;
	public bool levelsInteractable;
	/// <summary>
	/// Starts true and is cleared by any unlocked level that still has a zero highscore; nothing
	/// here sets it back to true.
	/// </summary>
	private bool goldBeanNotification = true;

	[SerializeField]
	private GameObject handWithGoldBean;
	[SerializeField]
	private Button harderButton;
	[SerializeField]
	private GameObject harderButtonLock;
	public bool hardCompleted;

	void Awake(){
		if (instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	void Start () {
		CheckIfLevelsUnlocked();
	}

	public void CheckIfLevelsUnlocked(){
		for (int i = 0; i < levels.Length; i++) {
			levels[i].SetUpLevel();
			if(levels[i].unlocked && levels[i].levelHighscore == 0){
				goldBeanNotification = false;
			}
		}

		NotificationsController.Instance.ShowNotification(goldBeanNotification);
		Saver.Instance.SaveLevels();
	}

	public void ChooseLevelDifficulty(){

		bool harderCompleted = Saver.Instance.levels[levelToLoad].completedHarder;
		hardCompleted = Saver.Instance.levels[levelToLoad].completed;

		// The gold-bean hand shows only when the normal mode is completed and the harder mode is
		// not; the harder button and its lock follow normal-mode completion alone.
		if(hardCompleted){
			if (harderCompleted){
				handWithGoldBean.SetActive(false);
			}
			else{
				handWithGoldBean.SetActive(true);
			}
		}
		else{
			handWithGoldBean.SetActive(false);
		}
		harderButton.interactable = hardCompleted;
		harderButtonLock.SetActive(!hardCompleted);

		anim.SetBool("Up", true);
		cameraMovement.enabled = false;
		HidePoints();
		ShowBackButton();
		LevelsInteractable(false);
		ScreenDifficulty();
	}

	public void BackFromDifficulty(){
		anim.SetBool("Up", false);
		cameraMovement.enabled = true;
		HideBackButton();
		ShowPoints();
		LevelsInteractable(true);
		ScreenSinglePlayer();
	}

	// The difficulty panel's buttons: easy true for the easy button, false for the harder one.
	public void ChooseDifficulty(bool _easy){
		easy = _easy;
		StartCoroutine(PlayLevel());
	}

	public void LevelsInteractable(bool interactable){
		levelsInteractable = interactable;
	}

	public IEnumerator PlayLevel(){
		Cursor.visible = false;
		// Waits 0.8 seconds before touching any game state; achievement stats are reset only when
		// that singleton exists, and the level still starts without it.
		yield return new WaitForSeconds (0.8f);
		if(SteamAchivements.Instance){
			SteamAchivements.Instance.ResetStatsBeforeRun();
			SteamAchivements.Instance.SetDifficulty(easy);
		}

        // Passes the level index as text, e.g. levelToLoad 3 becomes "3".
        Music.Instance.PlayMusic(levelToLoad.ToString());
		if(easy){
			GameControler.Instance.SetLevelHard(levelToLoad);
		}
		else{
			GameControler.Instance.SetLevelHarder(levelToLoad);
		}
	}

	/// <summary>
	/// Turns off every level's BoxCollider2D for 1.5 seconds, so clicks in that window don't reach
	/// the levels; each Level needs that component.
	/// </summary>
	public IEnumerator LevelsNotSelectable(){
		foreach (Level level in levels) {
			level.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
		yield return new WaitForSeconds (1.5f);
		foreach (Level level in levels) {
			level.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	public void ShowPoints(){
		pointsAnimator.SetBool("Down", true);
	}
	
	public void HidePoints(){
		pointsAnimator.SetBool("Down", false);
	}
	
	public void ShowBackButton(){
		backButtonAnimator.SetBool("Up", true);
		backButtonAnimator.SetBool("Down", false);
	}
	
	public void HideBackButton(){
		backButtonAnimator.SetBool("Up", false);
		backButtonAnimator.SetBool("Down", true);
	}

	/// <summary>
	/// Stores the screen being left as previous before switching, so WhichScreen keeps the last two
	/// screens.
	/// </summary>
	public void ScreenDifficulty(){
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.difficulty;
	}

	public void ScreenSinglePlayer(){
        WhichScreen.Instance.previousScreen = WhichScreen.Instance.currentScreen;
        WhichScreen.Instance.currentScreen = WhichScreen.ScreenName.singlePlayer;
	}

	/// <summary>
	/// Starts the level directly with easy forced true, skipping the panel and the back button but
	/// still raising the panel animation and locking the map.
	/// </summary>
	public void StartLevelNoDifficultyMenu(){
		easy = true;
		anim.SetBool("Up", true);
		cameraMovement.enabled = false;
		HidePoints();
		LevelsInteractable(false);
		StartCoroutine(PlayLevel());
	}

}
