/*
 * Hides a group of fish at start and, the first time a Player-tagged collider enters this trigger,
 * shows them all and makes each one start attacking.
 */
using UnityEngine;

public class MultiFishTrigger : MonoBehaviour
{
    public GameObject[] fishes;
    private EatingFish[] fishesScript;

    private void Start()
    {
        fishesScript = new EatingFish[fishes.Length];

        // Components are cached before the fish are deactivated, since GetComponentInChildren
        // skips inactive objects by default.
        for (int i = 0; i <= fishes.Length - 1; i++)
        {
            fishesScript[i] = fishes[i].GetComponentInChildren<EatingFish>();
            fishes[i].SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            // Disabling the collider makes the trigger fire only once.
            GetComponent<BoxCollider2D>().enabled = false;
            foreach (EatingFish item in fishesScript)
            {
                item.transform.parent.gameObject.SetActive(true);
                item.StartAttacking();
            }
        }
    }

}
