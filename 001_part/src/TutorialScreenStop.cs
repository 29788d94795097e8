/*
 * On Player contact, passes this object's name to TutController.EnterTrigger, then destroys itself
 * to fire once.
 */
using UnityEngine;

public class TutorialScreenStop : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            TutController.Instance.EnterTrigger(gameObject.name);
            Destroy(gameObject);
        }
    }
}
