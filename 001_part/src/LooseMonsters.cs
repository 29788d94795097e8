/*
 * Drives the lose screen, whose sign shows what losing costs at each difficulty. SetLooseMonsters
 * locks the buttons and shows either the remaining hearts on hard or the collected green bean
 * total on harder, where the middle hands are also hidden. It then turns off the FxPro camera
 * effect and moves the monsters in depth to suit the camera's field of view. AddGreenBeans later
 * hands the collected beans to the points display and Steam stats, and ButtonsInteractable unlocks
 * the buttons and selects the first one for pad navigation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LooseMonsters : MonoBehaviour {

	static LooseMonsters instance = null;

	public GameObject heartSign;
	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;

	public GameObject greenBeanSign;
	public Text greenBeanText;
	int greenBeansCollected;


	Animator anim;

	bool fromCheckpoint;

	GameControler.Difficulty difficulty;

	public Animation greenBeanOnSign;

	public Button[] buttons;
	public GameObject firstSelectedButton;

	[SerializeField] GameObject middleLeftHand;
	[SerializeField] GameObject middleRightHand;

	public static LooseMonsters Instance{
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

		// True when the run started from a checkpoint; used as the withMiddle animator flag on the
		// hard sign.
		fromCheckpoint = GameControler.Instance.startFromCheckpoint > 0 ? true : false;

	}

	public void SetLooseMonsters(){

		difficulty = GameControler.Instance.difficulty;

		ButtonsNotInteractable ();

		// Only hard and harder change the sign; any other difficulty leaves both signs as they
		// are.
		switch (difficulty) {
		case GameControler.Difficulty.hard:
			ShowHeart ();
			break;
		case GameControler.Difficulty.harder:
			ShowGreenBean ();

			middleLeftHand.SetActive (false);
			middleRightHand.SetActive (false);
			break;
		}
		Camera cam = CameraFollow.Instance.gameObject.GetComponentInChildren<Camera> ();

		if (Camera.main.GetComponent<FxPro> ()) {
			Camera.main.GetComponent<FxPro> ().enabled = false;
		}

		// GetComponentInParent checks this object first, so this is this object's own transform.
		Transform monsters = GetComponentInParent<Transform> ();
		// Wider views push the monsters to lower z: 110 or more gives -3, 107 gives -2, 103 gives
		// -1, and 100 or less gives 1.
		if (cam.fieldOfView > 100) {
			if (cam.fieldOfView >= 105) {
				if (cam.fieldOfView >= 110) {
					monsters.position = new Vector3 (monsters.position.x, monsters.position.y, -3);
				} else {
					monsters.position = new Vector3 (monsters.position.x, monsters.position.y, -2);
				}
			} else {
				monsters.position = new Vector3 (monsters.position.x, monsters.position.y, -1);
			}
		} else {
			monsters.position = new Vector3 (monsters.position.x, monsters.position.y, 1);
		}
	}

	public void ShowHeart(){
		greenBeanSign.SetActive (false);					
		anim.SetBool ("withMiddle", fromCheckpoint);

		int lifes;

		// Without a GameControler three hearts are shown.
		if (GameControler.Instance) {
			lifes = GameControler.Instance.lifes;
		} else {
			lifes = 3;
		}

		// Life counts outside 0 to 3 match no case, so the hearts keep their current visibility.
		switch(lifes){
		case 0:
			heart1.SetActive (false);
			heart2.SetActive (false);
			heart3.SetActive (false);
			break;
		case 1:
			heart1.SetActive (true);
			heart2.SetActive (false);
			heart3.SetActive (false);
			break;
		case 2:
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (false);
			break;
		case 3:
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (true);
			break;
		}
	}

	public void ShowGreenBean(){
		heartSign.SetActive (false);					
		anim.SetBool ("withMiddle", true);

		greenBeansCollected = GameControler.Instance.allGreenBeansCollected;

		// A negative total is shown as 0.
		if (greenBeansCollected > 0) {
			greenBeanText.text = greenBeansCollected.ToString ();
		} else {
			greenBeanText.text = "0";
		}
	}

	public void AddGreenBeans(){
		// Only harder gives beans back; with zero beans the points panel is hidden, but ShowPoints
		// still runs.
		if (difficulty == GameControler.Difficulty.harder) {
			if (greenBeansCollected > 0) {
				InGameGUI.Instance.SetPointsActive (true);
				PointsAndStarsCotroller.Instance.ShowPoints ();

				AddGreenBeansInGame.Instance.greenBeansToAdd = greenBeansCollected;
				greenBeanOnSign.Play ();

				// The Steam stat is only sent when a SteamAchivements instance exists.
				if(SteamAchivements.Instance){
					SteamAchivements.Instance.AddSteamStat (SteamAchivements.StatId.greenBeansAmount, greenBeansCollected);
				}

			} else {
				InGameGUI.Instance.SetPointsActive (false);
				PointsAndStarsCotroller.Instance.ShowPoints ();
			}
		}
	}

	public void ButtonsInteractable(){
		foreach (Button butt in buttons) {
			butt.interactable = true;
		}
			EventSystem.current.SetSelectedGameObject (firstSelectedButton);
	}

	public void ButtonsNotInteractable(){
		foreach (Button butt in buttons) {
			butt.interactable = false;
		}
	}
}
