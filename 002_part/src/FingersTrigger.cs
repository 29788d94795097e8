/*
 * Hides fingers at Awake when show is set. When a Player enters this trigger, it makes fingers
 * active if show is true and inactive if show is false.
 */
using UnityEngine;

public class FingersTrigger : MonoBehaviour 
{
    public bool show;
    public GameObject fingers;

    void Awake()
    {
        if (show)
        {
            fingers.SetActive(false);
        }
    }

	void OnTriggerEnter2D (Collider2D collision) 
    {
        if(collision.tag == "Player")
        {
            if (show)
                fingers.SetActive(true);
            else
                fingers.SetActive(false);
        }
	}
    
}
