/*
 * Trigger zone that, when the Player enters, sets whether InGameGUI's matches and stunning-fart
 * booster displays are active, using its two Inspector flags.
 */
using UnityEngine;

public class BoostersGUIActivation : MonoBehaviour
{
    public bool matchesActive;
    public bool stunningFartsActive;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            InGameGUI.Instance.MatchesActive(matchesActive);
            InGameGUI.Instance.StunningFartActive(stunningFartsActive);
        }
    }
}
