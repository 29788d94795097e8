/*
 * When an object tagged Player enters this trigger, the assigned Rigidbody2D switches to Dynamic,
 * so physics starts moving it.
 */
using UnityEngine;

public class PaletaMoving : MonoBehaviour
{
    public Rigidbody2D paleta;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            paleta.bodyType = RigidbodyType2D.Dynamic;
        }
    }
    
}
