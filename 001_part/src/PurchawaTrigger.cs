/*
 * Trigger on a mushroom top whose behaviour depends on the deadly flag of the parent's Purchawa. A
 * non-deadly top bounces a falling player, remote player or fake player by calling ExternalJump
 * with howFar and howHigh, and plays the Jump animation when it has an animator. A deadly top does
 * nothing on contact here. Instead, Update waits until its own BoxCollider2D is disabled, then
 * plays the hit animation, shows the particles and destroys this trigger.
 */
using UnityEngine;

public class PurchawaTrigger : MonoBehaviour
{
    private Animator purchawaAnimator;
    private bool deadly;
    public float howFar = 0;
    public float howHigh = 40;

    private GameObject particles;
    private BoxCollider2D purchawaHitCollider;

    // Use this for initialization
    void Start()
    {
        // deadly is read once from the parent's Purchawa; later changes there are not seen.
        deadly = transform.parent.gameObject.GetComponent<Purchawa>().deadly;

        if (deadly)
        {
            purchawaAnimator = transform.parent.Find("PurchawaTop").gameObject.GetComponent<Animator>();
            purchawaHitCollider = gameObject.GetComponent<BoxCollider2D>();
            particles = transform.parent.Find("PurchawaTop/PurchawaTopHit/HitParticles").gameObject;
            // The hit particles start hidden and are shown by Activate.
            particles.SetActive(false);
        }
        else
        {
            // Objects tagged Spikes have no animator; they bounce without the Jump trigger.
            if(gameObject.tag != "Spikes")
                purchawaAnimator = transform.parent.Find("PurchawaTop").gameObject.GetComponent<Animator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (deadly) //kolider prochanki aktywuje board
        {
            if (purchawaHitCollider)
            {
                // A disabled collider is the signal to activate; Activate destroys this object, so
                // it runs once.
                if (!purchawaHitCollider.enabled)
                {
                    Activate();
                }
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "RemotePlayer")
        {
            if (!deadly)
            {
                PlayerAbilities player = other.GetComponent<PlayerAbilities>();

                // Only a body moving downward bounces, so rising up through the top has no effect.
                if (player.rigidbody2d.velocity.y < 0)
                {
                    if (purchawaAnimator)
                        purchawaAnimator.SetTrigger("Jump");
                    player.ExternalJump(howFar, howHigh);
                }
            }
        }

        if (other.CompareTag("Fake_Player_1") || other.CompareTag("Fake_Player_2") || other.CompareTag("Fake_Player_3"))
        {
            if (!deadly)
            {
                FakePlayerAbilities player = other.GetComponent<FakePlayerAbilities>();

                if (player.rigidbody2d.velocity.y < 0)
                {
                    if (purchawaAnimator)
                        purchawaAnimator.SetTrigger("Jump");
                    player.ExternalJump(howFar, howHigh);
                }
            }
        }
    }

    void Activate()
    {
        // Activate is only called from Update inside the deadly branch, so the false case is not
        // reached from there.
        switch (deadly)
        {
            case false:
                purchawaAnimator.SetTrigger("Jump");
                Destroy(gameObject);
                break;

            case true:
                purchawaAnimator.SetTrigger("Hit");
                transform.parent.Find("PurchawaTop/PurchawaTopHit").GetComponent<SpriteRenderer>().enabled = false;
                particles.SetActive(true);
                Destroy(gameObject);
                break;

            default:
                break;
        }
    }
}
