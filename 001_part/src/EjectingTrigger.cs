using UnityEngine;

/// <summary>
/// Starts the parent's ejection coroutine each time the player enters; the coroutine runs on this
/// component.
/// </summary>
public class EjectingTrigger : MonoBehaviour
{
    EjectTrigger2 ejectTrigger;
    // Start is called before the first frame update
    void Start()
    {
        ejectTrigger = GetComponentInParent<EjectTrigger2>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            StartCoroutine(ejectTrigger.Ejecting());
        }
    }
}
