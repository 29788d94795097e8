/*
 * Runs the player's two consumable boosters in a networked round: a slow-enemy action with a
 * countdown panel, and match charges that power a jump or a dash under a radial cooldown image.
 * StartBoostersController must run first, because it looks up the UI objects, reads the key
 * bindings from PlayerPrefs, finds the player's particle and sound components and loads the charge
 * counts from Saver. Update then polls the bound keys each frame and calls the Use methods. Those
 * methods set guard flags and start coroutines by name, and the coroutines update the UI and clear
 * the flags when their timers end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


public class BoostersController_net : MonoBehaviour {

	private GameObject fartButton;
	private GameObject fartActivated;
	private Text fartTimer;
	/// <summary>
	/// Mirrors the button animator's warning bool, so SlowEnemyWarning only writes the animator
	/// when the state actually changes.
	/// </summary>
	private bool fartWarningActive = false;
	[HideInInspector]
	public bool fartActive = false;

	private GameObject matchesButton;
	private GameObject matchesCounter;
	[HideInInspector]
	public bool matchesActive = false;
	private Image matchesActiveCounter;

	public float enemySlowTime;

	/// <summary>
	/// The single live controller, registered in Awake and exposed through Instance.
	/// </summary>
	private static BoostersController_net instance = null;

	/// <summary>
	/// Update reads fartAmount only as a gate. matchesAmount is one pool shared by power jump,
	/// power dash and match throwing, and it is what the counter label shows.
	/// </summary>
	int fartAmount;
	int matchesAmount;

	[HideInInspector]
	public Enemy_net enemy;

	KeyCode fartKey;
	KeyCode powerJumpKey;
	KeyCode powerDashKey;

	public static BoostersController_net Instance {
		get { return instance; }
	}
	void Awake() {
		// The first instance to wake keeps the slot, and a later duplicate destroys its whole
		// GameObject before it can register.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
	}

	PlayerSkinSounds playerSound;
	ParticleSystem fart;
	PlayerAbilities_net player;

	public void StartBoostersController (PlayerAbilities_net _player) {
		fartButton = GameObject.Find ("Canvas/Buttons/SlowDownButton");
		matchesButton = GameObject.Find ("Canvas/Buttons/FastClimbingButton");
		matchesCounter = GameObject.Find ("Canvas/Buttons/FastClimbingButton/ClimbCounter");
		matchesActiveCounter = matchesButton.transform.Find ("ActiveCounter").GetComponent<Image> ();



		// Enum.Parse throws when a stored binding is empty or is not a KeyCode name, so the
		// SlowEnemy, FartyJump and FartyDash preferences must hold valid names before this runs.
		fartKey = (KeyCode)System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString ("SlowEnemy"));
		powerJumpKey = (KeyCode)System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString ("FartyJump"));
		powerDashKey = (KeyCode)System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString ("FartyDash"));

		player = _player;
		fart = player.transform.Find ("Skin/Body/Farts/FartStop").GetComponent<ParticleSystem> ();
		playerSound = player.transform.Find ("Skin").GetComponent<PlayerSkinSounds> ();

		// Without a Saver the counts fall back to 1 slow-enemy use and 999 match charges.
		if (Saver.Instance) {
			fartAmount = Saver.Instance.fartMultiplayer;
			matchesAmount = Saver.Instance.matchesMultiplayer;
		} else {
			fartAmount = 1;
			matchesAmount = 999;
		}
		fartActivated = fartButton.transform.Find ("Activated").gameObject;
		// The countdown panel and the radial fill both start hidden and are shown only once a
		// booster is used.
		fartActivated.SetActive (false);

		matchesActiveCounter.enabled = false;

		fartTimer = fartActivated.transform.Find ("Timer").GetComponent<Text> ();

		DisplayOnButton (matchesCounter, matchesAmount);

	}

	void Update () {
		// Each binding is checked on its own, so several boosters can fire in the same frame.
		if (Input.GetKeyDown(fartKey)) {
			if (fartAmount > 0) {
				UseSlowEnemy ();
			}
		}
		if (Input.GetKeyDown(powerJumpKey)) {
			if (matchesAmount > 0) {
				UsePowerJump ();
			}
		}
		if (Input.GetKeyDown(powerDashKey)) {
			if (matchesAmount > 0) {
				UsePowerDash ();
			}
		}
		// R is hard-wired to throw a match; it is gated on matchesAmount but does not consume a
		// charge.
		if (Input.GetKeyDown(KeyCode.R)) {
			if (matchesAmount > 0) {
				UseThrowMatch ();
			}
		}
	}

	public void UseSlowEnemy () {
		// The guard is fartActive, which is public and is not reset anywhere in this class, so
		// here only the first call starts SlowCoroutine.
		if (!fartActive) {
			fartActive = true;
			fartActivated.SetActive (true);
			StartCoroutine ("SlowCoroutine");
		}
	}

	public void UsePowerJump () {
		// Jump and dash share the charge pool and the matchesActive lock, so either one blocks the
		// other until ActiveCounter finishes. The local count and Saver's copy drop by one
		// together; for example, 3 charges become 2 in both.
		if (matchesAmount > 0) {
			if (!matchesActive) {
				matchesActive = true;
				matchesActiveCounter.gameObject.SetActive (true);
				matchesAmount -= 1;
				if (Saver.Instance) {
					Saver.Instance.matchesMultiplayer--;
				}
				StartCoroutine ("PowerJump");
			}
		}
	}
	public void UsePowerDash () {
		if (matchesAmount > 0) {
			if (!matchesActive) {
				matchesActive = true;
				matchesActiveCounter.gameObject.SetActive (true);
				matchesAmount -= 1;
				if (Saver.Instance) {
					Saver.Instance.matchesMultiplayer--;
				}
				StartCoroutine ("PowerDash");
			}
		}
	}

	void UseThrowMatch () {
		player.CmdThrow ();
	}

	/// <summary>
	/// Saver receives the local count outright rather than its own increment, which brings the two
	/// values back into step.
	/// </summary>
	public void AddPower () {
		matchesAmount += 1;
		DisplayOnButton (matchesCounter, matchesAmount);
		if (Saver.Instance) {
			Saver.Instance.matchesMultiplayer = matchesAmount;
		}
	}

	/// <summary>
	/// Plays the effect and sound, starts FartCloud at the player's transform and disables the
	/// button. The closing one-second wait holds nothing back, because the cloud runs as its own
	/// coroutine.
	/// </summary>
	public IEnumerator SlowCoroutine () {
		Debug.Log ("pierdzenie");
		fart.Play ();
		playerSound.PlaySound ("fart");
		StartCoroutine (FartCloud (player.transform));

		fartButton.GetComponent<Button> ().interactable = false;

		yield return new WaitForSeconds (1f);
	}

	private IEnumerator FartCloud (Transform fartCloudPosition) {
		// For about one second of frames the cloud compares x positions, and the first frame the
		// player is less than 7 units ahead of the enemy the stun begins. For example, a player at
		// x 20 and an enemy at x 15 give a gap of 5, and a stun starts. An enemy ahead of the
		// player gives a negative gap, which always passes.
		for (float i = 0; i < 1; i += Time.deltaTime) {
			Debug.Log (i);
			if (fartCloudPosition.position.x - Enemy_net.Instance.transform.position.x < 7) {
				Enemy_net.Instance.anim.SetBool ("Stunned", true);
				Enemy_net.Instance.StartCoroutine ("Stunned", enemySlowTime);
				float timer = 0;
				while (timer < enemySlowTime) {
					// stunned is set again every frame so it stays true for the whole stun. The
					// label rounds the remaining time; with enemySlowTime 3 and timer 0.6, 2.4
					// shows as "2".
					Enemy_net.Instance.stunned = true;
					fartTimer.text = (enemySlowTime - timer).ToString ("0");
					yield return null;
					timer += Time.deltaTime;
				}
				Enemy_net.Instance.stunned = false;
				Enemy_net.Instance.anim.SetBool ("Stunned", false);
				break;
			}
			yield return null;
		}
		// The panel with the countdown hides once the stun ends or the shark was never close.
		fartActivated.SetActive (false);
	}

	public IEnumerator PowerJump () {
		StartCoroutine ("ActiveCounter");

		DisplayOnButton (matchesCounter, matchesAmount);
		yield return null;
	}
	public IEnumerator PowerDash () {
		StartCoroutine ("ActiveCounter");

		DisplayOnButton (matchesCounter, matchesAmount);

		yield return null;
	}
	IEnumerator ActiveCounter () {
		// The fill counts down from 1 to 0 over about one second. Only after that is matchesActive
		// cleared, which releases the lock on jump and dash.
		for (float timer = 1; timer >= 0; timer -= Time.deltaTime) {
			matchesActiveCounter.enabled = true;
			matchesActiveCounter.fillAmount = timer;
			yield return null;
		}
		matchesActiveCounter.gameObject.SetActive (false);
		matchesActive = false;
		matchesActiveCounter.enabled = false;
	}
	void DisplayOnButton (GameObject counter, int amount) {
		// The count is written to the first Text component on the counter object.
		counter.gameObject.GetComponents<Text>()[0].text = amount.ToString();
	}
	public void SlowEnemyWarning (bool warning) {
		// Does nothing while the button is inactive, and otherwise acts only when the requested
		// warning differs from the current one.
		if (fartButton.activeSelf) {
			if (!fartWarningActive && warning) {
				fartButton.GetComponent<Animator> ().SetBool ("warning", true);
				fartWarningActive = true;
			} else if (fartWarningActive && !warning) {
				fartButton.GetComponent<Animator> ().SetBool ("warning", false);
				fartWarningActive = false;
			}
		}
	}
}
