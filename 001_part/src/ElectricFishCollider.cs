/*
 * Forwards trigger contacts to the parent ElectricFish. The player, or a "Monster" when
 * killSoplowiec is set, either causes an instant Shock or starts the stay timer; only a player
 * leaving clears inTheArea.
 */
using UnityEngine;

public class ElectricFishCollider : MonoBehaviour
{
    ElectricFish electricFish;
    public bool killSoplowiec;
    // Start is called before the first frame update
    void Start()
    {
        // Found in Start, so a contact before Start would find this reference empty.
        electricFish = GetComponentInParent<ElectricFish>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" || (collision.tag == "Monster" && killSoplowiec))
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
