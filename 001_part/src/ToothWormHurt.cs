/*
 * On player contact, starts the player's Hurt coroutine by name, fires End on the Animator found
 * from the parent upward, and disables the box collider so it hits once.
 */
using UnityEngine;

public class ToothWormHurt : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Collider2D>().isTrigger = true;
        anim = transform.parent.GetComponentInParent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerAbilities player = other.GetComponent<PlayerAbilities>();
            player.StartCoroutine("Hurt");
            anim.SetTrigger("End");
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
