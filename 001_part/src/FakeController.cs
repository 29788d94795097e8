/*
 * Scripted trigger for a fake player: when the object tagged playerTag enters, it runs the ability
 * named by activity on that object's FakePlayerAbilities or MultiplayerFakeAbilities component,
 * then destroys itself. Only swimjump triggers remain, setting fakeSwim on entry and clearing it
 * on exit.
 */
using UnityEngine;

public class FakeController : MonoBehaviour {

	public string playerTag = "Fake_Player_1";
	public string activity;

	/// <summary>
	/// Only swimjump needs an exit handler, since every other trigger is destroyed on entry.
	/// </summary>
	void OnTriggerExit2D (Collider2D other) {
		if (other.gameObject.tag == playerTag && activity == "swimjump") {
            other.GetComponent<FakePlayerAbilities> ().fakeSwim = false;
        }
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == playerTag) {
			switch (activity) {
				case "jump":
                other.GetComponent<FakePlayerAbilities> ().Jump ();
                break;

			    case "swimjump":
				other.GetComponent<FakePlayerAbilities> ().fakeSwim = true;
				other.GetComponent<FakePlayerAbilities> ().StartCoroutine ("SwimJump");
                break;

				case "fartjump":
				other.GetComponent<FakePlayerAbilities> ().FartJump ();
				break;

				case "fartdash":
				other.GetComponent<FakePlayerAbilities> ().FartDash ();
				break;

				case "climb":
				// Climb runs as a coroutine on this trigger's own component rather than on the
				// player.
				StartCoroutine(other.GetComponent<FakePlayerAbilities> ().Climb ());
				break;

				case "fart":
				Debug.Log(other.transform.Find ("Skin/Body/Farts/FartStop"));
				other.transform.Find ("Skin/Body/Farts/FartStop").GetComponent<ParticleSystem> ().Play ();
				break;

                case "bomb":
                other.GetComponent<MultiplayerFakeAbilities> ().SetBomb ();
                    break;

                case "sticker":
                other.GetComponent<MultiplayerFakeAbilities> ().Projectile (true);
                break;

                case "trap":
                other.GetComponent<MultiplayerFakeAbilities> ().SetTrap ();
                break;

                case "fastprojectile":
                other.GetComponent<MultiplayerFakeAbilities> ().FastProjectile ();
                break;

                case "rangebomb":
                other.GetComponent<MultiplayerFakeAbilities> ().ThrowBomb (true);
                break;

                // An empty activity does nothing, but the trigger is still destroyed.
                case "":
                break;
                   
                
            }
			if (activity != "swimjump") {
				Destroy (gameObject);
			}
		}
	}
}
