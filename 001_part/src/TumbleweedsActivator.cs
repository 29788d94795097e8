using UnityEngine;

public class TumbleweedsActivator : MonoBehaviour
{
    private GameObject[] tumbleweeds;
    // Start is called before the first frame update
    void Start()
    {
        int i = 0;
        // Children are cached before they are deactivated, since they stay hidden until the player
        // enters.
        tumbleweeds = new GameObject[transform.childCount];
        foreach(Transform child in transform)
        {
            tumbleweeds[i] = child.gameObject;
            child.gameObject.SetActive(false);
            i++;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            foreach (GameObject tumbleweed in tumbleweeds)
            {
                // Entering again re-activates them; destroyed tumbleweeds are skipped.
                if (tumbleweed)
                    tumbleweed.SetActive(true);
            }
        }
    }
}
