/*
 * Removes itself one second after Start unless the player entered its trigger in that time; after
 * that, the player leaving while alive deactivates the object instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teeth : MonoBehaviour
{
    private CircleCollider2D cirCollider;
    public GameObject teeth;
    /// <summary>
    /// Cleared on the first player entry, which cancels the pending destroy in WaitAndTurnOff.
    /// </summary>
    private bool turnOff = true;

    // Start is called before the first frame update
    private void Start()
    {
       
        cirCollider = GetComponent<CircleCollider2D>();
        StartCoroutine(WaitAndTurnOff());
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
         
        if (other.tag == "Player")
        {
            turnOff = false;
           
        }
    
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" && !PlayerAbilities.Instance.dead)
        {
    
            gameObject.SetActive(false);
        }
    }

    private IEnumerator WaitAndTurnOff()
    {
        yield return new WaitForSeconds(1);
       
        if (turnOff)
            Destroy(gameObject);
    }

}
