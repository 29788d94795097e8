/*
 * Trigger zone that switches objects when the Player enters. Everything in attributesToTurnOff is
 * deactivated first, then everything in attributesToTurnOn is activated, so an object listed in
 * both ends up active.
 */
using UnityEngine;

public class ChangeEnemyAttribute : MonoBehaviour
{
    public GameObject[] attributesToTurnOn;
    public GameObject[] attributesToTurnOff;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (attributesToTurnOff.Length>0)
            {
                foreach (GameObject attribute in attributesToTurnOff)
                {
                    attribute.SetActive(false);
                }
            }
            if (attributesToTurnOn.Length > 0)
            {
                foreach (GameObject attribute in attributesToTurnOn)
                {
                    attribute.SetActive(true);
                }
            }
        }
    }

}
