/*
 * Runs the in-game HUD. One instance per scene finds its texts and panels by hierarchy path in
 * Awake, and other code then sends counts and visibility changes through the static Instance.
 * Bean, match and life counters are written as plain integer strings. The matches and
 * stunning-fart indicators are driven through Animator parameters, and their last requested state
 * is kept so that switching the indicator panel can replay it. It also spawns the lose screen
 * under a tagged spawn point and sends Escape presses to the pause controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameGUI : MonoBehaviour {
	GameObject points;
	GameObject indicators;
	GameObject greenBeansRoot;
	Text greenBeansText;
	Text matchesText;
	Text heartText;
	GameObject heartGameObject;
		
	Animator indicatorAnimator;

	Text greenBeansPointsText;
	Text goldBeansPointsText;

	GameObject checkpointCounter;
	GameObject onStartRun;
	GameObject pointsController;

	Transform looseScreenSpawnPoint;
	public GameObject looseScreenPrefab;

	static InGameGUI instance = null;

	/// <summary>
	/// Last state requested for the two indicators; both start true and are re-sent to the Animator
	/// by SetIndicatorsActive.
	/// </summary>
	bool matchesActive = true;
	bool stunningFartActive = true;

	public static InGameGUI Instance{
		get { return instance; }
	}

	void Awake(){
		// A second copy destroys its whole GameObject and returns before any lookup, so only the
		// first instance keeps the static reference.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		AssignGameObjects ();
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			PauseGame.Instance.Pause ();
		}
	}

	void AssignGameObjects(){
		// In the scene named Win only the two points texts are found, so every other field stays
		// null there and the indicator, heart, counter and lose-screen methods would throw if
		// called in that scene.
		if (SceneManager.GetActiveScene ().name != "Win") {
			points = GameObject.Find ("Canvas/Points");
			indicators = GameObject.Find ("Canvas/Indicators");
			greenBeansText = GameObject.Find ("Canvas/Indicators/GreenBeans/Text").GetComponent<Text> ();
			matchesText = GameObject.Find ("Canvas/Indicators/Matches/Text").GetComponent<Text> ();
			greenBeansRoot = GameObject.Find ("Canvas/Indicators/GreenBeans");
			heartGameObject = GameObject.Find ("Canvas/Indicators/Lifes");
			heartText = GameObject.Find ("Canvas/Indicators/Lifes/Text").GetComponent<Text> ();
		
			greenBeansPointsText = GameObject.Find ("Canvas/Points/GreenBeans/Text").GetComponent<Text> ();
			goldBeansPointsText = GameObject.Find ("Canvas/Points/GoldBeans/Text").GetComponent<Text> ();
		
			checkpointCounter = GameObject.Find ("Canvas/Counters/CheckpointCounter");
			onStartRun = GameObject.Find ("Canvas/Counters/StartRun");
			pointsController = GameObject.Find ("PointsAndStarsController");

			indicatorAnimator = indicators.GetComponent<Animator> ();
			looseScreenSpawnPoint = GameObject.FindGameObjectWithTag ("LooseScreenSpawnPoint").transform;
		} else {
			greenBeansPointsText = GameObject.Find ("Canvas/Points/GreenBeans/Text").GetComponent<Text> ();
			goldBeansPointsText = GameObject.Find ("Canvas/Points/GoldBeans/Text").GetComponent<Text> ();
		}
	}

	public void UpdateGreenBeanText(int greenBeanAmount){
		greenBeansText.text = greenBeanAmount.ToString ();
	}

	public void UpdateMatchesText(int matchesAmount){
		matchesText.text = matchesAmount.ToString ();
	}

	public void UpdateHeartText(int heartAmount){
		heartText.text = heartAmount.ToString ();
	}

	public void UpdateBeansPointsText(int greenBean, int goldBean){
		greenBeansPointsText.text = greenBean.ToString ();
		goldBeansPointsText.text = goldBean.ToString ();
	}

	public void SetIndicatorsActive(bool active){
		indicators.SetActive (active);
		// Re-sends the saved indicator states after the panel is switched, through the same
		// setters, which store the same values again.
		MatchesActive (matchesActive);
		StunningFartActive (stunningFartActive);
	}

	public void IndicatorsAnimation(bool active){
		indicatorAnimator.SetTrigger("ChangeIndicatorsState");
		indicatorAnimator.SetBool("IndicatorsActive", active);
		// Unlike SetIndicatorsActive, this overwrites both saved states with active, so a later
		// SetIndicatorsActive replays this value.
		MatchesActive (active);
		StunningFartActive (active);
	}

	public void SetPointsActive(bool active){
		points.SetActive (active);
	}

	public void SetCheckpointCounterActive(bool active){
		checkpointCounter.SetActive (active);
	}

	public void SetOnStartRunActive(bool active){
		onStartRun.SetActive (active);
	}

	public void SetHeartsActive(bool active){
		heartGameObject.SetActive (active);
	}

	public void MatchesActive(bool active){
		matchesActive = active;
		indicatorAnimator.SetBool ("Matches", active);
		indicatorAnimator.SetTrigger ("ChangeMatches");
	}

	public void StunningFartActive(bool active){
		stunningFartActive = active;
		indicatorAnimator.SetBool ("StunningFarts", active);
		indicatorAnimator.SetTrigger ("ChangeStunningFarts");
	}

	public void TurnOnLooseMonsters(){
		// The lose screen is created at the spawn point and parented to it, then its local
		// position is zeroed so it sits on the parent's origin.
		GameObject looseScreen = Instantiate (looseScreenPrefab, looseScreenSpawnPoint.position, Quaternion.identity);
		looseScreen.transform.parent = looseScreenSpawnPoint;
		RectTransform lrt = looseScreen.GetComponent<RectTransform> ();
		lrt.localPosition = new Vector2 (0, 0);
	}

	public void SetGreenBeansActive(bool active){
		greenBeansRoot.SetActive (active);
	}
}
