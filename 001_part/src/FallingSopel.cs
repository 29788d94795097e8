/*
 * Holds its listed rigidbodies fixed until an object tagged Player enters its trigger. If
 * randomFall is set and a roll of 0–9 exceeds 3 (six of ten outcomes), it frees them to fall and
 * destroys the whole object four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingSopel : MonoBehaviour
{
    public Rigidbody2D[] rbody;
    public bool randomFall = true;

    void Start()
    {
        foreach (Rigidbody2D rb in rbody)
        {
            rb.bodyType = RigidbodyType2D.Static;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && randomFall && Random.Range(0, 10) > 3)
        {
            foreach (Rigidbody2D rb in rbody)
            {
                rb.bodyType = RigidbodyType2D.Dynamic;
            }

            StartCoroutine(WaitAndDestroy());
        }
    }

    private IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(4f);

        Destroy(gameObject);
    }
}
