/*
 * When the player enters this trigger, the camera stops following, the booster controller and the
 * player's NewController are destroyed, a fall-down coroutine starts with waitTimeBeforeDeath, and
 * the on-screen indicators are hidden.
 */
using UnityEngine;

public class StopFollowingPlayer : MonoBehaviour
{
    private CameraFollow cameraFollow;
    public float waitTimeBeforeDeath = 0.5f;

    // Start is called before the first frame update
    private void Start()
    {
        // Forced to a trigger so OnTriggerEnter2D fires whatever the collider's scene setting.
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            CameraFollow.Instance.player = null;
            Destroy(BoostersController.Instance);
            Destroy(other.GetComponent<NewController>());
            StartCoroutine(other.GetComponent<PlayerAbilities>().WaitBeforeFallDown(waitTimeBeforeDeath));
            GameObject indicators = GameObject.Find("Canvas/Indicators");
            indicators.SetActive(false);
            // Disabling the box collider keeps the sequence from running twice; the coroutine
            // already started keeps running.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
