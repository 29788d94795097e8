/*
 * Maps keyboard input to the player's abilities: W and D trigger the fart jump and dash, and Space
 * chooses climb, jump, double jump or ghost jump from the player's state flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewController_net : MonoBehaviour {

	PlayerAbilities_net playerAbilities;
	void Start () {
		playerAbilities = GetComponent<PlayerAbilities_net> ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.W)) {
			playerAbilities.FartJump ();
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			playerAbilities.FartDash ();
		}
		if (Input.GetKeyDown (KeyCode.Space)) {
			// Climbing takes priority when the player is at a wall and neither flying nor already
			// climbing.
			if (playerAbilities.wall && !playerAbilities.flying && !playerAbilities.climbing) {
				playerAbilities.StartCoroutine (
				"Climb"
				);
			} else if (!playerAbilities.climbing) {
				// A normal jump happens when grounded or not yet jumped; otherwise a double jump
				// happens only if doubleJump allows it.
				if (playerAbilities.grounded || !playerAbilities.jumped) {
					playerAbilities.Jump ();
				} else if (!playerAbilities.grounded || playerAbilities.jumped) {
					if (playerAbilities.doubleJump) {
						playerAbilities.DoubleJump ();
					}
				}
			}
			// The ghost jump starts on the same press whenever the player is flying, independently
			// of the branches above.
			if (playerAbilities.flying) {
				playerAbilities.StartCoroutine (
				"GhostJump"
				);
			}
		}
	}
}
