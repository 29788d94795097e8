/*
 * Hides every object in zapychance at Start. They are shown while a collider tagged Player is
 * inside this object's 2D trigger, and hidden again when it leaves.
 */
using UnityEngine;

public class ZapychaniecTrigger : MonoBehaviour
{
    public GameObject[] zapychance;

    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject g in zapychance)
        {
            g.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            foreach (GameObject g in zapychance)
            {
                g.SetActive(true);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // With several Player-tagged colliders, the first one to leave hides the objects even if
        // another is still inside.
        if (collision.tag == "Player")
        {
            foreach (GameObject g in zapychance)
            {
                g.SetActive(false);
            }
        }
    }
}
