/*
 * Trigger hazard that, on first contact with the Player, disables its collider, fires the "Hit"
 * trigger on the parent Animator, and either kills or hurts that player.
 */
using UnityEngine;

public class BabelScript: MonoBehaviour {
    private Animator anim;
    private Collider2D collider2d;
    public bool instantKill;

    private void Start() {
        collider2d = GetComponent<Collider2D>();
        collider2d.isTrigger = true;
        // GetComponentInParent checks this object first, then its parents.
        anim = GetComponentInParent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            // Disabling first makes each hazard fire only once.
            collider2d.enabled = false;
            anim.SetTrigger("Hit");
            if(instantKill) {
                // With no MultiplayerController, the single-player PlayerAbilities singleton takes
                // the hit; otherwise the PlayerAbilities_net on the colliding object does, so only
                // the player who touched it is affected.
                if (MultiplayerController.Instance == null)
                {
                    PlayerAbilities.Instance.Kill(true);
                }
                else
                {
                    other.GetComponent<PlayerAbilities_net>().Kill(true);
                }
            } else {
                if (MultiplayerController.Instance == null)
                {
                    PlayerAbilities.Instance.StartCoroutine("Hurt");
                }
                else
                {
                    other.GetComponent<PlayerAbilities_net>().StartCoroutine("Hurt");
                }
            }
        }
    }
}
