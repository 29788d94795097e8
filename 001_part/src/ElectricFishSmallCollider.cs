/*
 * Player-only trigger for the parent ElectricFishSmall. An instantKill fish shocks at once on each
 * entry, because Shock does not check canShock; otherwise entry starts the stay timer and exit
 * clears inTheArea.
 */
using UnityEngine;

public class ElectricFishSmallCollider : MonoBehaviour
{
    ElectricFishSmall electricFish;
    // Start is called before the first frame update
    void Start()
    {
        // Resolved in Start, so any contact arriving before Start would find this reference empty.
        electricFish = GetComponentInParent<ElectricFishSmall>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (electricFish.instantKill)
            {

                electricFish.Shock();
            }
            else
            {
                electricFish.inTheArea = true;
                electricFish.start = true;
                electricFish.StartVoiceSound();
            }
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            electricFish.inTheArea = false;
        }
    }
}
